// Stand-in for the ad plugin's AdManager. There is no ad network here: each sequence asked for is
// reported as failed through the failed event.
using System;

public class AdManager {
	public static AdManager Instance = new AdManager();

	public static event Action<string> onModuleClosedEvent;
	public static event Action<string, string, bool> onModuleFailedEvent;
	public static event Action<string> onModuleLoadedEvent;
	public static event Action<string> onModuleCachedEvent;

	public void ShowSequence(int sequence) {
		Console.WriteLine("AdManager: sequence " + sequence + " asked for");
		if (onModuleFailedEvent != null) onModuleFailedEvent("sequence" + sequence, "no ad network", false);
	}
}
