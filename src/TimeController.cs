/*
 * Runs the level countdown and the pause button. Start reads the level's time limit from a table
 * indexed by build index. Update counts it down while isGamePaused is false, fires the time-up
 * dialog once, and shows the remaining seconds next to the limit. The two static flags are shared
 * with GameDialogs.
 */
using UnityEngine;
using System.Collections;
using GssAdSdk;

public class TimeController : GSSNetworkHandlerDelegate {

	public GameObject excavator1;
	public GameObject dumper;
	public TextMesh timeTM;
	public float timeToCompleteLevel;

	/// <summary>
	/// The table needs an entry for every build index that has this component. For example, index 4
	/// gives 160 seconds.
	/// </summary>
	int [] timeToCompleteLevels = 	new int[]{180,0,0,180,160,140,120,100,120,130,160,140,120,160,150,140,130,120,120,120,120,120,120};

	public static bool isTimeOver;
	public static bool isGamePaused;
	public GameObject buttonPaused;

	public Camera cam;
	private RaycastHit hit;
	private Ray ray;
	private bool checkIt;

	// Use this for initialization
	void Start () {
		timeToCompleteLevel = timeToCompleteLevels[Application.loadedLevel];
		checkIt = false;
		isTimeOver = false;
		isGamePaused = false;
	}
	
	// Update is called once per frame
	void Update () {

		ray = cam.ScreenPointToRay(Input.mousePosition);
		if (Input.GetMouseButtonDown (0)) {

			if (Physics.Raycast (ray, out hit)) {

				if (hit.collider.gameObject == buttonPaused) {

					GetComponent<GameDialogs>().Dia_Paused(true);
					isGamePaused = true;
					// The pause flag stops this countdown, and timeScale 0 freezes physics.
					// Btn_Resume in GameDialogs clears both.
					Time.timeScale = 0;
				}
			}

		}


		if(timeToCompleteLevel >= 0 && !isGamePaused)
		{	
			timeToCompleteLevel -= Time.deltaTime;

		}
	
		// isTimeOver keeps the interstitial and the Dia_TimesUp call to a single time once the
		// timer goes below zero.
		if(timeToCompleteLevel < 0 && !isTimeOver)
		{
		   TenlogixAds.getInterestitial("GamePlay");
		   GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs>().Dia_TimesUp();
		   isTimeOver = true;
		}

		// The int cast truncates toward zero, so 159.7 shows as "159/160" and -0.4 shows as
		// "0/160".
		timeTM.text = ((int)timeToCompleteLevel).ToString() + "/"+timeToCompleteLevels[Application.loadedLevel].ToString();


		
	}
	
	IEnumerator Delay(float t)
	{
		yield return new WaitForSeconds(t);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs>().Dia_TimesUp();
	}

	// Networking calls
	public override void NetworkCallFailure(string errorMsg) {
		TenlogixAds.init(null);
	}

	public override void NetworkCallSuccess(string data) {
		TenlogixAds.init(data);
	}

	
}
