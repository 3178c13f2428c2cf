using UnityEngine;

/**
 * Whether the game runs or is paused; the scripts ask it before they move anything.
 */
public static class App {

	public delegate void AppPausedHandler();
	public static event AppPausedHandler AppPaused;

	public delegate void AppRestartedHandler();
	public static event AppRestartedHandler AppRestarted;

	private static bool paused;

	public static bool IsRunning() {
		return !paused;
	}

	public static void Pause() {
		paused = true;
		if (AppPaused != null) {
			AppPaused();
		}
	}

	public static void Continue() {
		paused = false;
		if (AppRestarted != null) {
			AppRestarted();
		}
	}
}
