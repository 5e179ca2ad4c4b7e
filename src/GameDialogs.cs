/*
 * Drives the end-of-level and pause panels for a driving level. Each end state (success, failed,
 * game over, time up) sets the shared TimeController.isGamePaused flag, shows its panel over a
 * common background, hides the vehicle pads and the pause button. Success also stores unlock and
 * cash progress in PlayerPrefs. The buttons then change scene, and the network callbacks pass the
 * ad data on to the ads init call.
 */
using UnityEngine;
using GssAdSdk;

public class GameDialogs : GSSNetworkHandlerDelegate {

	public GameObject success;
	public GameObject failed;
	public GameObject timesup;
	public GameObject gameover;
	public GameObject paused;
	public GameObject allBG;

	public GameObject gearpad;
	public GameObject breakpad;
	public GameObject racepad;

	public TextMesh timesuccess;
	public TextMesh timefail;

	int [] timeToCompleteLevels = 	new int[]{0,0,0,10,160,140,120,100,120,130,145,150,165};


	public GameObject btn_Paused;
	
	public GameObject loading;

	public static bool ads = false;

	// Use this for initialization
	void Start () {
		// Time.timeScale carries over between scene loads, so it is reset here in case the last
		// scene was left paused at 0.
		Time.timeScale = 1;
		btn_Paused = GameObject.Find("excavatorcontrollers/pause");

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ShowAdd ()
	{

		// This only hides the pause button found in Start, so no second pause can be opened over
		// an end panel.
		btn_Paused.SetActive(false);
	   		
	}

	//Defining the gameover dialogs
	
	//Success
	public void Dia_Success()
	{

      	TimeController.isGamePaused = true;

	   if(Application.platform == RuntimePlatform.Android)
	   {
            Debug.Log("*** Chartboost Interstitial() Called  ");
            
	   }

	   success.SetActive(true);
	   allBG.SetActive(true);
	   
	   DisableVehControls(false);
	   ShowAdd();
	   // Both PlayerPrefs values are only raised, never lowered. For example, at build index 5,
	   // LevelOpen becomes at least 4 and Cash becomes at least 3000. Cash is set to that floor
	   // rather than added to.
	   if(PlayerPrefs.GetInt("LevelOpen") < Application.loadedLevel-1)
	   {
	   		PlayerPrefs.SetInt("LevelOpen",Application.loadedLevel-1);
	   }
	   if(PlayerPrefs.GetInt("Cash") < (Application.loadedLevel-2)*1000)
	   {
	   		PlayerPrefs.SetInt("Cash",(Application.loadedLevel-2)*1000);
	   }
	}
	
	
	
	//Failed
	public void Dia_Failed()
	{
		TimeController.isGamePaused = true;
		
		failed.SetActive(true);
		allBG.SetActive(true);
		DisableVehControls(false);
		ShowAdd();
	   
	}
	
	public void Dia_Paused (bool show)
	{
		if(show)
		{
		    // An interstitial is asked for only when opening the panel. Closing it just reverses
		    // the three SetActive calls.
		    TenlogixAds.getInterestitial("Pause");
		}
	   paused.SetActive(show);
	   allBG.SetActive(show);
	   DisableVehControls(!show);
	}
	
	//GameOver
	public void Dia_GameOver()
	{
		TimeController.isGamePaused = true;
		gameover.SetActive(true);
		allBG.SetActive(true);
		DisableVehControls(false);
		ShowAdd();
	   
	}

	//TimesUp
	public void Dia_TimesUp()
	{


		TimeController.isGamePaused = true;
		timesup.SetActive(true);
	   	allBG.SetActive(true);
	   	DisableVehControls(false);

	   ShowAdd();
	}
	/// <summary>
	/// Passing true shows the gear, brake and race pads, and false hides them.
	/// </summary>
	public void DisableVehControls (bool show)
	{
		gearpad.SetActive(show);
	   	breakpad.SetActive(show);
	   	racepad.SetActive(show);
	}

	public void Btn_Main()
	{
		Application.LoadLevel(0);
	}
	public void Btn_Restart()
	{
		// The loading object is switched on after LoadLevel is called, so it stays visible until
		// the scene switch takes effect.
		Application.LoadLevel(Application.loadedLevel);
		loading.SetActive(true);
	}
	public void Btn_Next()
	{
		Application.LoadLevel(Application.loadedLevel+1);
	}
	public void Btn_Resume()
	{
		Dia_Paused(false);
		TimeController.isGamePaused = false;
		// This undoes the timeScale 0 that TimeController sets when the pause button is clicked.
		Time.timeScale = 1;
		
	}

	// Networking calls
	public override void NetworkCallFailure(string errorMsg) {
		// A failed request still starts the ads, with null in place of the data.
		TenlogixAds.init(null);
	}

	public override void NetworkCallSuccess(string data) {
		TenlogixAds.init(data);
	
	}
	
}
