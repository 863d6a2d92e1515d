// Stand-in for the Velsatro cross-promotion plug-in (VelsatroPlugin): logs what it is asked to show.

public static class VelsatroPlugin
{
	static void Record(string what)
	{
		UnityEngine.Debug.Log("Velsatro: " + what);
	}

	public static void initialize(bool isTablet, bool isPremium) { Record("initialized" + (isTablet ? " tablet" : "") + (isPremium ? " premium" : "")); }

	public static void launchVelsatroPortal() { Record("portal launched"); }

	public static void showTumbrInPosition() { Record("button shown"); }

	public static void hideVelsatroButton() { Record("button hidden"); }
}
