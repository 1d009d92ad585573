/*
 * Runs one battle scene. Start uses GlobalInfo.levelnumber (1–5) to turn on that mission and place
 * the submarine at its spawn point. It also sets the time limit and target count, then starts a
 * 15-second briefing. Either ActionCamera or Skip then sets isstart and turns on the controls.
 * Each frame, Update refills the weapon cooldowns, sets the zoom and checks for a win (childcount
 * 0), a loss (health 0) or a timeout. It then shows the end panel, saves progress and draws the
 * timer. The button handlers only set GlobalInfo flags and switch camera modes.
 */
using UnityEngine;
using System.Collections;
using GlobalScripts;

public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// True while the pointer is over any collider hit by the NGUI camera ray. It is public static,
	/// so it can be read without a reference.
	/// </summary>
	public static bool isslider = false;

	public GameObject Lisenter;

	public UISprite firebutton;
	public UISprite missilebutton;
	public GameObject mysubmarine;
	public GameObject specialCameraPos;	//eye View or zoom Camera Position
	public GameObject ingame;
	public GameObject missionCom;
	public GameObject complete;
	public GameObject missionFail;
	public GameObject pauseMenu;
	/// <summary>
	/// True means the shell is ready. Both flags start false, so Update counts the button fill down
	/// before the first shot.
	/// </summary>
	bool isshell;
	bool ismissile;
	public GameObject slight;
	public GameObject missile;
	public UISlider slider;
	public Camera NGUIcamera;
	public UISprite myHealth;
	public Vector3 smallShipCamerapos = new Vector3(0, 1.2f, -2.5f);
	public Vector3 bigShipCamerapos = new Vector3(0, 0.2f, -0.4f);
	
	/// <summary>
	/// Seconds of scaled time between a win and the result panel.
	/// </summary>
	float completeTime = 3.0f;
	public GameObject[] Mission;
	public Transform[] myshippos;
	public int[] MissionNumber;
	/// <summary>
	/// Targets still to destroy, taken from MissionNumber. Update treats 0 as mission won.
	/// </summary>
	public static int childcount;
	public GameObject MangButton;
	Transform CameraTransParent;

	int levelnumber;
	private GameObject Tcontroller;
	private Transform shippos;
	private float secTime;
	public UILabel timelabel;

	public GameObject mainNGUIcamera;

	/// <summary>
	/// Makes sure the end-of-mission ad, level step and save happen only once.
	/// </summary>
	bool admobflag = true;
	bool admobflag1 = true;
	bool isnextlevel;
	public GameObject[] briefingLabel;
	public GameObject briefingcamera;
	public static GameManager instance;
	float slidervalue;
	float sightRaise;
	/// <summary>
	/// Makes sure the destruction effect spawns only once on death.
	/// </summary>
	bool istankdes = true;
	public GameObject mytankdestroypar;
	// Use this for initialization
	void Start () {

		if(GlobalInfo.isSound) {
			Lisenter.transform.position = mainNGUIcamera.transform.position+ new Vector3(1,1,1);

		}
		// The static flags outlive the previous scene, so they are cleared here.
		GlobalInfo.cameraFlag = false;
		GlobalInfo.cameraTrans = false;
		GlobalInfo.isPause = false;
		GlobalInfo.isStartlauch = false;
		GlobalInfo.isstart = false;
		levelnumber = GlobalInfo.levelnumber;
		Tcontroller = GameObject.Find("Controller");
		CameraTransParent = mysubmarine.transform;
		// levelnumber must be 1–5, because briefingLabel, Mission, myshippos and MissionNumber are
		// all indexed by levelnumber-1.
		briefingLabel[levelnumber - 1].SetActive(true);
		// The branches differ only in array index, time limit (90, 120, 150, 180, 240 s) and
		// whether the missile launcher is shown (levels 2, 3 and 5).
		if(levelnumber == 1) {
			Mission[0].SetActive(true);
			shippos = myshippos[0];
			childcount = MissionNumber[0];
			mysubmarine.transform.position = shippos.position;
			mysubmarine.transform.rotation = shippos.rotation;
			Camera.main.transform.rotation = mysubmarine.transform.rotation;
			secTime = 90;
			// The controller is hidden during the briefing; ActionCamera brings it back after 15
			// seconds.
			Tcontroller.SetActive(false);
			StartCoroutine(ActionCamera());
			StartCoroutine(actionlabel());
		}

		else if(levelnumber == 2) {
			Mission[1].SetActive(true);
			shippos = myshippos[1];
			childcount = MissionNumber[1];
			missile.SetActive(true);
			mysubmarine.transform.position = shippos.position;
			mysubmarine.transform.rotation = shippos.rotation;
			Camera.main.transform.rotation = mysubmarine.transform.rotation;
			secTime = 120;
			Tcontroller.SetActive(false);
			StartCoroutine(ActionCamera());
			StartCoroutine(actionlabel());
		}
		else if(levelnumber == 3) {
			Mission[2].SetActive(true);
			shippos = myshippos[2];
			childcount = MissionNumber[2];
			missile.SetActive(true);
			mysubmarine.transform.position = shippos.position;
			mysubmarine.transform.rotation = shippos.rotation;
			Camera.main.transform.rotation = mysubmarine.transform.rotation;
			secTime = 150;
			Tcontroller.SetActive(false);
			StartCoroutine(ActionCamera());
			StartCoroutine(actionlabel());
		}
		else if (levelnumber == 4) {
			Mission[3].SetActive(true);
			Tcontroller.SetActive(false);
			StartCoroutine(ActionCamera());
			StartCoroutine(actionlabel());
			shippos = myshippos[3];
			childcount = MissionNumber[3];
			mysubmarine.transform.position = shippos.position;
			mysubmarine.transform.rotation = shippos.rotation;
			Camera.main.transform.rotation = mysubmarine.transform.rotation;
			secTime = 180;
		}
		else if (levelnumber == 5) { 
			Mission[4].SetActive(true);
			Tcontroller.SetActive(false);
			missile.SetActive(true);
			StartCoroutine(ActionCamera());
			StartCoroutine(actionlabel());
			shippos = myshippos[4];
			childcount = MissionNumber[4];
			mysubmarine.transform.position = shippos.position;
			mysubmarine.transform.rotation = shippos.rotation;
			Camera.main.transform.rotation = mysubmarine.transform.rotation;
			secTime = 240;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown("escape")) {
			// Escape goes home once the mission has ended, pauses during play and skips the
			// briefing before play starts.
			if(childcount == 0 || secTime == 0 || myHealth.fillAmount == 0) {
				returnHome();
			} else if (GlobalInfo.isstart) {
				Pause();
			} else {
				Skip();
			}
		}

		
		// Captured every frame before any slider event, so ChangeSliderValue can use the
		// difference between last frame's value and the new one.
		slidervalue = slider.value;

		if(!isshell) 
		{
			
			// This drains about 72 frames from full (1/0.014), and the missile rate about 100
			// frames. The cooldown therefore depends on frame rate.
			firebutton.fillAmount -= 0.014f;

			if(firebutton.fillAmount <= 0) {
				firebutton.fillAmount = 0;
				isshell = true;
			}

		}

		if(!ismissile) {
			missilebutton.fillAmount -= 0.010f;

			if(missilebutton.fillAmount <= 0) {
				missilebutton.fillAmount = 0;
				ismissile = true;
			}
		}

		// Slider 1 gives FOV 60, 0.5 gives 35, and 0 gives 10.
		Camera.main.fieldOfView = 60 - 50*(1.0f - slider.value);	
	
		// ui button rayhit
		RaycastHit hit;
		Ray ray = NGUIcamera.ScreenPointToRay(Input.mousePosition);
		// The bool result is ignored; when nothing is hit, hit keeps a null collider.
		Physics.Raycast(ray, out hit, Mathf.Infinity);

		if(hit.collider == null) {
			isslider = false;
		} else {
			isslider = true;
		}

		// The win is checked first, so it takes priority over a loss or timeout in the same frame.
		if(childcount == 0) {
			ingame.SetActive(false);
			Tcontroller.SetActive(false);
			mysubmarine.transform.GetComponent<RadarSystem>().enabled = false;
			GlobalInfo.cameraFlag = false;
			GlobalInfo.istankshell = false;
			GlobalInfo.isMissileshell = false;
			GlobalInfo.isPause = true;
			Camera.main.transform.parent = null;
			Camera.main.transform.GetComponent<SmoothFollow>().enabled = true;

			// After the 3-second delay, the level number moves to the next level. Past 5 it is
			// clamped to 5 and the campaign-complete panel shows instead.
			if(completeTime < 0) {
				
				if(admobflag) {
					if(GlobalInfo.isSound) {
						Lisenter.transform.position = mainNGUIcamera.transform.position;
					}
					
					GlobalInfo.levelnumber ++;
					if(GlobalInfo.levelnumber <= 5) {
						missionCom.SetActive(true);
					} else {
						GlobalInfo.levelnumber = 5;
						complete.SetActive(true);
					}
					
					// Winning level 3 with a saved 2 gives 4 > 2, which saves 3. Replaying level 1
					// with a saved 3 gives 2, which saves nothing.
					if(GlobalInfo.levelnumber > PlayerPrefs.GetInt("SubmarineLevel")) {
						PlayerPrefs.SetInt("SubmarineLevel",GlobalInfo.levelnumber - 1);
					}
					isnextlevel = true;
					AdManager.Instance.ShowSequence(1);
					admobflag = false ;
				}
				// Returning here stops the health and timer updates below once the panel is up.
				return;
			} else {
				completeTime -= Time.deltaTime;
			}
		} else if (myHealth.fillAmount == 0) {

			ingame.SetActive(false);
			Tcontroller.SetActive(false);
			GlobalInfo.istankshell = false;
			GlobalInfo.isMissileshell = false;
			GlobalInfo.cameraFlag = false;
			GlobalInfo.isPause = true;
			mysubmarine.transform.GetComponent<RadarSystem>().enabled = false;
			Camera.main.transform.parent = null;
			Camera.main.transform.GetComponent<SmoothFollow>().enabled = true;
			// The submarine is now inactive, but the GetComponent call below still reads its
			// health.
			mysubmarine.SetActive(false);

			if(istankdes) {
				Instantiate(mytankdestroypar, mysubmarine.transform.position, mysubmarine.transform.rotation);
				istankdes = false;
			}
			
			// Time.deltaTime is scaled, so the slow-motion fades more gently as it goes. Below 0.1
			// the game freezes at 0 and the fail panel appears.
			if(Time.timeScale < 0.1f) {
				if(admobflag) {
					AdManager.Instance.ShowSequence(2);
					admobflag = false;
				}
				Time.timeScale = 0;
				missionFail.SetActive(true);	
				if(GlobalInfo.isSound) {
					Lisenter.transform.position = mainNGUIcamera.transform.position;
				}
			} else {
				Time.timeScale -= Time.deltaTime;
			}
		}else if(secTime == 0) {
			
			ingame.SetActive(false);
			Tcontroller.SetActive(false);
			GlobalInfo.istankshell = false;
			GlobalInfo.isMissileshell = false;
			GlobalInfo.cameraFlag = false;
			GlobalInfo.isPause = true;
			mysubmarine.transform.GetComponent<RadarSystem>().enabled = false;
			Camera.main.transform.parent = null;
			Camera.main.transform.GetComponent<SmoothFollow>().enabled = true;

			if(Time.timeScale < 0.1f) {
				if(admobflag) {
					AdManager.Instance.ShowSequence(1);
					admobflag = false;
				}
				Time.timeScale = 0;
				missionFail.SetActive(true);		
				if(GlobalInfo.isSound) {
					Lisenter.transform.position = mainNGUIcamera.transform.position;
				}
			} else {
				Time.timeScale -= Time.deltaTime;
			}
		}

		// Copies ShipController's value into the 0–1 fill; an exact 0 triggers the loss branch.
		myHealth.fillAmount = mysubmarine.transform.GetComponent<ShipController>().myhealthbar;
		
		// The clock only runs after the briefing ends.
		if(GlobalInfo.isstart) {
			secTime -= Time.deltaTime;
		}
		if(secTime <= 0) {
			secTime = 0;
		}
		
		// For example, 125.7 s floors to 125, which gives 2 minutes and 5 seconds and the text
		// "02:05".
		int secs = Mathf.FloorToInt(secTime);
		int mins = secs/60;
		secs = secs%60;
		if(mins < 10) {
			if(secs >= 10) {
				timelabel.text = "0" + mins.ToString()+":"+secs.ToString();
			} else {
				timelabel.text = "0" + mins.ToString()+":0"+secs.ToString();
			}
		} else {	
			if(secs >= 10) {
				timelabel.text = mins.ToString()+":"+secs.ToString();
			} else {
				timelabel.text = mins.ToString()+":0"+secs.ToString();
			}
		}
	}
	
	public void TankShoot() {
		// Fires only when ready. It sets flags for whatever launches the shell and refills the
		// button to 1, which restarts the cooldown.
		if(isshell) {				
			GlobalInfo.istankshell = true;
			GlobalInfo.isStartlauch = true;
			isshell = false;
			firebutton.fillAmount = 1;

		}
	}
	
	public void MissileShoot() {
		
		if(ismissile) {
			GlobalInfo.isMissileshell = true;
			GlobalInfo.isStartlauch = true;
			ismissile = false;
			missilebutton.fillAmount = 1;
		}
	}
	
	/// <summary>
	/// Press and release pairs hold a flag true only while the button is down.
	/// </summary>
	public void UpPress() {
		GlobalInfo.isSubmarineUp = true;					
	}
	
	public void UpRelease() {
		GlobalInfo.isSubmarineUp = false;
	}
	
	public void DownPress() {
		GlobalInfo.isSubmarineDown = true;
		
	}
	
	public void DownRelease() {
		GlobalInfo.isSubmarineDown = false;
	}
	
	/// <summary>
	/// The win branch has already advanced levelnumber, so reloading BattleField starts the next
	/// level. Time scale is reset because an end state can leave it at 0.
	/// </summary>
	public void NextLevel() {
		GlobalInfo.istankshell = false;
		GlobalInfo.isMissileshell = false;
		Time.timeScale = 1;
		Application.LoadLevel("BattleField");
	}

	public void Replay() {	
		
		// After a win levelnumber was already incremented, so this steps back to replay the same
		// level; after the last level it stayed at 5.
		if(isnextlevel && !complete.activeSelf) {
			GlobalInfo.levelnumber--;
		} 
		GlobalInfo.istankshell = false;
		GlobalInfo.isMissileshell = false;
		Time.timeScale = 1;
		Application.LoadLevel("BattleField");
	}

	public void  Resume() {
		GlobalInfo.isPause = false;
		if(GlobalInfo.isSound) {

			// The listener goes back to the gameplay camera after sitting at the UI camera while
			// paused.
			Lisenter.transform.position = Camera.main.transform.position;
		}
		Time.timeScale = 1;
		mysubmarine.transform.GetComponent<RadarSystem>().enabled = true;
		pauseMenu.SetActive(false);
		ingame.SetActive(true);
		Tcontroller.SetActive(true);	
	}

	public void  Pause() {
		GlobalInfo.isPause = true;
		if(GlobalInfo.isSound) {
			Lisenter.transform.position = mainNGUIcamera.transform.position;
		}
		admobflag1= true;
		// admobflag1 is set just before this check, so the ad is shown on every pause.
		if(admobflag1) {
				AdManager.Instance.ShowSequence(2);
				admobflag1 = false;
			}
		// A time scale of 0 stops the cooldowns and the clock, which use deltaTime, while Update
		// keeps running.
		Time.timeScale = 0;
		GlobalInfo.istankshell = false;
		GlobalInfo.isMissileshell = false;
		mysubmarine.transform.GetComponent<RadarSystem>().enabled = false;
		ingame.SetActive(false);
		Tcontroller.SetActive(false);
		pauseMenu.SetActive(true);
	}
	
	public void returnHome() {
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
	}

	public void sight() {
		// Turning the sight on attaches the camera to the mount. Turning it off restores the
		// mount's default pose and sets the slider to 1 (FOV 60).
		GlobalInfo.cameraFlag = !GlobalInfo.cameraFlag;
		if(GlobalInfo.cameraFlag) {
			Camera.main.transform.parent = specialCameraPos.transform;
			Camera.main.transform.localRotation = Quaternion.identity;
			Camera.main.transform.position = specialCameraPos.transform.position;
			slight.SetActive(true);
		} else {
			sightRaise = 0;
			specialCameraPos.transform.localPosition = new Vector3(0, 0.17f, 0.032f);
			specialCameraPos.transform.localRotation = Quaternion.Euler(0,0,0);
			Camera.main.transform.parent = null;
			Camera.main.transform.GetComponent<SmoothFollow>().enabled = true;
			slight.SetActive(false);
			slider.value = 1;
		}
	}
	
	public void ChangeSliderValue() {
		if(GlobalInfo.cameraFlag) {
			// Raises the sight mount by the slider change times the submarine's depth; sightRaise
			// sums the changes times 5 and movement stops once it reaches 3.
			sightRaise += (slidervalue - slider.value)*5;		
			if(sightRaise < 3) {
				specialCameraPos.transform.localPosition += new Vector3(0,
			                                                        (slidervalue - slider.value)
			                                                        * Mathf.Abs(mysubmarine.transform.position.y)* 1.5f,0);
				// The mount cannot go below 0.17, the same height as its default pose.
				if(specialCameraPos.transform.localPosition.y < 0.17f) {
					specialCameraPos.transform.localPosition = new Vector3(0, 0.17f , 0.032f);
				}
			}
		}
	}
	
	
	public void CameraTrans() {
		GlobalInfo.cameraTrans = !GlobalInfo.cameraTrans;
		if(GlobalInfo.cameraTrans) {
			Camera.main.transform.GetComponent<SmoothFollow>().enabled = false;
			Camera.main.transform.parent = CameraTransParent;
			
			// Levels 1 and 2 use the small-ship offset; the other levels use the big-ship offset.
			if(GlobalInfo.levelnumber == 1 || GlobalInfo.levelnumber == 2) {
				Camera.main.transform.localPosition = smallShipCamerapos;
			} else {
				Camera.main.transform.localPosition = bigShipCamerapos;
			}
			Camera.main.transform.localRotation = Quaternion.Euler(20,0,0);
			MangButton.SetActive(false);
		} else {
			Camera.main.transform.parent = null;
			Camera.main.transform.GetComponent<SmoothFollow>().enabled = true;
			MangButton.SetActive(true);
		}
	}



	public void Skip() {
		// These are the same steps as the end of ActionCamera. That coroutine still runs after a
		// skip and repeats them when its 15 seconds are up.
		GlobalInfo.isstart = true;
		briefingcamera.SetActive(false);
		mainNGUIcamera.SetActive(true);
		Tcontroller.SetActive(true);
		if(GlobalInfo.isSound) {
			Lisenter.transform.position = Camera.main.transform.position;
		}
		mysubmarine.transform.GetComponent<RadarSystem>().enabled = true;
	}




	public void disableSound() {
		// Mutes the current level's briefing voice by turning off its AudioSource.
		briefingLabel[levelnumber - 1].transform.GetComponent<AudioSource>().enabled = false;
	}

	IEnumerator actionlabel() {
		// Waits 0.3 s before the briefing audio is turned on.
		yield return new WaitForSeconds(.3f);
		briefingLabel[levelnumber - 1].transform.GetComponent<AudioSource>().enabled = true;
	}
	IEnumerator ActionCamera() {
		yield return new WaitForSeconds(15);
		GlobalInfo.isstart = true;
		briefingcamera.SetActive(false);
		mainNGUIcamera.SetActive(true);
		Tcontroller.SetActive(true);
		if(GlobalInfo.isSound) {
			Lisenter.transform.position = Camera.main.transform.position;
		}
		mysubmarine.transform.GetComponent<RadarSystem>().enabled = true;
	}


}
