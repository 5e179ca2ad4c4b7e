/*
 * Handles the level-select screen. It clamps the saved LevelOpen count, unlocks that many level
 * objects, and loads the scene named by whichever collider the player clicks. The back button, or
 * the Escape key on Android, loads the previous build index.
 */
using UnityEngine;
using GssAdSdk;

public class LevelSelection : GSSNetworkHandlerDelegate {

	public bool check;
	public GameObject backBtn;
	public GameObject loading;
	RaycastHit hit;
	public GameObject[] levels;

	[Range(0, 20)]
	public int levelOpen;
	public AudioClip bsound;

	 AndroidJavaClass exitClass;

	 AndroidJavaObject exitClassObject;

	void Awake ()
	{ 
		Debug.Log(PlayerPrefs.GetInt("LevelOpen"));
		// Only the exact values 0 and 21 are corrected, to 1 and 20. Any other value is used as it
		// is.
		if(PlayerPrefs.GetInt("LevelOpen") == 0)
		{
			PlayerPrefs.SetInt("LevelOpen",1);
		}
		if(PlayerPrefs.GetInt("LevelOpen") == 21)
		{
			PlayerPrefs.SetInt("LevelOpen",20);
		}

		levelOpen = PlayerPrefs.GetInt("LevelOpen");
	}
	void Start () {
		TenlogixAds.getInterestitial("GamePlay1");

		if(Application.platform == RuntimePlatform.Android)
	    {
			 exitClass = new AndroidJavaClass ("com.unity.exitdialog.MainActivity");
			 // On Android this asks the Java activity's static instance to set up its exit dialog.
			 exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
			 exitClassObject.Call("CreateExitDialog");
	    }
		
	}

	// Networking calls
	public override void NetworkCallFailure(string errorMsg) {
		TenlogixAds.init(null);
	}

	public override void NetworkCallSuccess(string data) {
		TenlogixAds.init(data);
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
		{
			Application.LoadLevel(Application.loadedLevel-1);
		}

		// This runs every frame, and levels needs at least levelOpen entries. For example, a
		// LevelOpen of 3 enables the colliders of levels[0..2] and hides their sprites.
		for(int i = 0; i < levelOpen; i++)
		{
			levels[i].GetComponent<BoxCollider>().enabled = true;
			levels[i].GetComponent<SpriteRenderer>().enabled = false;
		}
		check = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);
		if(check && Input.GetMouseButtonDown(0))
		{
			audio.PlayOneShot(bsound);
			// The scene to load is looked up by the clicked collider's name, so each level
			// object's name must match a scene name.
			if( (hit.collider != null) && (hit.collider.gameObject != backBtn) )
			{
				loading.SetActive(true);
				Application.LoadLevel(hit.collider.name);
			}
			else
			{
				Application.LoadLevel(Application.loadedLevel-1);
			}

		}


	}
}
