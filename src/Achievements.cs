/*
 * Tracks achievement progress and unlocks achievements when their thresholds are reached. Awake
 * finds MenuManager and CARDS on the same GameObject, and Start takes the shared
 * GameAndCharacterData from MenuManager, so every other method needs Start to have run first. Each
 * handler updates one achievementProgress slot, sets the matching achievementUnlocked flag once,
 * and shows one panel per new unlock. Nothing here writes to disk.
 */
using UnityEngine;

public class Achievements : MonoBehaviour
{
    /// <summary>
    /// This is the same object MenuManager holds, so progress edits land in the arrays that
    /// GameAndCharacterData.SaveData serializes.
    /// </summary>
    GameAndCharacterData gameAndCharacterData;
    MenuManager menuManager;
    CARDS cards;

    void Awake()
    {
        menuManager = GetComponent<MenuManager>();
        cards = GetComponent<CARDS>();
    }

    void Start()
    {
        // Start runs after every Awake, so whatever MenuManager assigns in its own Awake is
        // visible here. Until this line runs, gameAndCharacterData is null.
        gameAndCharacterData = menuManager.gameAndCharacterData;
    }

    /// <summary>
    /// Only slots 0 and 2 are per-game. All other slots, including the bat streak in slot 4, carry
    /// over between games.
    /// </summary>
    public void NullifyTemporaryCountersInTheBeginningOfTheGame()
    {
        // monsters clashed with in a row
        gameAndCharacterData.achievementProgress[0] = 0;

        // rubies created
        gameAndCharacterData.achievementProgress[2] = 0;
    }

    /// <summary>
    /// Any chest ends both clash streaks (slots 0 and 4) and adds to the lifetime count in slot 5.
    /// </summary>
    void ClashWithChest()
    {
        gameAndCharacterData.achievementProgress[4] = 0;
        gameAndCharacterData.achievementProgress[0] = 0;
        gameAndCharacterData.achievementProgress[5]++;

        // Reaching the target unlocks it: with a target of 10000, the 10000th chest does.
        if(gameAndCharacterData.achievementProgress[5] >= gameAndCharacterData.achievementTargetValue[5] && !gameAndCharacterData.achievementUnlocked[5])
        {
            gameAndCharacterData.achievementUnlocked[5] = true;
            ShowAchievementsUnlockedPanel();
        }
    }

    /// <summary>
    /// Slot 0 counts enemy clashes in a row toward a literal 12. Slot 4 counts subtypes from
    /// cards.listOfAllBats in a row toward a literal 6, and any other enemy resets it while still
    /// extending slot 0. Example: bat, bat, then another enemy leaves slot 0 at 3 and slot 4 at 0.
    /// </summary>
    public void ClashWithMonster(CARDS.CardSubType subType)
    {
        gameAndCharacterData.achievementProgress[0]++;

        if(gameAndCharacterData.achievementProgress[0] >= 12 && !gameAndCharacterData.achievementUnlocked[0])
        {
            gameAndCharacterData.achievementUnlocked[0] = true;
            ShowAchievementsUnlockedPanel();
        }

        if(cards.listOfAllBats.Contains(subType))
        {
            gameAndCharacterData.achievementProgress[4]++;
            if(gameAndCharacterData.achievementProgress[4] >= 6 && !gameAndCharacterData.achievementUnlocked[4])
            {
                gameAndCharacterData.achievementUnlocked[4] = true;
                ShowAchievementsUnlockedPanel();
            }
        }
        else
        {
            gameAndCharacterData.achievementProgress[4] = 0;
        }
    }

    /// <summary>
    /// Any type other than chest or enemy breaks both streaks, as a chest does, but counts toward
    /// nothing.
    /// </summary>
    public void ClashWithCardOfTypeAndSubtype(CARDS.CardType type, CARDS.CardSubType subType)
    {
        if(type == CARDS.CardType.CHEST)
        {
            ClashWithChest();
        }
        else if(type == CARDS.CardType.ENEMY)
        {
            ClashWithMonster(subType);
        }
        else
        {
            gameAndCharacterData.achievementProgress[4] = 0;
            gameAndCharacterData.achievementProgress[0] = 0;
        }
    }

    /// <summary>
    /// Each block checks only the leading entries (9 characters, 5 dungeons, 9 powers), though the
    /// default arrays hold 20, 10 and 20. The first false entry stops the scan. One call can unlock
    /// several achievements, and each one shows its own panel.
    /// </summary>
    public void CheckForUnlockedStuff()
    {
        // 3 : UNLOCK ALL CHARACTRERS
        if(!gameAndCharacterData.achievementUnlocked[3])
        {
            bool allCharactersUnlocked = true;
            for (int i = 0; i<9; i++)
            {
                if(!gameAndCharacterData.thisCharacterUnlocked[i])
                {
                    allCharactersUnlocked = false;
                    break;
                }
            }
            if(allCharactersUnlocked && !gameAndCharacterData.achievementUnlocked[3])
            {
                gameAndCharacterData.achievementUnlocked[3] = true;
                ShowAchievementsUnlockedPanel();
            }
        }

        // 1 : UNLOCK ALL DUNGEONS
        if(!gameAndCharacterData.achievementUnlocked[1])
        {
            bool allDungeonsUnlocked = true;
            for (int i = 0; i < 5; i++)
            {
                if (!gameAndCharacterData.thisDungeonUnlocked[i])
                {
                    allDungeonsUnlocked = false;
                    break;
                }
            }
            if (allDungeonsUnlocked && !gameAndCharacterData.achievementUnlocked[1])
            {
                gameAndCharacterData.achievementUnlocked[1] = true;
                ShowAchievementsUnlockedPanel();
            }
        }

        // 6 : UNLOCK ALL POWERS / BONUSES / CAPASITY
        if (!gameAndCharacterData.achievementUnlocked[6])
        {
            bool allPowersUnlocked = true;
            for (int i = 0; i < 9; i++)
            {
                if (!gameAndCharacterData.thisPowerUnlocked[i])
                {
                    allPowersUnlocked = false;
                    break;
                }
            }
            if (allPowersUnlocked && !gameAndCharacterData.achievementUnlocked[6])
            {
                gameAndCharacterData.achievementUnlocked[6] = true;
                ShowAchievementsUnlockedPanel();
            }
        }
    }

    /// <summary>
    /// Each call adds 3, so the tenth call within one game reaches 30. The counter is zeroed at
    /// game start and stops changing once the achievement is unlocked.
    /// </summary>
    public void RubiesCreated()
    {
        // 2 : 30 RUBIES1 / 30 RUBIES2
        if(!gameAndCharacterData.achievementUnlocked[2])
        {
            gameAndCharacterData.achievementProgress[2] += 3;
            if (gameAndCharacterData.achievementProgress[2] >= 30 && !gameAndCharacterData.achievementUnlocked[2])
            {
                gameAndCharacterData.achievementUnlocked[2] = true;
                ShowAchievementsUnlockedPanel();
            }
        }
    }

    /// <summary>
    /// Progress copies the current balance rather than a maximum, so spending gold lowers it. With
    /// the target of 30000, the player must hold 30000 at the moment this runs.
    /// </summary>
    public void CheckGold()
    {
        // 7 : REACH X GOLD IN POSSESSION
        if (!gameAndCharacterData.achievementUnlocked[7])
        {
            gameAndCharacterData.achievementProgress[7] = gameAndCharacterData.totalGoldInPosession;
            if (gameAndCharacterData.totalGoldInPosession >= gameAndCharacterData.achievementTargetValue[7] && !gameAndCharacterData.achievementUnlocked[7])
            {
                gameAndCharacterData.achievementUnlocked[7] = true;
                ShowAchievementsUnlockedPanel();
            }
        }
    }

    /// <summary>
    /// Slot 8 keeps the best score reported so far, and a lower or equal score leaves it unchanged.
    /// With the target of 9000, a score of exactly 9000 unlocks it.
    /// </summary>
    public void CheckHighScore(int score)
    {
        // 8 : REACH X SCORE
        if (!gameAndCharacterData.achievementUnlocked[8])
        {
            if(score > gameAndCharacterData.achievementProgress[8])
            {
                gameAndCharacterData.achievementProgress[8] = score;
            }

            if (gameAndCharacterData.achievementProgress[8] >= gameAndCharacterData.achievementTargetValue[8] && !gameAndCharacterData.achievementUnlocked[8])
            {
                gameAndCharacterData.achievementUnlocked[8] = true;
                ShowAchievementsUnlockedPanel();
            }
        }
    }

    /// <summary>
    /// Loads the prefab on every call and spawns a new unparented copy, so several unlocks in one
    /// call stack separate panels.
    /// </summary>
    void ShowAchievementsUnlockedPanel()
    {
        GameObject achievementsPanel = (GameObject)Resources.Load("Prefabs/AchievementsAndUnlocks/AchievementUnlockedPrefab");
        Instantiate(achievementsPanel);
    }


}
