/*
 * Runs the main menu scene. On start it configures the ad SDK once, and the network handler's
 * callbacks finish its initialization; it then shows a banner, loads an interstitial and, on
 * Android, builds a native exit dialog. Each frame, Escape on Android alternates between an exit
 * ad and that dialog, and a click raycasts into the scene to act on the sprite hit, greying it
 * briefly.
 */
using UnityEngine;
using System.Collections;

using GssAdSdk;


public class mainmenu : GSSNetworkHandlerDelegate {
	RaycastHit hit;
	Ray ray;

	public GameObject dialogexit,fb,exit,play,moreapps,yes,no;
	/// <summary>
	/// Static, so the Escape toggle keeps its state across scene loads: the first press shows the
	/// exit ad and the next one shows the dialog.
	/// </summary>
	public static bool ads = false;

	AndroidJavaClass exitClass ;
	AndroidJavaObject exitClassObject;

	// Use this for initialization
	void Start ()
	{

			// Configuration and the network request run only while the SDK flag is false.
			if (!TenlogixAds.tenlogixAdsSdk_initialized) {
	        	Screen.sleepTimeout = SleepTimeout.NeverSleep;
	      		NetworkHandler networkHandler = new NetworkHandler(this);
		   	 	TenlogixAds.setConfig (false,"com.example.rescue911.firefighter.truck.simulator3d", "911 Rescue 3D Firefighter Truck","4",networkHandler,TenlogixAds.ScreenOrientation_Landscape);
	        }
	    	TenlogixAds.getBanner ("MainMenu", TenlogixAds.BannerTopLeftPosition, true);
	    	TenlogixAds.getInterestitial ("MainMenu");
			if (Application.platform == RuntimePlatform.Android) {		
				exitClass = new AndroidJavaClass ("com.unity.exitdialog.MainActivity");
				exitClassObject = exitClass.CallStatic<AndroidJavaObject> ("instance");
				exitClassObject.Call ("CreateExitDialog");
			}
	}


	/// <summary>
	/// Both outcomes initialize the SDK, and a failed request passes null instead of fetched data.
	/// </summary>
	public override void NetworkCallFailure (string errorMsg)
	{
		TenlogixAds.init (null);
	}

	public override void NetworkCallSuccess (string data)
	{
		TenlogixAds.init (data);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) {
				if(Application.platform == RuntimePlatform.Android){
					if (!ads) {
						ads = true;
						TenlogixAds.getExitAd ("MainMenu");
					} else if (ads == true) {
						ads = false;
						// exitClassObject is only created on Android, and the platform check above
						// keeps this call to that case.
						exitClassObject.Call ("ShowExitDialog");
					}		
				}
		}
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
	   // Clicks count only when the ray hits a collider, and each name check runs against the same
	   // hit.
	   if(Physics.Raycast(ray, out hit))
	   if(Input.GetMouseButtonDown(0))
	   {
			Debug.Log(hit.collider.name);
	   if(hit.collider.name == "play")
	   {
				hit.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.gray;
				StartCoroutine(changecolor(hit.collider.gameObject));
				Application.LoadLevel(1);
								
				
		}
				
		 if(hit.collider.name == "moreapps" || hit.collider.gameObject == moreapps)
	   {
				hit.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.gray;
				StartCoroutine(changecolor(hit.collider.gameObject));
				
				Application.OpenURL(AdNetworkID_Android.MORE_APPS_URL);

				
		} 

		       if(hit.collider.name == "feedback")
	   {

				hit.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.gray;
				StartCoroutine(changecolor(hit.collider.gameObject));

				AdNetworkID_Android.SendFeedbackMail(); 

				
		}
				
				if(hit.collider.name == "exit")
	   {
				hit.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.gray;
				StartCoroutine(changecolor(hit.collider.gameObject));
				if (Application.platform == RuntimePlatform.Android)
					exitClassObject.Call("ShowExitDialog");
		
		}
		
	   }
	}
	
	/// <summary>
	/// Sets the clicked sprite back to white after 0.2 seconds, undoing the grey tint applied on
	/// click.
	/// </summary>
	IEnumerator changecolor(GameObject gob) {
		yield return new WaitForSeconds(0.2f);
		gob.GetComponent<SpriteRenderer>().color = Color.white;
	}
}
