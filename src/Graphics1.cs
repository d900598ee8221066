/*
 * Keeps the on-screen card objects of the battle grid in step with the grid of card data held by
 * the level logic, and also drives the menu, camera and gold animations. Card objects are spawned
 * by coroutines that place each one by row and column, add it to a shared static list and clear
 * the consistency flag. Other methods find a card's object by comparing card data with ==. The
 * consistency check creates objects for uncovered grid slots and destroys at most one stray object
 * per call. On game over, cards die in a timed cascade and, after the character card, played time
 * is saved and the game-over panel is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Graphics1 : MonoBehaviour {

	private LevelControl levelControl;
	public GameObject goldTextObject;
	private MenuManager menuManager;
	public GameObject fpsTextObject;
	/// <summary>
	/// Set false in Start and after every card object is created; nothing here sets it true.
	/// </summary>
	public bool cardsConsistencyIsChecked;
	private CloudSaveLoad cloudSaveLoad;

	private static GameObject activeCharacterCard;
	private static GameObject newCard;
	private LogicHelperMethods logicHelperMethods;

	public CardDimentions cardDimentions;

    /// <summary>
    /// Static, so it is shared by every instance and outlives any one of them. Each entry's
    /// CardGraphics.thisCardData ties it to a grid slot.
    /// </summary>
    public static List<GameObject> cardsGameObjectList = new List<GameObject>();

    // Awake now used to awake actions from this script only after all scripts start()
    // that where neaded. This way there will be no order issue
    void Awake() {
		// Every component is taken from this same GameObject, so each must be attached next to
		// this one.
		menuManager = this.GetComponent<MenuManager>();
		cardDimentions = this.GetComponent<CardDimentions>();
		levelControl = this.GetComponent<LevelControl>();
		cloudSaveLoad = this.GetComponent<CloudSaveLoad>();
		logicHelperMethods = this.GetComponent<LogicHelperMethods>();
	}

	// Use this for initialization
	void Start () {
		cardsConsistencyIsChecked = false;
	}

    public void CreateCardsGameObjectsAtStart()
    {
        // Clearing first keeps a repeated start from stacking a second set of objects on the grid.
        if (cardsGameObjectList.Count > 0)
        {
            KillAllCardObjectsQuicklyAndRmoveFromList();
        }
        for (int row = 0; row < levelControl.logicData.rowWidth; row++)
        {
            for (int column = 0; column < levelControl.logicData.columnWidth; column++)
            {
                // Even with zero delay, creation goes through a coroutine that yields before
                // adding to the list, so the list is not filled within this loop.
                CreateCardGameObjectAndAssignItToList(0f, levelControl.logicData.cardsDataArray[row, column], true);
            }
        }
        // The short wait lets the creation coroutines resume and fill the list before it is walked
        // to turn the cards.
        StartCoroutine(TurnAllCardsAfterDelay(0.01f));
    }

    IEnumerator TurnAllCardsAfterDelay(float startDelay)
    {
        yield return new WaitForSeconds(startDelay);
        foreach (GameObject card in cardsGameObjectList)
        {
            CardGraphics cardGraphics = card.GetComponent<CardGraphics>();
            // Rows stagger more than columns: row 2, column 6 gives 2/5 + 6/12 = 0.4 + 0.5 = 0.9
            // seconds.
            float delay = cardGraphics.thisCardData.row / 5f + cardGraphics.thisCardData.column / 12f;
            cardGraphics.ShowTurnAnimationWithDelay(delay);
        }
    }

    private void CreateCardGameObjectAndAssignItToList(float delay, CardData cardData, bool isItGameStart)
    {
        StartCoroutine(CreateCardAfterDelay(delay, cardData, isItGameStart));
    }

    IEnumerator CreateCardAfterDelay(float delay, CardData cardData, bool isItGameStart)
    {
        yield return new WaitForSeconds(delay);
        int row = cardData.row;
        int column = cardData.column;
        GameObject cardPrefab = (GameObject)Resources.Load("Prefabs/CardPrefab");
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column);
        GameObject newCard = Instantiate(cardPrefab, position, Quaternion.identity);
        // On a four-row grid the card is shrunk to 75% in x and y; z is left at 1.
        if (levelControl.logicData.rowWidth == 4)
        {
            newCard.GetComponent<Transform>().localScale = new Vector3(0.75f, 0.75f, 1);
        }
        CardGraphics thisCardGraphics = newCard.GetComponent<CardGraphics>();
        thisCardGraphics.InitialiseAndCreateVisuals(cardData);
        if (isItGameStart)
        {
            thisCardGraphics.ShowAppearAnimationAtStart();
        }
        else
        {
            thisCardGraphics.ShowAppearAnimation();
        }
        // The object joins the list only after its visuals are initialised, so list lookups never
        // see a half-built card.
        cardsGameObjectList.Add(newCard);
        cardsConsistencyIsChecked = false;
    }

    public void ExecuteCardAnimationForThisCardData(CardData cardData, CardAnimationInstruction animationInstruction)
    {
        // Walks a copy from ToArray so entries can be removed inside the loop. Unity's destroyed
        // objects compare equal to null, so destroyed cards left in the list are removed here.
        foreach (GameObject card in cardsGameObjectList.ToArray())
        {
            if (card != null)
            {
                CardGraphics cardGraphics = card.GetComponent<CardGraphics>();
                // Every object holding this data gets the instruction, so duplicates would all
                // animate.
                if (cardGraphics.thisCardData == cardData)
                {
                    cardGraphics.ExecuteAnimationInstruction(animationInstruction);
                }
            }
            else
            {
                print("ERROR: cardsGameObjectList contains null gameObject");
                cardsGameObjectList.Remove(card);
            }
        }
    }

    public void CreateNewCardObjectFromLastCreatedCardData()
    {
        // The guard only sees objects already in the list, and the new object is added once its
        // 0.8 second wait ends.
        if (!IfCardThatWasCeratedLastHasCardGameObject())
        {
            CreateCardGameObjectAndAssignItToList(0.8f, levelControl.logicData.lastCreatedCardData, false);
        }
    }

    bool IfCardThatWasCeratedLastHasCardGameObject()
    {
        foreach (GameObject card in cardsGameObjectList)
        {
            if (card.GetComponent<CardGraphics>().thisCardData == levelControl.logicData.lastCreatedCardData)
            {
                return true;
            }
        }
        return false;
    }

	/// <summary>
	/// Assumes every list entry is live, since GetComponent is called without a null check.
	/// </summary>
	public void RefreshAllCardsFrames()
	{
		foreach (GameObject card in cardsGameObjectList) {
			card.GetComponent<CardGraphics> ().RefreshFrameColor();
		}
	}

    public void DestroyAllCardsOnGameOverAfterThisDelay(float delay, int level, int score)
    {
        StartCoroutine(DestroyAllCardsOnGameOver(delay, level, score));
    }

    IEnumerator DestroyAllCardsOnGameOver (float delay, int level, int score)
    {
        yield return new WaitForSeconds(delay);
        // The first card dies at 0.1 s. On a three-row grid each later non-character card follows
        // 0.14 s after the one before (0.1, 0.24, 0.38…); on other grids the step is 0.07 s.
        float dyingDelay = 0.1f;
        foreach (GameObject card in cardsGameObjectList)
        {
            CardGraphics cardGraphics = card.GetComponent<CardGraphics>();
            // Pending coroutines on the card are stopped first so earlier animations do not run
            // over the dying one.
            cardGraphics.StopAllCoroutinesOfThisCard();
            if (cardGraphics.thisCardData.cardType != CARDS.CardType.CHARACTER)
            {
                cardGraphics.AnimateCardDying(dyingDelay);
                if (levelControl.logicData.rowWidth == 3)
                {
                    dyingDelay += 0.14f;
                }
                else
                {
                    dyingDelay += 0.07f;
                }
            }
            else
            {
                // The character card dies at a fixed 1.4 s, and game over is called 1.6 s after
                // this point, whatever the cascade offset.
                cardGraphics.AnimateCardDying(1.4f);
                StartCoroutine(CallGameOverMethodAfterDelay(1.6f, level, score));
            }
        }
    }

    IEnumerator CallGameOverMethodAfterDelay(float delay, int level, int score)
    {
        yield return new WaitForSeconds(delay);
		// The whole seconds of played time are moved into the saved total and taken off, so calling
		// this a second time adds no time twice and the fraction is kept.
		menuManager.gameAndCharacterData.totalDaysPlayed += (int)menuManager.incrementInTotalPlayedTime;
		menuManager.incrementInTotalPlayedTime -= (int)menuManager.incrementInTotalPlayedTime;
		menuManager.gameAndCharacterData.SaveData ();
        menuManager.GameOverShowGameOverPanel();
        // A cloud autosave is made only once total gold earned passes 10000.
        if (menuManager.gameAndCharacterData.totalGoldEarned > 10000)
        {
            cloudSaveLoad.SaveToCloud("AutoSave");
        }
    }

    public void CheckIfCardGameObjectsMatchCardDataArray()
    {
        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;
        // Holds only the last bad object found; earlier ones stay until later calls.
        GameObject badCard = null;

        // card data array was compared to card graphics elements
        foreach (CardData cardData in levelControl.logicData.cardsDataArray)
        {
            bool thereIsMatchingCardObject = false;
            foreach (GameObject cardObject in cardsGameObjectList)
            {
                if (cardObject.GetComponent<CardGraphics>().thisCardData == cardData)
                {
                    thereIsMatchingCardObject = true;
                }
            }
            if (!thereIsMatchingCardObject)
            {
                print("ERROR: there sould be card object here!");
                // Created with zero delay, but the object is added a frame later, so the passes
                // below in this call do not see it.
                CreateCardGameObjectAndAssignItToList(0.0f, cardData, false);
            }
        }

        // card gameobjects in array to the actual cardData was compared
        foreach (GameObject cardObject in cardsGameObjectList)
        {
            CardData cardData = cardObject.GetComponent<CardGraphics>().thisCardData;
            bool cardDataisInCardDataArray = false;
            foreach (CardData cardDataInArray in levelControl.logicData.cardsDataArray)
            {
                if (cardData == cardDataInArray)
                {
                    cardDataisInCardDataArray = true;
                    break;
                }
            }
            if (!cardDataisInCardDataArray)
            {
                print("ERROR: there is a card with cardData that is not in cardData array");
                badCard = cardObject;
            }
        }

        // if there are two cards with the same card data
        foreach (GameObject cardObject in cardsGameObjectList)
        {
            CardData cardData = cardObject.GetComponent<CardGraphics>().thisCardData;
            foreach (GameObject objectToCompare in cardsGameObjectList)
            {
                // Both members of a duplicate pair are flagged in turn; the later one in the list
                // is the one kept in badCard.
                if (objectToCompare.GetComponent<CardGraphics>().thisCardData == cardData && objectToCompare != cardObject)
                {
                    print("ERROR: two cards with the same CardData!");
                    badCard = objectToCompare;
                }
            }

        }

        // compare card gameobjects to the card gameobjects in the scene
        GameObject[] gameObjectsInTheScene = GameObject.FindGameObjectsWithTag("CardObject");
        foreach (GameObject gameObjectInTheScene in gameObjectsInTheScene)
        {
            if (!cardsGameObjectList.Contains(gameObjectInTheScene))
            {
                print("ERROR: card on the scene but not in the card gameobject list!");
                badCard = gameObjectInTheScene;
            }
        }

        foreach (GameObject card in cardsGameObjectList)
        {
            CardGraphics cardGraphics = card.GetComponent<CardGraphics>();
            CardData cardData = cardGraphics.thisCardData;
            // Character cards have their sprite shown again on every check.
            if (cardData.cardType == CARDS.CardType.CHARACTER)
            {
                cardGraphics.ShowProperSprite();
            }
        }

        // Only reports the excess count; nothing is removed by this test.
        if (gameObjectsInTheScene.Length > rowWidth * columnWidth)
        {
            print("ERROR: too many cards on the screen");
            print("amount of cards in the card object list = " + cardsGameObjectList.Count);
            print("amount of cards in the card data array = " + levelControl.logicData.cardsDataArray.Length);
        }
        if (badCard != null)
        {
            print("destroying bad gameobject");
            // Removed from the list before Destroy, so lookups stop seeing it at once.
            cardsGameObjectList.Remove(badCard);
            Destroy(badCard);
            return;
        }
    }



    public void ShowStartNewGameTableWhenCharacterFinishesDying()
    {
        print("main card died!");
    }

    public void GoldAnimation(int multiplier)
    {
        // The multiplier is shown with an "x" prefix, so 3 becomes "x3".
        menuManager.battleMultiplierText.GetComponent<TextMesh>().text = "x" + multiplier.ToString();
        // Shows the round's gold from the level logic and fires the "NewValue" trigger.
        goldTextObject.GetComponent<TextMesh>().text = levelControl.logicData.goldEarnedOnThisRound.ToString();
        goldTextObject.GetComponent<Animator>().SetTrigger("NewValue");
    }

    public void KillAllCardObjectsQuicklyAndRmoveFromList()
    {
        foreach (GameObject card in cardsGameObjectList)
        {
            // Unity defers Destroy to the end of the frame, but the list is cleared at once, so
            // the objects can still be in the scene while the list is empty.
            Destroy(card);
        }
        cardsGameObjectList.Clear();
    }

    public void UpdateFPSCounter(float value)
    {
        fpsTextObject.GetComponent<TextMesh>().text = value.ToString();
    }

    public void MoveCameraFromMenuToBattleScene()
    {
        // With zero delay the trigger still fires from a coroutine, one yield later rather than
        // within this call.
        StartCoroutine(WaitAndExecuteVoidMethod(0f, RunMoveCameraFromMenuToBattleSceneAnimation));
    }

    public void MoveCameraFromBattleSceneToMenu()
    {
        StartCoroutine(WaitAndExecuteVoidMethod(0f, RunMoveCameraFromBattleSceneToMenuAnimation));
    }

    /// <summary>
    /// Lets WaitAndExecuteVoidMethod run any parameterless method after a wait.
    /// </summary>
    delegate void VoidDelegate();

    void RunMoveCameraFromMenuToBattleSceneAnimation()
    {
        Camera.main.GetComponent<Animator>().SetTrigger("SlideRight");
    }

    void RunMoveCameraFromBattleSceneToMenuAnimation()
    {
        Camera.main.GetComponent<Animator>().SetTrigger("SlideLeft");
    }

    IEnumerator WaitAndExecuteVoidMethod(float delay, VoidDelegate voidMethod)
    {
        yield return new WaitForSeconds(delay);
        voidMethod();
    }

    public void AnimateMainMenuItems()
    {
        // The items pop 0.2 s apart: shop first, then character, powers and trophies, with play
        // last at 1.0 s.
        StartCoroutine(WaitAndExecuteVoidMethod(0.2f, AnimateMainMenuShopSprite));
        StartCoroutine(WaitAndExecuteVoidMethod(0.4f, AnimateMainMenuCharacterSprite));
        StartCoroutine(WaitAndExecuteVoidMethod(0.6f, AnimateMainMenuPowersGroupe));
        StartCoroutine(WaitAndExecuteVoidMethod(0.8f, AnimateMainMenuTrophiesSprite));
        StartCoroutine(WaitAndExecuteVoidMethod(1.0f, AnimateMainMenuPlaySprite));
    }

    void AnimateMainMenuShopSprite()
    {
            // Only the shop checks that its container is active before triggering; the other items
            // trigger without a check.
            if (menuManager.mainMenuShopSpriteContainer.activeSelf)
			{
				menuManager.mainMenuShopSpriteContainer.GetComponent<Animator>().SetTrigger("Pop");
			}
    }

    void AnimateMainMenuCharacterSprite()
    {
        menuManager.mainMenuCharacterSpriteContainer.GetComponent<Animator>().SetTrigger ("Pop");
    }

    void AnimateMainMenuPowersGroupe()
    {
        menuManager.mainMenuPowersGroup.GetComponent<Animator>().SetTrigger("Pop");
    }

    void AnimateMainMenuTrophiesSprite()
    {
        menuManager.mainMenuTrophiesSpriteContainer.GetComponent<Animator>().SetTrigger ("Pop");
    }

    void AnimateMainMenuPlaySprite()
    {
        menuManager.mainMenuPlaySpriteContainer.GetComponent<Animator>().SetTrigger("Pop");
    }
}
