/*
 * Logs ad module events. Start sets the screen to auto-rotate and adds four handlers to
 * AdManager's static events, and OnDestroy removes the same four, so the static events keep no
 * reference to a destroyed component.
 */
using UnityEngine;

public class Ad : MonoBehaviour {
	float xCentre;
	float yCentre;
	
	// Use this for initialization
	void Start () {
		// Screen.width and Screen.height are integers, so each half is truncated before it is
		// stored; a width of 1081 gives 540.
		xCentre = Screen.width / 2;
		yCentre = Screen.height / 2;
		Screen.orientation = ScreenOrientation.AutoRotation;
		AdManager.onModuleClosedEvent += onModuleClosedEvent;
		AdManager.onModuleFailedEvent += onModuleFailedEvent;
		AdManager.onModuleLoadedEvent += onModuleLoadedEvent;
		AdManager.onModuleCachedEvent += onModuleCachedEvent;
	}
	
	void OnDestroy () {
		AdManager.onModuleClosedEvent -= onModuleClosedEvent;
		AdManager.onModuleFailedEvent -= onModuleFailedEvent;
		AdManager.onModuleLoadedEvent -= onModuleLoadedEvent;
		AdManager.onModuleCachedEvent -= onModuleCachedEvent;
	}
	
	void onModuleClosedEvent(string placement) {
		print("onModuleClosed:" + placement);
	}
	
	void onModuleFailedEvent(string placement, string error, bool cached) {
		print("onModuleFailed:" + placement + ":" + error + ":" + cached);
	}
	
	void onModuleLoadedEvent(string placement) {
		print("onModuleLoaded:" + placement);
	}
	
	void onModuleCachedEvent(string placement) {
	}
}
