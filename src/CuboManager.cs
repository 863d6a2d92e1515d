using System;

/// <summary>
/// Counts the player's failures in the current level; the fail screen draws one enemy picture per
/// failure (the fifth picture is reused after five).
/// </summary>
[Serializable]
public class CuboManager
{
	public static int timesPlayerHasFailedThisLevel;
}
