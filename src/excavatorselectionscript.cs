/*
 * Runs the vehicle selection screen. It has two choices: 1 is free, and 2 is a red truck that
 * costs 5000 cash. Clicks on "left" and "right" step between them, and the UI redraws each frame
 * from exnumber. Buying deducts from the PlayerPrefs Cash value and stores "redtruckstatus". The
 * Return key swaps one material slot on model t between two materials.
 */
using UnityEngine;

public class excavatorselectionscript : MonoBehaviour {

	 Ray ray;

	 RaycastHit hit;

	 int exnumber ;

	public TextMesh price;
	public TextMesh cash;

	public GameObject red;
	public GameObject yellow;
	public GameObject buy;
	public GameObject cashdialog;
	public GameObject Okbutton;
	public GameObject yelowbusbar;
	public GameObject whitebusbar;

	AndroidJavaClass exitClass;
	AndroidJavaObject exitClassObject;

	public GameObject t;
	public Material mat1;
	public Material mat2;
	public Material[] materials;
	private bool isChanged = false;
	void Start () {

		if(Application.platform == RuntimePlatform.Android)
	    {
			 exitClass = new AndroidJavaClass ("com.unity.exitdialog.MainActivity");
			 exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
			 exitClassObject.Call("CreateExitDialog");
	    }
		// This copies the renderer's first 50 materials, so t's renderer must have at least 50.
		materials = new Material[50];
		for(int i = 0; i < materials.Length; i++)
		{
			materials[i] = t.transform.renderer.materials[i];
		}
		
		exnumber = 1;

		Debug.Log(PlayerPrefs.GetInt("Cash"));

		cash.text = PlayerPrefs.GetInt("Cash") + "$";
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
		{
			Application.LoadLevel(Application.loadedLevel-1);
		}

		if(Input.GetKeyDown("return")){

			// Reading renderer.materials returns a copy in Unity, so the edited array must be
			// assigned back for the change to show. Slot 44 alternates on each press, starting
			// with mat2.
			if(isChanged){
				materials[44] = mat1; 
			}
			else{
				materials[44] = mat2;
			}
			isChanged = !isChanged;
			t.transform.renderer.materials = materials;
		}

		// "choice" is written as 1 on every frame, whichever vehicle is selected.
		PlayerPrefs.SetInt ("choice",1);

		Debug.Log("update");

		// While exnumber is 2, the buy button is switched on only if the truck is unowned. Moving
		// back to 1 hides it again.
		if(exnumber == 1)
		{
			buy.SetActive(false);
			buy.SetActive(false);
			yellow.SetActive(true);
			yelowbusbar.SetActive(true);
			whitebusbar.SetActive(false);
			red.SetActive(false);
			price.text = "0$";
		}
		else if(exnumber == 2)
		{
			yellow.SetActive(false);
			yelowbusbar.SetActive(false);
			red.SetActive(true);
			whitebusbar.SetActive(true);
			price.text = "5000$";
			if(PlayerPrefs.GetInt("redtruckstatus")== 0)
			{
				buy.SetActive(true);
			}
		
		}

		ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		if(Physics.Raycast(ray, out hit) && Input.GetMouseButtonDown(0))
		{
			Debug.Log(hit.collider.name);
			if(hit.collider.name == "left")
			{
				
				Debug.Log("left click");
				// "left" moves the index up and "right" moves it down, so exnumber stays within 1
				// and 2.
				if(exnumber < 2)
				{
					exnumber++;
				}
			}
			
			if(hit.collider.name == "right")
			{
			
				cashdialog.SetActive(false);
				
				if(exnumber>1)
				{
					Debug.Log("left click");
					exnumber--;
				}
			}
			
			if(hit.collider.name == "select")
			{
				Application.LoadLevel(Application.loadedLevel+1);
			}
			
			if(hit.collider.name == "okbutton")
			{
				Debug.Log("clickitok");
				cashdialog.SetActive(false);
			}
			
			// A purchase needs the truck to be shown and not yet owned. For example, 7000 cash
			// leaves 2000, and 4000 cash opens the not-enough-cash dialog instead.
			if(hit.collider.name == "buy" && exnumber > 1 && exnumber == 2 && PlayerPrefs.GetInt("redtruckstatus") == 0)
			{
				if(PlayerPrefs.GetInt("Cash")>=5000)
				{
					PlayerPrefs.SetInt("redtruckstatus",1);
					buy.SetActive(false);
					
					PlayerPrefs.SetInt("Cash",PlayerPrefs.GetInt("Cash") - 5000);
					
					cash.text = PlayerPrefs.GetInt("Cash") + "$";
				}
				else
				{
					cashdialog.SetActive(true);
				}
			}
		}




	}
}
