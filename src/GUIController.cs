/*
 * Runs the main menu. Start sets the sound and music toggle icons from the GlobalInfo flags, and
 * sets the listener volume from the sound flag. The button handlers switch between the main, exit,
 * loading and level-select panels. Unlocked levels come from the saved "SubmarineLevel" value, and
 * ClickLevel stores the chosen level in GlobalInfo.levelnumber before loading the "Loading" scene.
 */
using UnityEngine;
using GlobalScripts;


public class GUIController : MonoBehaviour {
	
	public GameObject MainMenu;
	public GameObject ExitMenu;
	public GameObject LevelSelect;
	public GameObject loading;
	public GameObject[] lockImage;
	public GameObject soundf;
	public GameObject soundt;
	public GameObject musicf;
	public GameObject musict;

	// Use this for initialization
	void Start () {
	
		// GlobalInfo fields are static and keep their values across scene loads, so the icons show
		// the choice made on an earlier visit.
		if(GlobalInfo.isSound) 
		{
			soundt.SetActive(true);
			soundf.SetActive(false);
			AudioListener.volume = 1;
		} else {
			soundt.SetActive(false);
			soundf.SetActive(true);
			AudioListener.volume = 0;
		}

		// The music flag only swaps icons here; no audio setting changes in this file.
		if(GlobalInfo.isMusic) 
		{
			musict.SetActive(true);
			musicf.SetActive(false);
		} else {
			musict.SetActive(false);
			musicf.SetActive(true);		
		}

	}

	void Update() {

		// The saved value is the highest level completed, and levels 1 to saved+1 are open. For
		// example, a saved 2 hides lockImage[0..2], which opens levels 1–3. An unset key reads 0,
		// so only the first lock is hidden. This runs every frame.
		for(int i=0; i<PlayerPrefs.GetInt("SubmarineLevel") + 1;i++) {
			lockImage[i].SetActive(false);
		}

		// Escape jumps from any panel straight to the exit confirmation.
		if(Input.GetKeyDown("escape")) {
			MainMenu.SetActive(false);
			ExitMenu.SetActive(true);
			LevelSelect.SetActive(false);
		}


	}


	public void ClickPlay() {
		MainMenu.SetActive(false);
		loading.SetActive(true);
		AdManager.Instance.ShowSequence(0);
		// Invoke looks the method up by its name string, so renaming ShowLevelSelect makes this
		// call do nothing.
		Invoke("ShowLevelSelect",5f);
	}

	public void ShowLevelSelect() {

		loading.SetActive(false);		
		LevelSelect.SetActive(true);

	}

	public void ClickExit() {
		MainMenu.SetActive(false);
		ExitMenu.SetActive(true);	
	}

	public void ClickBack() {
		LevelSelect.SetActive(false);
		MainMenu.SetActive(true);
		AdManager.Instance.ShowSequence(1);
	}

	public void ClickYes() {
		Application.Quit();
	}


	public void ClickNo() {
		ExitMenu.SetActive(false);
		MainMenu.SetActive(true);	
	}

	public void ClickSound() {
		GlobalInfo.isSound = !GlobalInfo.isSound;

		if(GlobalInfo.isSound) {
			AudioListener.volume = 1;
			soundt.SetActive(true);
			soundf.SetActive(false);
		} else {
			AudioListener.volume = 0;
			soundt.SetActive(false);
			soundf.SetActive(true);
		}

	}


	public void ClickLevel(UIButton uibutton) {
		
		// The button's GameObject name must be the level digits, or Convert.ToInt32 throws. With a
		// saved 2, level 3 loads and level 4 is ignored.
		GlobalInfo.levelnumber = System.Convert.ToInt32(uibutton.name);
		if(PlayerPrefs.GetInt("SubmarineLevel") + 1 >= GlobalInfo.levelnumber) {
			Application.LoadLevel("Loading");
		}
	}	

	public void ClickMusic() {
		GlobalInfo.isMusic = !GlobalInfo.isMusic;

		if(GlobalInfo.isMusic) {
			musict.SetActive(true);
			musicf.SetActive(false);
		} else {
			musict.SetActive(false);
			musicf.SetActive(true);
		}

	}

	public void ClickMore() {
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");

	}

	public void ClickRate() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.submarine.sea.war.combat.battleship");
	}


}
