// Stand-in for the Velsatro cross-promotion plug-in (VelsatroPlugin): logs what it is asked to show.
using System.Collections.Generic;

public static class VelsatroPlugin
{
	internal static readonly List<string> Records = new List<string>();

	static void Record(string what)
	{
		Records.Add(what);
		UnityEngine.Debug.Log("Velsatro: " + what);
	}

	public static void initialize(bool isTablet, bool isPremium) { Record("initialized" + (isTablet ? " tablet" : "") + (isPremium ? " premium" : "")); }

	public static void launchVelsatroPortal() { Record("portal launched"); }

	public static void showTumbrInPosition() { Record("button shown"); }

	public static void hideVelsatroButton() { Record("button hidden"); }
}
