using UnityEngine;

/// <summary>
/// High scores and the unlocks they earn. LevelControl calls CheckForUnlocksAndShowPanels after
/// every settled move and at the game over with the run's gold so far, so the high scores rise during the run and an
/// unlock shows its panel on the move that reaches the score. The unlock flags keep each panel to
/// one showing.
/// </summary>
public class CheckForUnlocks : MonoBehaviour
{
    MenuManager menuManager;
    Achievements achievements;
    POWERS powers;
    GameAndCharacterData gameAndCharacterData;

    void Awake()
    {
        menuManager = GetComponent<MenuManager>();
        achievements = GetComponent<Achievements>();
        powers = GetComponent<POWERS>();
    }

    void Start()
    {
        // Read in Start, not Awake, so MenuManager has had its own Awake and can hand over the
        // data object.
        gameAndCharacterData = menuManager.gameAndCharacterData;
    }

    /// <summary>
    /// The scores are reached with >=, and a hero or power counts only a score made in the dungeon
    /// its lock text names ("score X in dungeon N"). A dungeon opens on its score in the dungeon
    /// before it: 160 in dungeon 1 opens dungeon 2.
    /// </summary>
    public void CheckForUnlocksAndShowPanels(int level, int gold, int characterID)
    {
        gameAndCharacterData.thisDungeonHighScore[level - 1] = Mathf.Max(gameAndCharacterData.thisDungeonHighScore[level - 1], gold);
        gameAndCharacterData.thisCharacterHighScore[characterID] = Mathf.Max(gameAndCharacterData.thisCharacterHighScore[characterID], gold);
        achievements.CheckHighScore(gold);

        bool somethingWasUnlocked = false;

        // thisDungeonUnlocked is 0-based, so index `level` is the next dungeon.
        // Dungeon 5 is the last one a score opens. Dungeon 6 (index 5) is sold in the store and its
        // score in scoreToUnlockDungeons is only a placeholder.
        if (level <= 4
            && !gameAndCharacterData.thisDungeonUnlocked[level]
            && gold >= gameAndCharacterData.scoreToUnlockDungeons[level])
        {
            gameAndCharacterData.thisDungeonUnlocked[level] = true;
            menuManager.UnlockShowDungeonUnlockedPanel();
            somethingWasUnlocked = true;
        }

        // Nine heroes and nine powers; the arrays behind them are longer, and the slots past these
        // are unused.
        for (int id = 0; id < 9; id++)
        {
            // Heroes sold for gold are bought on the character screen, never earned by score.
            if (!gameAndCharacterData.thisCharacterUnlocked[id]
                && !gameAndCharacterData.thisCharacterIsUnlockedByGold[id]
                && level == gameAndCharacterData.dungeonLevelsToUnlockCharacters[id]
                && gold >= gameAndCharacterData.scoreToUnlockCaracters[id])
            {
                gameAndCharacterData.thisCharacterUnlocked[id] = true;
                menuManager.UnlockShowCharacterUnlockedPanel();
                somethingWasUnlocked = true;
            }
        }

        for (int id = 0; id < 9; id++)
        {
            if (!gameAndCharacterData.thisPowerUnlocked[id]
                && level == powers.GetDungeonNumberToUnlockThisPower(id)
                && gold >= powers.GetScoreToUnlockThisPower(id))
            {
                gameAndCharacterData.thisPowerUnlocked[id] = true;
                menuManager.UnlockShowPowerUnlockedPanel();
                somethingWasUnlocked = true;
            }
        }

        if (somethingWasUnlocked)
        {
            achievements.CheckForUnlockedStuff();
        }
    }

    /// <summary>
    /// Opens every dungeon whose score the saved high score of the dungeon before it has reached,
    /// such as progress loaded from the cloud. It runs in the menu, so no panel is shown.
    /// </summary>
    public void CheckUnlocksForAllDungeons()
    {
        bool somethingWasUnlocked = false;
        for (int level = 1; level <= 4; level++)
        {
            if (!gameAndCharacterData.thisDungeonUnlocked[level]
                && gameAndCharacterData.thisDungeonHighScore[level - 1] >= gameAndCharacterData.scoreToUnlockDungeons[level])
            {
                gameAndCharacterData.thisDungeonUnlocked[level] = true;
                somethingWasUnlocked = true;
            }
        }
        if (somethingWasUnlocked)
        {
            achievements.CheckForUnlockedStuff();
        }
    }
}
