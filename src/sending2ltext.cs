using UnityEngine;

public static class sending2ltext  {
	/// <summary>
	/// Not read anywhere.
	/// </summary>
	public static string z = null;
	/// <summary>
	/// Number of extra levels unlocked; shared across scenes and mirrored to PlayerPrefs
	/// "numoflevles".
	/// </summary>
	public static int numOfLevels;

}
