/*
 * Runs one battle on the card grid and routes player input into game logic held by sibling
 * components on the same GameObject. StartOrRestart builds fresh LogicData for the chosen level
 * and character, picks a collision component for the character and a new-card component by row
 * width, and creates the card objects. Arrow keys, taps and long presses start a clash at once
 * while gameState is WAITING; otherwise they store the card in a static queue, which Update
 * retries each frame. After a move settles, post-move changes and powers are applied, game over is
 * checked, and the state returns to WAITING after the longest animation wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelControl : MonoBehaviour
{

    public GameAndCharacterData gameAndCharacterData;
    public CARDS cards;
    public LevelsData levelsData;
    public Graphics1 graphics;
    public LogicData logicData;
    public LogicCollision logicCollision;
    public LogicHelperMethods logicHelperMethods;
    public LogicNewCard logicNewCard;
    public LogicPowers logicPowers;
    public LogicCardChangesAfterMovement logicCardChangesAfterMovement;
    LogicCheckForThreeCoinsInARow logicCheckForThreeCoinsInARow;
    public MenuManager menuManager;
    Sound sound;
    /// <summary>
    /// Gold earned on the current level; each StartOrRestart resets it to 0, and it is passed to
    /// unlock checks and to the game-over card removal.
    /// </summary>
    public int goldRecievedOnThisLevel;
    /// <summary>
    /// Seconds counted only while the battle screen is active; reset on each start and compared
    /// with 5 by CheckForCardsConsistency.
    /// </summary>
    float timeSinceBattleStarted;
    Tutorial tutorial;
    public int currentLevel;
    public Achievements achievements;
    CheckForUnlocks checkForUnlocks;
    /// <summary>
    /// A tap, key press or queued card can start a clash only in WAITING. In every other state a
    /// tapped card is queued instead.
    /// </summary>
    public enum GameState
    {
        MENU, TUTORIAL, INITIALISING, WAITING, MOVING, GAMEOVER
    }
    public GameState gameState;

    /// <summary>
    /// Decides what a long press does to the pressed card; FillDataConnections and GameOver reset
    /// it to NULL.
    /// </summary>
    public enum PowerState
    {
        NULL, WAITING_FOR_PLAYER_TO_POINT_ON_POTION_TO_EXPLODE, WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP
    }
    public PowerState powerState;

    public enum Direction
    {
        NULL, UP, DOWN, LEFT, RIGHT
    }

    /// <summary>
    /// Static, so every LevelControl instance shares it, and it keeps its value until
    /// StartOrRestart sets it to null. Only one card is queued at a time, and a newer tap replaces
    /// the older one.
    /// </summary>
    public static CardData cardDataInQueToInteract;

    /// <summary>
    /// Caches the sibling components this class calls, so each of them must sit on the same
    /// GameObject, or its field stays null. The achievements field is overwritten here even if it
    /// was assigned in the Inspector. gameAndCharacterData, logicData, logicCollision and
    /// logicNewCard are set on each StartOrRestart, not here.
    /// </summary>
    private void Awake()
    {
        checkForUnlocks = GetComponent<CheckForUnlocks>();
        achievements = GetComponent<Achievements>();
        tutorial = GetComponent<Tutorial>();
        sound = GetComponent<Sound>();
        menuManager = GetComponent<MenuManager>();
        cards = GetComponent<CARDS>();
        logicPowers = GetComponent<LogicPowers>();
        logicHelperMethods = GetComponent<LogicHelperMethods>();
        logicCardChangesAfterMovement = GetComponent<LogicCardChangesAfterMovement>();
        logicCheckForThreeCoinsInARow = GetComponent<LogicCheckForThreeCoinsInARow>();
        levelsData = GetComponent<LevelsData>();
        graphics = GetComponent<Graphics1>();
    }

    /// <summary>
    /// Order matters: gameAndCharacterData must come from the menu before the character subtype and
    /// collision component are picked. rowWidth is read only after the level data and card array
    /// are set up. A width of 4 selects the 4x4 new-card logic; any other width uses the 3x3 one.
    /// </summary>
    private void AssignDataBasedOnCharacterAndLevel(int level)
    {
        gameAndCharacterData = menuManager.gameAndCharacterData;
        CARDS.CardSubType characterSubType = cards.GetCharacterSubTypeBasedOnID(gameAndCharacterData.characterSelected);
        AssignCollisionForChosenCharacter();
        logicData = new LogicData();
        logicData.SetDataForThisLevel(levelsData, level, characterSubType, logicPowers);
        logicData.CreateCardDataArray();
        if (logicData.rowWidth == 4)
        {
            logicNewCard = GetComponent<LogicNewCard_4_4>();
        }
        else
        {
            logicNewCard = GetComponent<LogicNewCard_3_3>();
        }
        goldRecievedOnThisLevel = 0;
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// Fetches the collision component that matches the selected character and calls Initiate on
    /// it. The switch has no default, so a character subtype not listed here leaves logicCollision
    /// as it was.
    /// </summary>
    private void AssignCollisionForChosenCharacter()
    {
        switch (cards.GetCharacterSubTypeBasedOnID(gameAndCharacterData.characterSelected))
        {
            case CARDS.CardSubType.CHARACTER_KNIGHT:
                logicCollision = GetComponent<KnightLogicCollision>();
                logicCollision.Initiate();
                break;
            case CARDS.CardSubType.CHARACTER_MAGE:
                logicCollision = GetComponent<MageLogicCollision>();
                logicCollision.Initiate();
                break;
            case CARDS.CardSubType.CHARACTER_VIKING:
                logicCollision = GetComponent<VikingLogicCollision>();
                logicCollision.Initiate();
                break;
            case CARDS.CardSubType.CHARACTER_ROGUE:
                logicCollision = GetComponent<AssassinsLogicCollision>();
                logicCollision.Initiate();
                break;
            case CARDS.CardSubType.CHARACTER_VAMPIRE:
                logicCollision = GetComponent<VampireLogicCollision>();
                logicCollision.Initiate();
                break;
            case CARDS.CardSubType.CHARACTER_CACTUS:
                logicCollision = GetComponent<CactusLogicCollision>();
                logicCollision.Initiate();
                break;
            case CARDS.CardSubType.CHARACTER_THIEF:
                logicCollision = GetComponent<ThiefLogicCollision>();
                logicCollision.Initiate();
                break;
            case CARDS.CardSubType.CHARACTER_BLACKSMITH:
                logicCollision = GetComponent<BlacksmithLogicCollision>();
                logicCollision.Initiate();
                break;
            case CARDS.CardSubType.CHARACTER_ALCHEMIST:
                logicCollision = GetComponent<AlchemistLogicCollision>();
                logicCollision.Initiate();
                break;
        }
    }

    /// <summary>
    /// Besides filling card connections, it puts both state fields back to their start values:
    /// gameState MENU and powerState NULL.
    /// </summary>
    private void FillDataConnections(int level)
    {
        cards.FillConnections(level);
        gameState = GameState.MENU;
        powerState = PowerState.NULL;
    }

    /// <summary>
    /// Order: level data and collision component first, then the card data array, removal of old
    /// card objects, creation of new ones, and only then WAITING. The tutorial shows only when its
    /// flag is set and the level is below 5. It clears the flag so the tutorial appears once and
    /// leaves gameState at TUTORIAL, where taps are queued instead of clashing.
    /// </summary>
    public void StartOrRestart(int level)
    {
        currentLevel = level;
        AssignDataBasedOnCharacterAndLevel(level);
        FillDataConnections(level);
        cardDataInQueToInteract = null;
        timeSinceBattleStarted = 0;
        logicNewCard.PopulateCardsDataArray();
        graphics.KillAllCardObjectsQuicklyAndRmoveFromList();
        goldRecievedOnThisLevel = 0;
        // Adding 0 keeps the total just reset and still goes through the same gold update call as
        // real income.
        logicData.IncreaseGoldAndCallGoldAnimation(0, graphics, this);
        gameState = GameState.INITIALISING;
        graphics.CreateCardsGameObjectsAtStart();
        gameState = GameState.WAITING;
        logicPowers.StartGameFieldData();
        TurnBattleSoundOnOrOfBasedOnPreferences();
        if (gameAndCharacterData.showTutorial && currentLevel<5)
        {
            tutorial.ShowTutorial();
            gameAndCharacterData.showTutorial = false;
            gameState = GameState.TUTORIAL;
        }
        achievements.NullifyTemporaryCountersInTheBeginningOfTheGame();
        logicCollision.NullifyWeaponArray();
        // The returned wait time is thrown away because no delayed switch back runs at start; the
        // call is made for its card changes only.
        float dummy = 0;
        logicCardChangesAfterMovement.ChangeAllCardsDataAfterMovementIsFinished(ref dummy);
        logicCheckForThreeCoinsInARow.CheckForThreeCoinsInARow();
        // The weapon cell appears only when the character holds a weapon with positive attack. Its
        // sprite is loaded from Resources by the subtype's enum name, e.g.
        // Textures/Cards/SWORD_HEALING.
        if (logicData.characterCardData.mainWeaponAttackValue > 0 && logicData.characterCardData.weaponSubTypeInPosession != CARDS.CardSubType.NULL)
        {
            menuManager.weaponCellGroup.SetActive(true);
            menuManager.weaponCellSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/Cards/" + logicData.characterCardData.weaponSubTypeInPosession);
        }
        else
        {
            menuManager.weaponCellGroup.SetActive(false);
        }
    }

    /// <summary>
    /// The != NULL test is already implied by the SWORD_HEALING test, so the heal needs only a
    /// positive attack and a healing sword. It heals 5, capped at max health: health 8 of max 10
    /// becomes 13 and is cut to 10. The weapon is then sold whatever its kind.
    /// </summary>
    public void WeaponSellWeaponClicked()
    {
        if (logicData.characterCardData.mainWeaponAttackValue > 0 && logicData.characterCardData.weaponSubTypeInPosession != CARDS.CardSubType.NULL
            && logicData.characterCardData.weaponSubTypeInPosession == CARDS.CardSubType.SWORD_HEALING)
        {
            logicData.characterCardData.health += 5;
            if (logicData.characterCardData.health > logicData.characterCardData.maxHealth)
            {
                logicData.characterCardData.health = logicData.characterCardData.maxHealth;
            }
            graphics.ExecuteCardAnimationForThisCardData(logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALING_EFFECT));
            graphics.ExecuteCardAnimationForThisCardData(logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE));
        }
        SellCharacterWeaponWithoutSpecialWEaponEffects();
    }

    /// <summary>
    /// Pays gold equal to the current attack value, so attack 4 gives 4 gold; this must happen
    /// before the attack is zeroed on the next line. Then the weapon is cleared and the break and
    /// attack-drop animations play.
    /// </summary>
    public void SellCharacterWeaponWithoutSpecialWEaponEffects()
    {
        logicData.IncreaseGoldAndCallGoldAnimation(logicData.characterCardData.mainWeaponAttackValue, graphics, this);
        logicData.characterCardData.mainWeaponAttackValue = 0;
        logicData.characterCardData.weaponSubTypeInPosession = CARDS.CardSubType.NULL;
        graphics.ExecuteCardAnimationForThisCardData(logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_USED_WEAPON_AND_IT_BROKE));
        graphics.ExecuteCardAnimationForThisCardData(logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_DECREASE));
        sound.PlayCoinSound();
    }

    /// <summary>
    /// Pays weaponStrength in gold and leaves the character's own weapon data untouched.
    /// </summary>
    public void SellNonCharacterWeapon(int weaponStrength)
    {
        logicData.IncreaseGoldAndCallGoldAnimation(weaponStrength, graphics, this);
        sound.PlayCoinSound();
    }

    /// <summary>
    /// Sets the global AudioListener volume, so it affects every sound, not just battle sounds: 0.7
    /// when sound is on, silent otherwise.
    /// </summary>
    private void TurnBattleSoundOnOrOfBasedOnPreferences()
    {
        if (gameAndCharacterData.sounIsOn == true)
        {
            AudioListener.volume = 0.7f;
        }
        else
        {
            AudioListener.volume = 0f;
        }
    }

    /// <summary>
    /// Only the state and camera change; cards and logic data remain until the next StartOrRestart.
    /// </summary>
    public void GiveUpAndMoveToMenu()
    {
        gameState = GameState.MENU;
        graphics.MoveCameraFromBattleSceneToMenu();
    }

    /// <summary>
    /// Both calls report their animation time through the ref arguments, and the switch back waits
    /// for the longer one. For example, movement 0.4 s and powers 0.7 s give a 0.7 s wait. Game
    /// over is checked before the coroutine starts, after powers have already changed health.
    /// </summary>
    public void DoAfterCollisionLogicDoesItsThingAndAllMovementStops()
    {
        float waitTimeUntilMovementIsFinished = 0;
        float waitTimeUntilPowerAnimationIsFinished = 0;
        logicCardChangesAfterMovement.ChangeAllCardsDataAfterMovementIsFinished(ref waitTimeUntilMovementIsFinished);
        logicPowers.ActivatePowersIfTimersAreZero(ref waitTimeUntilPowerAnimationIsFinished);
        CheckForCardsConsistency();
        CheckIfGameIsOver();
        StartCoroutine(SwitchToWaitingAfterDelay(Mathf.Max(waitTimeUntilPowerAnimationIsFinished ,waitTimeUntilMovementIsFinished)));
    }

    /// <summary>
    /// Does nothing unless still MOVING after the delay, so a game over or a quit during this step
    /// stops the save and the switch back to WAITING.
    /// </summary>
    private IEnumerator SwitchToWaitingAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (gameState == GameState.MOVING)
        {
            logicCheckForThreeCoinsInARow.CheckForThreeCoinsInARow();
            checkForUnlocks.CheckForUnlocksAndShowPanels(currentLevel, goldRecievedOnThisLevel, gameAndCharacterData.characterSelected);
            // The whole seconds of elapsed play time are moved into the saved total and taken
            // off, so each is counted only once and the fraction waits for the next move.
            gameAndCharacterData.totalDaysPlayed += (int)menuManager.incrementInTotalPlayedTime;
            menuManager.incrementInTotalPlayedTime -= (int)menuManager.incrementInTotalPlayedTime;
            gameAndCharacterData.SaveData();
            gameState = GameState.WAITING;
        }
    }

    /// <summary>
    /// A health of 0 or below ends the game.
    /// </summary>
    private void CheckIfGameIsOver()
    {
        if (logicData.characterCardData.health < 1)
        {
            print("Game over!");
            GameOver();
        }
    }

    /// <summary>
    /// Unlock checks and the save run before the switch to GAMEOVER. The cards are then removed
    /// after 0.1 s, and any pending power choice is cleared.
    /// </summary>
    public void GameOver()
    {
        checkForUnlocks.CheckForUnlocksAndShowPanels(currentLevel, goldRecievedOnThisLevel, gameAndCharacterData.characterSelected);
        gameAndCharacterData.SaveSecondData();
        gameState = GameState.GAMEOVER;
        graphics.DestroyAllCardsOnGameOverAfterThisDelay(.1f, currentLevel, goldRecievedOnThisLevel);
        powerState = PowerState.NULL;
        menuManager.ShowPowersMessageOrGoldAndPowers();
}

    /// <summary>
    /// Input and the queue are handled only while the battle screen is the active screen, and the
    /// battle timer also counts only then.
    /// </summary>
    private void Update()
    {
        if (menuManager.activeScreen == menuManager.battleScreen)
        {
            timeSinceBattleStarted += Time.deltaTime;
            ProcessKeyboardInput();
            TryToInteractWithQuedCard();
        }
    }

    /// <summary>
    /// The first finished move after more than 5 s of battle time compares card objects with the
    /// data array. It then sets graphics.cardsConsistencyIsChecked, so later moves skip the check
    /// while that flag stays set.
    /// </summary>
    private void CheckForCardsConsistency()
    {
        if (timeSinceBattleStarted > 5 && !graphics.cardsConsistencyIsChecked)
        {
            graphics.CheckIfCardGameObjectsMatchCardDataArray();
            graphics.cardsConsistencyIsChecked = true;
        }
    }

    int frameCounter;
    float elapsedTime;
    void FPSCounter()
    {
        frameCounter++;
        elapsedTime += Time.deltaTime;
        if (elapsedTime >= 1)
        {
            graphics.UpdateFPSCounter(frameCounter / elapsedTime);
            frameCounter = 0;
            elapsedTime = 0;
        }
    }

    /// <summary>
    /// Each arrow key is tested on its own, so two keys pressed in the same frame send two moves,
    /// and each goes through the same clash-or-queue choice.
    /// </summary>
    private void ProcessKeyboardInput()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            ProcessKeyboardInput(Direction.UP);
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            ProcessKeyboardInput(Direction.DOWN);
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            ProcessKeyboardInput(Direction.LEFT);
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            ProcessKeyboardInput(Direction.RIGHT);
        }
    }
    /// <summary>
    /// Finds the card next to the character in that direction and treats it exactly like a tap on
    /// that card.
    /// </summary>
    public void ProcessKeyboardInput(Direction direction)
    {
        CardData cardData = logicHelperMethods.GetCardInThisDirectionFromThisCard(logicData.characterCardData, direction);
        ClashWithThisCardOrQueIt(cardData);
    }

    public void ProcessClickedCard(CardData cardData)
    {
        ClashWithThisCardOrQueIt(cardData);
    }

    /// <summary>
    /// With a potion explosion pending, only poison bottles, the evil potions and any HEALTH-type
    /// card react, and only in WAITING. With a swap pending, the pressed card is passed to the
    /// teleport. Both power branches then check for three coins in a row and for game over. With no
    /// power pending, the press shows card info in WAITING.
    /// </summary>
    public void ProcessLongPress(CardData cardData)
    {
        menuManager.powerTextShouldBeShown = false;
        menuManager.ShowPowersMessageOrGoldAndPowers();
        if (powerState == PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_POTION_TO_EXPLODE)
        {
            if (gameState == GameState.WAITING)
            {
                if (cardData.cardSubType == CARDS.CardSubType.POISON_BOTTLE_BIG || cardData.cardSubType == CARDS.CardSubType.POISON_BOTTLE_SMALL || cardData.cardSubType == CARDS.CardSubType.EVIL_POTION_TO_1_HP
                    || cardData.cardSubType == CARDS.CardSubType.EVIL_POTION_MINUS_MAX || cardData.cardType == CARDS.CardType.HEALTH || cardData.cardSubType == CARDS.CardSubType.EVIL_POTION_TO_HALF_HP)
                {
                    logicPowers.PotionCardClickedToExplode(cardData);
                    logicCheckForThreeCoinsInARow.CheckForThreeCoinsInARow();
                    CheckIfGameIsOver();
                }
            }
        }
        else if (powerState == PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP)
        {
            print("swapping cards after long press");
            logicPowers.CardClickedToTeleport(cardData);
            logicCheckForThreeCoinsInARow.CheckForThreeCoinsInARow();
            CheckIfGameIsOver();
        }
        else if (gameState == GameState.WAITING)
        {
            menuManager.ShowCardInfo(cardData.cardSubType);
        }
    }

    /// <summary>
    /// In WAITING, the card clashes at once if the collision rules allow it; otherwise a wrong-move
    /// sound plays and arrows point to the neighbouring cards. In any other state the card is
    /// queued for TryToInteractWithQuedCard.
    /// </summary>
    private void ClashWithThisCardOrQueIt(CardData cardData)
    {
        menuManager.powerTextShouldBeShown = false;
        menuManager.ShowPowersMessageOrGoldAndPowers();
        if (gameState == GameState.WAITING)
        {
            if (logicCollision.CanClashWithThisCard(logicData.characterCardData, cardData))
            {
                ClashCardsDataAndStartCardsAnimations(logicData.characterCardData, cardData);
            }
            else
            {
                sound.PlayWrongMoveSound();
                ShowTutorialArrows();
            }
        }
        else
        {
            ChangeQuedCardToThisCard(cardData);
        }
    }

    /// <summary>
    /// Plays one arrow on the character card for each direction that has a neighbouring card, in
    /// the order up, right, down, left.
    /// </summary>
    public void ShowTutorialArrows()
    {
        if (logicHelperMethods.GetCardInThisDirectionFromThisCard(logicData.characterCardData, Direction.UP) != null)
        {
            graphics.ExecuteCardAnimationForThisCardData(logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.SHOW_TUTORIAL_ARROW_UP));
        }
        if (logicHelperMethods.GetCardInThisDirectionFromThisCard(logicData.characterCardData, Direction.RIGHT) != null)
        {
            graphics.ExecuteCardAnimationForThisCardData(logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.SHOW_TUTORIAL_ARROW_RIGHT));
        }
        if (logicHelperMethods.GetCardInThisDirectionFromThisCard(logicData.characterCardData, Direction.DOWN) != null)
        {
            graphics.ExecuteCardAnimationForThisCardData(logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.SHOW_TUTORIAL_ARROW_DOWN));
        }
        if (logicHelperMethods.GetCardInThisDirectionFromThisCard(logicData.characterCardData, Direction.LEFT) != null)
        {
            graphics.ExecuteCardAnimationForThisCardData(logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.SHOW_TUTORIAL_ARROW_LEFT));
        }
    }

    /// <summary>
    /// Replaces any earlier queued card and redraws all card frames.
    /// </summary>
    private void ChangeQuedCardToThisCard(CardData cardData)
    {
        cardDataInQueToInteract = cardData;
        graphics.RefreshAllCardsFrames();
    }

    /// <summary>
    /// Runs every frame but acts only in WAITING with a queued card. A queued card that cannot be
    /// clashed with, or that fails a health test, is dropped. Example: a character with health 5
    /// and no weapon attack cancels against a queued enemy with health 5, but clashes with one at
    /// health 4.
    /// </summary>
    private void TryToInteractWithQuedCard()
    {
        if (gameState == GameState.WAITING && cardDataInQueToInteract != null)
        {
            if (logicCollision.CanClashWithThisCard(logicData.characterCardData, cardDataInQueToInteract))
            {
                if (logicData.characterCardData.mainWeaponAttackValue <= 0
                    && cardDataInQueToInteract.cardType == CARDS.CardType.ENEMY && cardDataInQueToInteract.health >= logicData.characterCardData.health)
                {
                    // Character should not attack enemy when it has no weapon and queued enemy has equal or more health than the character. Because he will fight with his fists and
                    // he will die or he will deal 1 damage if the oponent has only 1 health.
                    CancelClshWithQuedCard();
                    return;
                }
                // For rotating traps the same health test applies even when the character holds a
                // weapon.
                if (cards.listOfAllRotatingTraps.Contains(cardDataInQueToInteract.cardSubType) && cardDataInQueToInteract.health >= logicData.characterCardData.health)
                {
                    CancelClshWithQuedCard();
                    return;

                }
                ClashCardsDataAndStartCardsAnimations(logicData.characterCardData, cardDataInQueToInteract);
            }
            else
            {
                CancelClshWithQuedCard();
            }
        }
    }
        /// <summary>
        /// Drops the queued card and redraws all card frames.
        /// </summary>
        private void CancelClshWithQuedCard()
        {
            cardDataInQueToInteract = null;
            graphics.RefreshAllCardsFrames();
        }


    /// <summary>
    /// The clash itself is handed to the collision component chosen for the character at start.
    /// </summary>
    private void ClashCardsDataAndStartCardsAnimations(CardData activeCharacterCardData, CardData cardData)
    {
        logicCollision.ClashCardsData(activeCharacterCardData, cardData);
    }

    public void FinishClashing()
    {
        graphics.CreateNewCardObjectFromLastCreatedCardData();
    }

    /// <summary>
    /// Restarts the same level from fresh data.
    /// </summary>
    public void StartOver()
    {
        StartOrRestart(currentLevel);
    }

    #region Rune Clicked in Battle
    public void SwitchStateToWaiting()
    {
        gameState = GameState.WAITING;
    }

    /// <summary>
    /// Buttons 1 to 4 pass indices 0 to 3 into the chosen runes array.
    /// </summary>
    public void ClickOnRuneInBattle1()
    {
        ClickOnRuneInBattle(0);
    }
    public void ClickOnRuneInBattle2()
    {
        ClickOnRuneInBattle(1);
    }

    public void ClickOnRuneInBattle3()
    {
        ClickOnRuneInBattle(2);
    }

    public void ClickOnRuneInBattle4()
    {
        ClickOnRuneInBattle(3);
    }

    private void ClickOnRuneInBattle(int RuneNumberInChosenRunesArray)
    {
        if (gameState == GameState.WAITING)
        {
        }
    }
    #endregion
}
