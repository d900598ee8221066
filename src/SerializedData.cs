/*
 * Holds persisted settings, unlock flags, per-character and per-power levels, high scores,
 * achievements and play statistics in one serializable object.
 */
using UnityEngine;


/// <summary>
/// The attribute makes the public fields eligible for .NET serialization, so changing field names
/// or types changes what stored data can be read back into this class.
/// </summary>
[System.Serializable]
public class SerializedData  {
	//placing here all values to save
	public bool firstLaunch;
	public bool sounIsOn;
	public bool musicIsOn;
	public int languageID;
	public bool languageWasChangedInMenuBefore;

    public int quality;

	public long totalGoldInPosession;
	public int characterSelected;
	public bool showTutorial;

	/// <summary>
	/// None of these arrays is created here, so each one is null until it is assigned elsewhere
	/// before use.
	/// </summary>
	public bool[] thisCharacterUnlocked;
	public bool[] thisPowerUnlocked;
	public int[] characterLevels;
	public int[] characterBaseHealth;
	public int[] powersLevels;
    public bool[] thisDungeonUnlocked;
    public int[] thisDungeonHighScore;
    public int[] thisCharacterHighScore;
    public bool[] thisPowerSelected;

    public bool[] achievementUnlocked;
    public long[] achievementProgress;

    public long totalGoldEarned;
    public long maxEnemiesSlayedInARow;
    public long timesGameWasLaunched;
    public long totalDaysPlayed;

    public long maxDaysPlayedInARow;
    public long maxScore;
    public float averageSecondsPerLaunch;
    public long totalCardsDestroyed;
    public long totalEnemiesSlayed;

    public long totalDamageDealt;
    public float averageNewCardsPerMatch;
    public string launchDayinDDMMYEARformat;

    public float data2;
    public float data3;
    public float data4;
    public float data5;
    public float data6;
    public float data7;
    public float data8;
    public float data9;
    public float data10;
}
