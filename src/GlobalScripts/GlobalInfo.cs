/*
 * Static flags and values shared by the menu, battle and weapon scripts. They survive scene loads
 * and change only where assigned.
 */
using UnityEngine;

namespace GlobalScripts 
{
	public static class GlobalInfo 
	{
		public static bool cameraFlag;				//sight flag
		public static bool cameraTrans;				//Camera Trans view
		public static bool isStartlauch;
		/// <summary>
		/// A 1-based level number, set by the level menu and advanced on a win.
		/// </summary>
		public static int  levelnumber;
		public static bool isPause;
		public static bool istankshell;
		public static bool isMissileshell;
		public static bool isSubmarineUp;
		public static bool isSubmarineDown;
		public static bool isstart;
		public static bool isshootAiShip;
		public static bool isSound = true;
		public static bool isMusic = true;
		public static bool isReadbolt = true;
		
	}
}
