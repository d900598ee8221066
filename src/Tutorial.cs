using System.Collections;
using UnityEngine;

/// <summary>
/// The first battle's help panel. LevelControl holds the game at TUTORIAL after ShowTutorial, and
/// the panel's close button is wired to LevelControl.SwitchStateToWaiting, so the panel goes away
/// here as soon as the state leaves TUTORIAL.
/// </summary>
public class Tutorial : MonoBehaviour
{
    LevelControl levelControl;
    MenuManager menuManager;
    GameObject tutorialPanel;

    void Awake()
    {
        levelControl = GetComponent<LevelControl>();
        menuManager = GetComponent<MenuManager>();
    }

    public void ShowTutorial()
    {
        if (tutorialPanel != null)
        {
            Destroy(tutorialPanel);
        }
        int languageID = menuManager.gameAndCharacterData.languageID;
        // The text is written into the loaded prefab before Instantiate, as the unlock panels do,
        // so the copy carries it. The copy is parented to the battle screen, so leaving the
        // battle hides the panel with it.
        GameObject tutorialPrefab = (GameObject)Resources.Load("Prefabs/Tutorial/TutorialPanel");
        tutorialPrefab.GetComponentInChildren<TextMesh>().text = menuManager.translationData.translationsArray[1190, languageID];
        tutorialPanel = Instantiate(tutorialPrefab, new Vector3(0f, 0f, -2f), Quaternion.identity, menuManager.battleScreen.GetComponent<Transform>());
        // The card objects appear on the next frames, so the arrows wait for them.
        StartCoroutine(ShowArrowsWhenCardsHaveAppeared());
    }

    IEnumerator ShowArrowsWhenCardsHaveAppeared()
    {
        yield return new WaitForSeconds(1f);
        if (levelControl.gameState == LevelControl.GameState.TUTORIAL)
        {
            levelControl.ShowTutorialArrows();
        }
    }

    void Update()
    {
        if (tutorialPanel != null && levelControl.gameState != LevelControl.GameState.TUTORIAL)
        {
            Destroy(tutorialPanel);
        }
    }
}
