/*
 * Holds the player's saved settings, progress and statistics alongside fixed balance tables, and
 * moves the saved part to and from two BinaryFormatter files in Application.persistentDataPath.
 * The constructor loads first and then sets the fixed tables, so those tables always come from
 * code and any loaded characterBaseHealth is replaced. Loading reads both gameSave.dat and
 * spareGameSave.dat, prefers the main file, falls back to the spare, and otherwise uses defaults.
 * SaveData and SaveSecondData each write a full snapshot to one of the two files. Both the
 * snapshot and the copy made on load share array references with this object.
 */
using UnityEngine;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class GameAndCharacterData
{
    public bool firstLaunch;
    public bool sounIsOn;
    public bool musicIsOn;
    public int languageID;
    public bool languageWasChangedInMenuBefore;
    public int quality;
    public bool showTutorial;
    public long totalGoldInPosession;

    public bool[] thisCharacterUnlocked;
    public int[] characterLevels;
    public bool[] thisPowerUnlocked;
    public int[] powersLevels;
    public int characterSelected;

    public bool[] thisDungeonUnlocked;
    public int[] thisDungeonHighScore;
    public int[] thisCharacterHighScore;

    public bool[] thisPowerSelected;
    /// <summary>
    /// Holds three power indices filled by FillThreeSelectedPowersArray, with 999 marking an empty
    /// slot. It is not saved, so it must be rebuilt from thisPowerSelected.
    /// </summary>
    public int[] threePowersSelected;
    public bool[] achievementUnlocked;
    /// <summary>
    /// Uses long so that CheckGold can copy totalGoldInPosession into slot 7. The defaults give 12
    /// slots.
    /// </summary>
    public long[] achievementProgress;
    /// <summary>
    /// Not saved; only SetHardcodedValues assigns it.
    /// </summary>
    public long[] achievementTargetValue;
    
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

    /// <summary>
    /// SetHardcodedValues rebuilds these tables and characterREALBaseHealth on every construction,
    /// and none of them is part of the saved snapshot.
    /// </summary>
    public int[] dungeonLevelsToUnlockCharacters;
    public int[] scoreToUnlockCaracters;
    public bool[] thisCharacterIsUnlockedByGold;
    public int[] goldToUnlockCharacters;
    public int[] scoreToUnlockDungeons;
    public int[] maxLevelOfCharacter;
    public int[] pricesToUpgradeCharacter;
    public int[] characterBaseHealth;
    public int[] characterREALBaseHealth;

    /// <summary>
    /// The order matters: loading runs first, so SetHardcodedValues then overwrites
    /// characterBaseHealth and sets achievementTargetValue and threePowersSelected, none of which
    /// come from the save.
    /// </summary>
    public GameAndCharacterData()
    {
        TryToLoadData();
        SetHardcodedValues();
    }

    public void TryToLoadData()
    {
        // A single formatter with SaveDataBinder serves both reads. A file that names any type
        // outside the binder's list throws inside the try block and counts as a failed load.
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Binder = new SaveDataBinder();
        bool sucesfullyDesieredMainSave = true;

        // This initial value only keeps the variable assigned; it is used only if deserialization
        // succeeds.
        SerializedData data = new SerializedData();
        try
        {
            // The using closes the stream even if Deserialize throws, so the next save can still
            // replace a damaged file; the catch marks this file as failed.
            using FileStream file = File.Open(Application.persistentDataPath + "/gameSave.dat", FileMode.Open);
            // The cast throws if the root object is not a SerializedData, and the catch treats
            // that as a failed load too.
            data = (SerializedData)formatter.Deserialize(file);
            file.Close();
        }
        catch
        {
            MonoBehaviour.print("Error loading main save file");
            sucesfullyDesieredMainSave = false;
        }

        bool sucesfullyDesieredSecondSave = true;
        SerializedData spareData = new SerializedData();
        try
        {
            using FileStream spareFile = File.Open(Application.persistentDataPath + "/spareGameSave.dat", FileMode.Open);
            // Reuses the first formatter, which has the type binder.
            spareData = (SerializedData)formatter.Deserialize(spareFile);
            spareFile.Close();
        }
        catch
        {
            MonoBehaviour.print("Error loading spare save file");
            sucesfullyDesieredSecondSave = false;
        }

        // Both files are always read, and the main file wins whenever it loads, with no comparison
        // of contents. When neither loads, for example when neither file exists yet, defaults
        // apply.
        if (sucesfullyDesieredMainSave)
        {
            CopyDataFromSerializedData(data);
        }
        else if (sucesfullyDesieredSecondSave)
        {
            CopyDataFromSerializedData(spareData);
        }
        else
        {
            SetDefaultValues();
        }
    }

    /// <summary>
    /// File.Create truncates or creates gameSave.dat. If a later read of that file fails,
    /// TryToLoadData falls back to spareGameSave.dat, which only SaveSecondData writes. Exceptions
    /// are printed and never reach the caller.
    /// </summary>
    public void SaveData()
    {
        try
        {
            SerializedData dataToSave = GetSerializedCopyOfGameData();
            // No binder is set because the binder only affects reading.
            BinaryFormatter formatter = new BinaryFormatter();
            using FileStream file = File.Create(Application.persistentDataPath + "/gameSave.dat");
            formatter.Serialize(file, dataToSave);
            file.Close();
        }
        catch
        {
            MonoBehaviour.print("save failed");
        }
    }

    /// <summary>
    /// Writes the same snapshot as SaveData, but to spareGameSave.dat. The spare changes only when
    /// this is called, so it can hold older data than the main file.
    /// </summary>
    public void SaveSecondData()
    {
        try
        {
            SerializedData dataToSave = GetSerializedCopyOfGameData();
            BinaryFormatter formatter = new BinaryFormatter();
            using FileStream file = File.Create(Application.persistentDataPath + "/spareGameSave.dat");
            formatter.Serialize(file, dataToSave);
            file.Close();
        }
        catch
        {
            MonoBehaviour.print("save failed");
        }
    }

    /// <summary>
    /// Array fields take the deserialized references directly, so their lengths are whatever the
    /// file held. When this is called from the constructor, the characterBaseHealth copied here is
    /// overwritten by SetHardcodedValues.
    /// </summary>
    public void CopyDataFromSerializedData(SerializedData serializedData)
    {
        MonoBehaviour.print("firstLaunch = " + firstLaunch);
        firstLaunch = serializedData.firstLaunch;
        sounIsOn = serializedData.sounIsOn;
        musicIsOn = serializedData.musicIsOn;
        languageID = serializedData.languageID;
        languageWasChangedInMenuBefore = serializedData.languageWasChangedInMenuBefore;
        quality = serializedData.quality;
        totalGoldInPosession = serializedData.totalGoldInPosession;
        characterSelected = serializedData.characterSelected;
        showTutorial = serializedData.showTutorial;

        thisCharacterUnlocked = serializedData.thisCharacterUnlocked;
        thisPowerUnlocked = serializedData.thisPowerUnlocked;
        characterLevels = serializedData.characterLevels;
        characterBaseHealth = serializedData.characterBaseHealth;
        powersLevels = serializedData.powersLevels;
        thisDungeonUnlocked = serializedData.thisDungeonUnlocked;
        thisDungeonHighScore = serializedData.thisDungeonHighScore;
        thisCharacterHighScore = serializedData.thisCharacterHighScore;
        thisPowerSelected = serializedData.thisPowerSelected;
        achievementUnlocked = serializedData.achievementUnlocked;
        achievementProgress = serializedData.achievementProgress;
        totalGoldEarned = serializedData.totalGoldEarned;
        maxEnemiesSlayedInARow = serializedData.maxEnemiesSlayedInARow;
        timesGameWasLaunched = serializedData.timesGameWasLaunched;
        totalDaysPlayed = serializedData.totalDaysPlayed;
        maxDaysPlayedInARow = serializedData.maxDaysPlayedInARow;
        maxScore = serializedData.maxScore;
        averageSecondsPerLaunch = serializedData.averageSecondsPerLaunch;
        totalCardsDestroyed = serializedData.totalCardsDestroyed;
        totalEnemiesSlayed = serializedData.totalEnemiesSlayed;
        totalDamageDealt = serializedData.totalDamageDealt;
        averageNewCardsPerMatch = serializedData.averageNewCardsPerMatch;
        launchDayinDDMMYEARformat = serializedData.launchDayinDDMMYEARformat;
        data2 = serializedData.data2;
        data3 = serializedData.data3;
        data4 = serializedData.data4;
        data5 = serializedData.data5;
        data6 = serializedData.data6;
        data7 = serializedData.data7;
        data8 = serializedData.data8;
        data9 = serializedData.data9;
        data10 = serializedData.data10;
    }

    /// <summary>
    /// Arrays are passed by reference, so the snapshot is not independent: edits to this object's
    /// arrays also show in it until it is serialized.
    /// </summary>
    public SerializedData GetSerializedCopyOfGameData()
    {
        return new SerializedData
        {
            firstLaunch = firstLaunch,
            sounIsOn = sounIsOn,
            musicIsOn = musicIsOn,
            languageID = languageID,
            languageWasChangedInMenuBefore = languageWasChangedInMenuBefore,
            quality = quality,
            totalGoldInPosession = totalGoldInPosession,
            characterSelected = characterSelected,
            showTutorial = showTutorial,
            thisCharacterUnlocked = thisCharacterUnlocked,
            thisPowerUnlocked = thisPowerUnlocked,
            characterLevels = characterLevels,
            characterBaseHealth = characterBaseHealth,
            powersLevels = powersLevels,
            thisDungeonUnlocked = thisDungeonUnlocked,
            thisDungeonHighScore = thisDungeonHighScore,
            thisCharacterHighScore = thisCharacterHighScore,
            thisPowerSelected = thisPowerSelected,
            achievementUnlocked = achievementUnlocked,
            achievementProgress = achievementProgress,
            totalGoldEarned = totalGoldEarned,
            maxEnemiesSlayedInARow = maxEnemiesSlayedInARow,
            timesGameWasLaunched = timesGameWasLaunched,
            totalDaysPlayed = totalDaysPlayed,
            maxDaysPlayedInARow = maxDaysPlayedInARow,
            maxScore = maxScore,
            averageSecondsPerLaunch = averageSecondsPerLaunch,
            totalCardsDestroyed = totalCardsDestroyed,
            totalEnemiesSlayed = totalEnemiesSlayed,
            totalDamageDealt = totalDamageDealt,
            averageNewCardsPerMatch = averageNewCardsPerMatch,
            launchDayinDDMMYEARformat = launchDayinDDMMYEARformat,
            data2 = data2,
            data3 = data3,
            data4 = data4,
            data5 = data5,
            data6 = data6,
            data7 = data7,
            data8 = data8,
            data9 = data9,
            data10 = data10
        };
    }

    /// <summary>
    /// Used only when neither save loads. Index 0 is the only unlocked character, power and
    /// dungeon, and power 0 is the only selected one, which matches the {0, 999, 999} that
    /// SetHardcodedValues puts in threePowersSelected.
    /// </summary>
    void SetDefaultValues()
    {
        MonoBehaviour.print("Setting default values");
        firstLaunch = true;
        sounIsOn = true;
        musicIsOn = false;
        languageID = 10;
        languageWasChangedInMenuBefore = false;
        quality = 0;
        totalGoldInPosession = 0;
        characterSelected = 0;
        showTutorial = true;
        thisCharacterUnlocked = new bool[20] { true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false };
        thisPowerUnlocked = new bool[20] { true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false };
        characterLevels = new int[20] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        powersLevels = new int[20] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        thisDungeonUnlocked = new bool[10] { true, false, false, false, false, false, false, false, false, false };
        thisDungeonHighScore = new int[10];
        thisCharacterHighScore = new int[20];
        thisPowerSelected = new bool[20] { true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false };
        achievementUnlocked = new bool[12];
        achievementProgress = new long[12];
        totalGoldEarned = 0;
        maxEnemiesSlayedInARow = 0;
        timesGameWasLaunched = 0;
        totalDaysPlayed = 0;
        maxDaysPlayedInARow = 0;
        maxScore = 0;
        averageSecondsPerLaunch = 0;
        totalCardsDestroyed = 0;
        totalEnemiesSlayed = 0;
        totalDamageDealt = 0;
        averageNewCardsPerMatch = 0;
        // The '/' in the format is replaced by the current culture's date separator, so the stored
        // text depends on the device's culture settings.
        launchDayinDDMMYEARformat = System.DateTime.Now.ToString("dd/MM/yyyy");
        data2 = 0;
        data3 = 0;
        data4 = 0;
        data5 = 0;
        data6 = 0;
        data7 = 0;
        data8 = 0;
        data9 = 0;
        data10 = 0;
    }

    /// <summary>
    /// Runs after every load, and nothing assigned here is read from the save.
    /// </summary>
    void SetHardcodedValues()
    {
        threePowersSelected = new int[3] { 0, 999, 999 };

        // The two health tables match except at index 8, where characterBaseHealth holds 1 and
        // characterREALBaseHealth holds 6.
        characterBaseHealth = new int[20] { 9, 7, 7, 7, 7, 6, 6, 6, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        characterREALBaseHealth = new int[20] { 9, 7, 7, 7, 7, 6, 6, 6, 6, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };

        // These are parallel 20-entry tables indexed like thisCharacterUnlocked. Example:
        // thisCharacterIsUnlockedByGold[5] is true and goldToUnlockCharacters[5] is 3000.
        dungeonLevelsToUnlockCharacters = new int[20] { 1, 1, 2, 3, 4, 1, 1, 1, 5, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        scoreToUnlockCaracters = new int[20] { 0, 140, 1500, 1800, 6000, 0, 0, 0, 5500, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        thisCharacterIsUnlockedByGold = new bool[20] { false, false, false, false, false, true, true, true, false, true, true, true, true, true, true, true, true, true, true, true };
        goldToUnlockCharacters = new int[20] { 0, 0, 0, 0, 0, 3000, 12000, 20000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000 };
        scoreToUnlockDungeons = new int[20] { 0, 160, 1000, 2500, 5000, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        maxLevelOfCharacter = new int[20] { 8, 7, 7, 7, 6, 7, 7, 7, 7, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6 };
        pricesToUpgradeCharacter = new int[20] { 0, 300, 2000, 8000, 20000, 50000, 70000, 5000000, 5000000, 10, 10, 10, 6, 6, 6, 6, 6, 6, 6, 6 };

        // Indexed like achievementProgress. Only 5 (chests), 7 (gold) and 8 (score) are read; the
        // zeros are unused.
        achievementTargetValue = new long[12] { 0, 0, 0, 0, 0, 10000, 0, 30000, 9000, 0, 0, 0 };
    }

    /// <summary>
    /// Clears every slot to 999, then records the first three selected power indices in ascending
    /// order and stops. Example: with powers 2 and 5 selected the result is {2, 5, 999}; with 1, 3,
    /// 4 and 7 selected only {1, 3, 4} are kept.
    /// </summary>
    public void FillThreeSelectedPowersArray()
    {
        threePowersSelected[0] = 999;
        threePowersSelected[1] = 999;
        threePowersSelected[2] = 999;

        int counter = 0;
        for(int i = 0; i<20; i++)
        {
            if(thisPowerSelected[i])
            {
                threePowersSelected[counter] = i;
                counter++;
                // After the third match counter is 3, and breaking here keeps the write index from
                // going past slot 2.
                if(counter > 2)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Limits what Deserialize may create to two groups. The first is SerializedData, matched by
    /// full type name from any assembly. The second is primitives, strings and arrays of them from
    /// mscorlib. Anything else throws SerializationException, which the catch blocks in
    /// TryToLoadData turn into a failed load.
    /// </summary>
    public sealed class SaveDataBinder : SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(SerializedData).FullName)
            {
                return typeof(SerializedData);
            }

            if (assemblyName != null && assemblyName.StartsWith("mscorlib"))
            {
                // A name without an assembly qualifier resolves against the core library, which
                // holds every type accepted below.
                System.Type type = System.Type.GetType(typeName);
                if (type != null)
                {
                    // For arrays the element type decides, so long[] (used by achievementProgress)
                    // passes because long is primitive.
                    System.Type elementType = type.IsArray ? type.GetElementType() : type;
                    if (elementType.IsPrimitive || elementType == typeof(string))
                    {
                        return type;
                    }
                }
            }

            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }
}
