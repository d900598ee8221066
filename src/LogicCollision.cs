using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rules of a clash between the hero and a neighbouring card, shared by all heroes. Each hero's
/// class adds only what that hero does differently. The damage and loot rules here are also used
/// by the per-step changes and by the powers, so the hero's protections hold for every source.
/// The hero's blow lands 0.2 s after the clash starts, and the hit reactions wait for it.
/// </summary>
public class LogicCollision : MonoBehaviour
{
    /// <summary>What hurts: bombs, fire and poison are what the hero's protections cover.</summary>
    public enum DamageKind
    {
        PLAIN, BOMB, FIRE, POISON
    }

    protected LevelControl levelControl;
    protected CARDS cards;
    protected Graphics1 graphics;
    protected LogicHelperMethods logicHelperMethods;
    MovingOrder movingOrder;
    LogicNewRoom logicNewRoom;
    Achievements achievements;
    MenuManager menuManager;
    Sound sound;

    /// <summary>
    /// Runs when a level starts, before that level's LogicData exists, so only the components are
    /// taken here; the logic data and the new-card logic are read at clash time.
    /// </summary>
    public void Initiate()
    {
        levelControl = GetComponent<LevelControl>();
        cards = GetComponent<CARDS>();
        graphics = GetComponent<Graphics1>();
        logicHelperMethods = GetComponent<LogicHelperMethods>();
        movingOrder = GetComponent<MovingOrder>();
        logicNewRoom = GetComponent<LogicNewRoom>();
        achievements = GetComponent<Achievements>();
        menuManager = GetComponent<MenuManager>();
        sound = GetComponent<Sound>();
    }

    /// <summary>
    /// The hero carries one weapon, in its card and in the weapon cell, which LevelControl shows
    /// and sells; nothing there reads a stack of further weapons. So the weapon stack stays empty
    /// and hidden from the start of every battle.
    /// </summary>
    public void NullifyWeaponArray()
    {
        menuManager.weaponStackHolder.SetActive(false);
    }

    /// <summary>
    /// The hero moves only onto a card in the next cell along a row or a column. No card (an
    /// arrow key at the edge), the hero itself and a card already gone from the board (a queued
    /// card used up since) are refused.
    /// </summary>
    public bool CanClashWithThisCard(CardData characterCardData, CardData cardData)
    {
        if (cardData == null || cardData == characterCardData || !logicHelperMethods.IsThisCardStillOnTheBoard(cardData))
        {
            return false;
        }
        return logicHelperMethods.GetDirectionFromCard1ToCard2(characterCardData, cardData) != LevelControl.Direction.NULL;
    }

    /// <summary>
    /// One whole move. Enemies, chests and ore are dealt with in place; every other card is used
    /// up and the hero steps onto its cell, the cards behind follow and one new card fills the
    /// freed cell. LevelControl then finishes the move once the animations are over.
    /// </summary>
    public void ClashCardsData(CardData characterCardData, CardData cardData)
    {
        levelControl.gameState = LevelControl.GameState.MOVING;
        // A card queued during the last move is cleared, or it would be clashed again each time
        // the state returns to WAITING while it stays next to the hero.
        LevelControl.cardDataInQueToInteract = null;
        graphics.RefreshAllCardsFrames();
        // Counted before the card changes: a chest or an enemy is known by what it was.
        achievements.ClashWithCardOfTypeAndSubtype(cardData.cardType, cardData.cardSubType);

        LevelControl.Direction direction = logicHelperMethods.GetDirectionFromCard1ToCard2(characterCardData, cardData);
        CARDS.CardSubType cardSubType = cardData.cardSubType;
        switch (cardData.cardType)
        {
            case CARDS.CardType.ENEMY:
                FightEnemy(characterCardData, cardData, direction);
                // A clash that leaves the hero in place settles once the hit and the loot have
                // been shown.
                StartCoroutine(FinishTheMoveAfterDelay(0.7f));
                return;
            case CARDS.CardType.CHEST:
                OpenChest(cardData);
                StartCoroutine(FinishTheMoveAfterDelay(0.7f));
                return;
            case CARDS.CardType.WEAPON:
                TakeWeapon(characterCardData, cardData);
                break;
            case CARDS.CardType.HEALTH:
                DrinkHealth(characterCardData, cardData);
                break;
            case CARDS.CardType.MAX_HEALTH_INCREASE:
                characterCardData.maxHealth += cardData.bonus;
                graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.MAX_HEALTH_INCREASE, 0.2f));
                RedrawCharacterAfterHealthChange(0.2f);
                break;
            case CARDS.CardType.COIN:
                PayGold(cardData.bonus);
                break;
            case CARDS.CardType.TRAP:
                StepOnTrap(characterCardData, cardData);
                break;
            case CARDS.CardType.RARE_BONUS:
                if (cardSubType == CARDS.CardSubType.ORE)
                {
                    MineOre(cardData);
                    StartCoroutine(FinishTheMoveAfterDelay(0.7f));
                    return;
                }
                if (cardSubType == CARDS.CardSubType.RUBY || cardSubType == CARDS.CardSubType.SAPPHIRE)
                {
                    PayGold(cardData.bonus);
                }
                break;
        }

        MoveCharacterOntoTheCard(characterCardData, cardData);

        // These change the board the move has just made, the new card included.
        // FinishClashing spawns the new card 0.8 s later. The move settles only after that, since
        // the consistency check run then re-creates any card of the array that has no object yet.
        float settleDelay = 1.0f;
        if (cardSubType == CARDS.CardSubType.SHUFFLE)
        {
            ShuffleTheBoard(characterCardData);
        }
        else if (cardSubType == CARDS.CardSubType.HURRICANE)
        {
            SweepTheRowWithTheHurricane(characterCardData);
            settleDelay = 1.3f;
        }
        else if (cardSubType == CARDS.CardSubType.PORTAL)
        {
            OpenTheRoomBehindThePortal(characterCardData);
            settleDelay = 1.3f;
        }
        StartCoroutine(FinishTheMoveAfterDelay(settleDelay));
    }

    /// <summary>
    /// LevelControl then runs the per-step changes and the powers, checks for game over, saves and
    /// returns to WAITING. The hurricane and the room last as long as the move. A quit or a game
    /// over during the wait ends the move there.
    /// </summary>
    IEnumerator FinishTheMoveAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        // LogicData's value for no hurricane.
        levelControl.logicData.hurricaneRow = 999;
        levelControl.logicData.newRoom = false;
        if (levelControl.gameState == LevelControl.GameState.MOVING)
        {
            levelControl.DoAfterCollisionLogicDoesItsThingAndAllMovementStops();
        }
    }

    /// <summary>
    /// With a weapon the hero takes no damage: the blow takes the weapon's attack from the enemy's
    /// health, and the weapon wears by the health it took, breaking at 0. Without one the hero
    /// fights with its fists: it loses the enemy's health and the enemy dies. A dead enemy turns
    /// into its loot where it stood.
    /// </summary>
    void FightEnemy(CardData characterCardData, CardData enemy, LevelControl.Direction direction)
    {
        int enemyHealth = enemy.health;
        if (characterCardData.mainWeaponAttackValue > 0)
        {
            ShowWeaponAttack(characterCardData, enemy, direction);
            CARDS.CardSubType weaponSubType = characterCardData.weaponSubTypeInPosession;
            int attack = characterCardData.mainWeaponAttackValue;
            characterCardData.mainWeaponAttackValue = Mathf.Max(0, attack - Mathf.Max(0, enemyHealth));
            if (characterCardData.mainWeaponAttackValue > 0)
            {
                graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_USED_WEAPON_AND_IT_REMAINED, 0.2f));
            }
            else
            {
                characterCardData.weaponSubTypeInPosession = CARDS.CardSubType.NULL;
                graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_USED_WEAPON_AND_IT_BROKE, 0.2f));
            }
            graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_DECREASE, 0.2f));
            graphics.ExecuteCardAnimationForThisCardData(enemy, new CardAnimationInstruction(CardGraphics.AnimationType.GOT_HIT, 0.2f, direction));
            if (!DamageCard(enemy, attack, 0.2f))
            {
                PoisonTheEnemyIfTheWeaponIsPoisoned(weaponSubType, enemy);
            }
            CharacterHitEnemyWithWeapon(characterCardData, enemy, direction);
        }
        else
        {
            ShowFistAttack(characterCardData, enemy, direction);
            graphics.ExecuteCardAnimationForThisCardData(enemy, new CardAnimationInstruction(CardGraphics.AnimationType.GOT_HIT, 0.2f, direction));
            DamageCharacter(enemyHealth, DamageKind.PLAIN, 0.2f);
            // An enemy at 0 health or less still falls to the blow.
            DamageCard(enemy, Mathf.Max(1, enemyHealth), 0.2f);
        }
    }

    /// <summary>
    /// The weapon cards this hero takes; it sells the others. Most heroes fight with swords.
    /// </summary>
    protected virtual List<CARDS.CardSubType> GetWeaponKindOfThisCharacter()
    {
        return cards.SwordList;
    }

    /// <summary>
    /// The weapon cards this hero takes in place of the one it holds: those of its own kind.
    /// </summary>
    protected virtual bool TakesThisWeapon(CARDS.CardSubType weaponSubType)
    {
        return GetWeaponKindOfThisCharacter().Contains(weaponSubType);
    }

    /// <summary>
    /// A weapon of the hero's own kind strikes as that hero shows it; any other (a power can give
    /// one) strikes as a sword does.
    /// </summary>
    void ShowWeaponAttack(CardData characterCardData, CardData enemy, LevelControl.Direction direction)
    {
        if (GetWeaponKindOfThisCharacter().Contains(characterCardData.weaponSubTypeInPosession))
        {
            ShowAttackOfThisCharactersWeapon(characterCardData, enemy, direction);
        }
        else
        {
            ShowSwordAttack(characterCardData, enemy);
        }
    }

    protected virtual void ShowAttackOfThisCharactersWeapon(CardData characterCardData, CardData enemy, LevelControl.Direction direction)
    {
        ShowSwordAttack(characterCardData, enemy);
    }

    /// <summary>
    /// A sword's slash, doubled for a blow that kills. The hit lands after 0.2 s.
    /// </summary>
    void ShowSwordAttack(CardData characterCardData, CardData enemy)
    {
        if (characterCardData.mainWeaponAttackValue >= enemy.health)
        {
            graphics.ExecuteCardAnimationForThisCardData(enemy, new CardAnimationInstruction(CardGraphics.AnimationType.SWORD_ATTACK_FROM_ABOVE));
        }
        else
        {
            graphics.ExecuteCardAnimationForThisCardData(enemy, new CardAnimationInstruction(CardGraphics.AnimationType.SWORD_SLASH_LEFT_TO_RIGHT_1));
        }
    }

    protected virtual void ShowFistAttack(CardData characterCardData, CardData enemy, LevelControl.Direction direction)
    {
    }

    /// <summary>What a hero does after its weapon struck; nothing for most heroes.</summary>
    protected virtual void CharacterHitEnemyWithWeapon(CardData characterCardData, CardData enemy, LevelControl.Direction direction)
    {
    }

    /// <summary>
    /// A poisoned weapon leaves the enemy it did not kill poisoned; the per-step changes take its
    /// health from then on.
    /// </summary>
    void PoisonTheEnemyIfTheWeaponIsPoisoned(CARDS.CardSubType weaponSubType, CardData enemy)
    {
        if (weaponSubType == CARDS.CardSubType.SWORD_POISONED || weaponSubType == CARDS.CardSubType.SWORD_POISONED_2
            || weaponSubType == CARDS.CardSubType.THROWING_KNIFE_POISONED || weaponSubType == CARDS.CardSubType.WAND_POISONED)
        {
            enemy.currentEffect = CardData.CardCurrentEffect.POISONED;
            enemy.wasPoisonedOnThisStep = true;
            graphics.ExecuteCardAnimationForThisCardData(enemy, new CardAnimationInstruction(CardGraphics.AnimationType.SWITCH_TO_POISON_CONSTANT_EFFECT, 0.2f));
        }
    }

    /// <summary>
    /// A weapon the hero takes replaces the one it holds, which is sold for its attack as the
    /// weapon cell's sale would, without the healing sword's heal. A weapon of another kind is
    /// sold for its strength.
    /// </summary>
    void TakeWeapon(CardData characterCardData, CardData weapon)
    {
        if (!TakesThisWeapon(weapon.cardSubType))
        {
            levelControl.SellNonCharacterWeapon(weapon.bonus);
            return;
        }
        float newWeaponDelay = 0.2f;
        if (characterCardData.mainWeaponAttackValue > 0)
        {
            levelControl.SellCharacterWeaponWithoutSpecialWEaponEffects();
            // The sold weapon's sprite fades out first; the new one is shown once it has gone.
            newWeaponDelay = 0.5f;
        }
        characterCardData.weaponSubTypeInPosession = weapon.cardSubType;
        characterCardData.mainWeaponAttackValue = weapon.bonus;
        characterCardData.material = weapon.material;
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_RECIEVED_NEW_WEAPON, newWeaponDelay));
    }

    /// <summary>
    /// A potion heals at once up to max health. A gradual one heals its bonus on each of the next
    /// steps instead, through the per-step changes, which read what a card heals from its bonus.
    /// </summary>
    void DrinkHealth(CardData characterCardData, CardData health)
    {
        if (health.cardSubType == CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL || health.cardSubType == CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE)
        {
            graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.SWITCH_TO_HEALING_CONSTANT_EFFECT, 0.2f));
            characterCardData.currentEffect = CardData.CardCurrentEffect.HEALING;
            characterCardData.bonus = health.bonus;
            // The countdown CardData.InstantiateEmpty starts healing with.
            characterCardData.healingTimer = 3;
            characterCardData.startedHealingOverTimeOnThisStep = true;
        }
        else
        {
            HealCharacter(health.bonus, 0.2f);
        }
    }

    void PayGold(int gold)
    {
        levelControl.logicData.IncreaseGoldAndCallGoldAnimation(gold, graphics, levelControl);
        sound.PlayCoinSound();
    }

    /// <summary>
    /// A trap's number is what it costs the hero. Bombs, cannons' fire and poison do nothing to a
    /// hero protected from them. Poison takes 1 health a step for as many steps as the number. The
    /// good bomb hurts only enemies, folded spikes hurt no one, and the evil potions take health to
    /// 1, take half of it, or take their number from max health.
    /// </summary>
    void StepOnTrap(CardData characterCardData, CardData trap)
    {
        switch (trap.cardSubType)
        {
            case CARDS.CardSubType.POISON_BOTTLE_SMALL:
            case CARDS.CardSubType.POISON_BOTTLE_BIG:
            case CARDS.CardSubType.BOMB_POISON:
                PoisonCharacter(trap.health);
                break;
            case CARDS.CardSubType.BOMB_GOOD:
                break;
            case CARDS.CardSubType.FOLDING_SPIKES:
                if (trap.trapSpikesAreActive)
                {
                    DamageCharacter(trap.health, DamageKind.PLAIN, 0.2f);
                }
                break;
            case CARDS.CardSubType.EVIL_POTION_TO_1_HP:
                DamageCharacter(characterCardData.health - 1, DamageKind.PLAIN, 0.2f);
                break;
            case CARDS.CardSubType.EVIL_POTION_TO_HALF_HP:
                DamageCharacter(characterCardData.health / 2, DamageKind.PLAIN, 0.2f);
                break;
            case CARDS.CardSubType.EVIL_POTION_MINUS_MAX:
                characterCardData.maxHealth = Mathf.Max(1, characterCardData.maxHealth - trap.health);
                characterCardData.health = Mathf.Min(characterCardData.health, characterCardData.maxHealth);
                graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.RECIEVED_DAMAGE_AND_LIVED, 0.2f));
                graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.MAX_HEALTH_INCREASE, 0.2f));
                RedrawCharacterAfterHealthChange(0.2f);
                break;
            default:
                if (cards.BombsList.Contains(trap.cardSubType))
                {
                    DamageCharacter(trap.health, DamageKind.BOMB, 0.2f);
                }
                else if (cards.listOfAllFireTraps.Contains(trap.cardSubType))
                {
                    DamageCharacter(trap.health, DamageKind.FIRE, 0.2f);
                }
                else
                {
                    DamageCharacter(trap.health, DamageKind.PLAIN, 0.2f);
                }
                break;
        }
    }

    void PoisonCharacter(int steps)
    {
        CardData characterCardData = levelControl.logicData.characterCardData;
        if (CharacterIsProtectedFrom(DamageKind.POISON))
        {
            return;
        }
        characterCardData.currentEffect = CardData.CardCurrentEffect.POISONED;
        characterCardData.poisonTimer = steps;
        characterCardData.wasPoisonedOnThisStep = true;
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.POISON_HIT, 0.2f));
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.SWITCH_TO_POISON_CONSTANT_EFFECT, 0.2f));
    }

    /// <summary>
    /// The chest opens where it stands and becomes the card it holds, whose health and bonus were
    /// set when the chest was made.
    /// </summary>
    void OpenChest(CardData chest)
    {
        // The opened sprite is chosen from the chest's subtype, so it is shown before the change.
        graphics.ExecuteCardAnimationForThisCardData(chest, new CardAnimationInstruction(CardGraphics.AnimationType.OPEN_CHEST));
        cards.ChangeCardDataOnReborn(chest);
        graphics.ExecuteCardAnimationForThisCardData(chest, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE, 0.4f));
        graphics.ExecuteCardAnimationForThisCardData(chest, new CardAnimationInstruction(CardGraphics.AnimationType.REFRESH_VISUALS, 0.5f));
    }

    /// <summary>
    /// Each blow on the ore pays the gold it shows, and the ore gets smaller and worth one less;
    /// the last stage leaves a coin.
    /// </summary>
    void MineOre(CardData ore)
    {
        PayGold(ore.bonus);
        graphics.ExecuteCardAnimationForThisCardData(ore, new CardAnimationInstruction(CardGraphics.AnimationType.ORE_EFFECT, 0.2f));
        cards.ChangeCardDataOnReborn(ore);
        if (ore.cardSubType == CARDS.CardSubType.ORE)
        {
            graphics.ExecuteCardAnimationForThisCardData(ore, new CardAnimationInstruction(CardGraphics.AnimationType.DRAW_ORE_BASED_ON_STAGE, 0.2f));
            graphics.ExecuteCardAnimationForThisCardData(ore, new CardAnimationInstruction(CardGraphics.AnimationType.BONUS_TEXT_DECREASE, 0.2f));
        }
        else
        {
            graphics.ExecuteCardAnimationForThisCardData(ore, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE, 0.2f));
            graphics.ExecuteCardAnimationForThisCardData(ore, new CardAnimationInstruction(CardGraphics.AnimationType.REFRESH_VISUALS, 0.3f));
        }
    }

    /// <summary>
    /// MovingOrder reads the board before anything moves: the hero steps onto the card's cell and
    /// up to two cards follow one cell each, from behind the hero or, with a wall behind it, from
    /// its side. The cell the last of them leaves gets the one new card of the move.
    /// </summary>
    void MoveCharacterOntoTheCard(CardData characterCardData, CardData cardData)
    {
        LogicData logicData = levelControl.logicData;
        MovingData movingData = movingOrder.CreateMovingDataBasedOnCharacterPosAndOtherCardPos(new Vector2(characterCardData.row, characterCardData.column), new Vector2(cardData.row, cardData.column));
        RemoveCardObject(cardData);
        logicData.cardsDataArray[cardData.row, cardData.column] = null;
        for (int i = 0; i < movingData.cardsToMove.Length; i++)
        {
            CardData cardToMove = movingData.cardsToMove[i];
            if (cardToMove == null)
            {
                continue;
            }
            LevelControl.Direction direction = movingData.directionArray[i];
            logicData.cardsDataArray[cardToMove.row, cardToMove.column] = null;
            cardToMove.row += logicHelperMethods.GetRowStep(direction);
            cardToMove.column += logicHelperMethods.GetColumnStep(direction);
            logicData.cardsDataArray[cardToMove.row, cardToMove.column] = cardToMove;
            // The used-up card starts dying at once and the cards slide into the freed cells after it.
            graphics.ExecuteCardAnimationForThisCardData(cardToMove, new CardAnimationInstruction(CardGraphics.AnimationType.MOVED, 0.2f, direction));
        }
        levelControl.logicNewCard.CreateNewCardAtThisPosition((int)movingData.newCardPos.x, (int)movingData.newCardPos.y);
        levelControl.FinishClashing();
    }

    /// <summary>
    /// The used-up card's object dies and is destroyed, leaving the card list, so no object is
    /// left over for a card that is no longer on the board.
    /// </summary>
    void RemoveCardObject(CardData cardData)
    {
        foreach (GameObject cardObject in Graphics1.cardsGameObjectList.ToArray())
        {
            CardGraphics cardGraphics = cardObject.GetComponent<CardGraphics>();
            if (cardGraphics.thisCardData == cardData)
            {
                cardGraphics.AnimateCardDying(0f);
            }
        }
    }

    /// <summary>
    /// The cards other than the hero swap what they are, in place: each keeps its object, cell and
    /// ID and takes another's contents.
    /// </summary>
    void ShuffleTheBoard(CardData characterCardData)
    {
        List<CardData> boardCards = GetAllCardsButTheCharacter(characterCardData);
        List<CardData> contents = new List<CardData>();
        foreach (CardData cardData in boardCards)
        {
            CardData content = new CardData();
            content.InstantiateEmpty();
            CardData.CopyValuesFromCardData1ToCardData2(cardData, content);
            contents.Add(content);
        }
        foreach (CardData cardData in boardCards)
        {
            CardData content = contents[Random.Range(0, contents.Count)];
            contents.Remove(content);
            int ID = cardData.ID;
            int row = cardData.row;
            int column = cardData.column;
            CardData.CopyValuesFromCardData1ToCardData2(content, cardData);
            cardData.ID = ID;
            cardData.row = row;
            cardData.column = column;
            // The shuffled cards change once they have slid into place.
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE, 0.7f));
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.REFRESH_VISUALS, 0.8f));
        }
    }

    /// <summary>
    /// The hurricane crosses the row its card was in, where the hero now stands, and blows every
    /// other card of it away: each becomes a new card in place as the hurricane passes it.
    /// </summary>
    void SweepTheRowWithTheHurricane(CardData characterCardData)
    {
        LogicData logicData = levelControl.logicData;
        logicData.hurricaneRow = characterCardData.row;
        CardAnimationInstruction hurricane = new CardAnimationInstruction(CardGraphics.AnimationType.HURRICANE_EFFECT, 0.3f);
        hurricane.row = logicData.hurricaneRow;
        hurricane.particleTravelTime = 0.8f;
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, hurricane);
        for (int column = 0; column < logicData.columnWidth; column++)
        {
            CardData cardData = logicData.cardsDataArray[logicData.hurricaneRow, column];
            if (cardData == characterCardData)
            {
                continue;
            }
            levelControl.logicNewCard.ChangeThisCardDataToANewCard(cardData);
            // The effect starts at 0.3 s and travels from column -1 to column 4 in 0.8 s.
            float hurricanePassesDelay = 0.3f + 0.8f * (column + 1) / 5f;
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE, hurricanePassesDelay));
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.REFRESH_VISUALS, hurricanePassesDelay + 0.1f));
        }
    }

    /// <summary>
    /// Through the portal the hero enters a room of one kind: behind a black screen every other
    /// card becomes a card of that room, in place, and the room's name is shown.
    /// </summary>
    void OpenTheRoomBehindThePortal(CardData characterCardData)
    {
        levelControl.logicData.newRoom = true;
        LogicNewRoom.Rooms room = logicNewRoom.GetRandomRoom();
        // The black screen covers the board while its cards change into the room's.
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.PORTAL_BLACK_TEXTURE, 0.3f));
        foreach (CardData cardData in GetAllCardsButTheCharacter(characterCardData))
        {
            levelControl.logicNewCard.ChangeThisCardDataToARoomCard(cardData, room);
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.REFRESH_VISUALS, 0.8f));
        }
        CardAnimationInstruction message = new CardAnimationInstruction(CardGraphics.AnimationType.SHOW_PORTAL_MESSAGE, 0.8f);
        message.textCode = logicNewRoom.GetRoomTranslationCode(room);
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, message);
    }

    List<CardData> GetAllCardsButTheCharacter(CardData characterCardData)
    {
        List<CardData> boardCards = new List<CardData>();
        foreach (CardData cardData in levelControl.logicData.cardsDataArray)
        {
            if (cardData != characterCardData)
            {
                boardCards.Add(cardData);
            }
        }
        return boardCards;
    }

    /// <summary>
    /// True when the hero's protection covers this kind of damage: the Viking's bombs, the Mage's
    /// fire, the Rogue's poison.
    /// </summary>
    public bool CharacterIsProtectedFrom(DamageKind damageKind)
    {
        LogicData logicData = levelControl.logicData;
        return (damageKind == DamageKind.BOMB && logicData.characterHasBombProtextion)
            || (damageKind == DamageKind.FIRE && logicData.characterHasFireProtextion)
            || (damageKind == DamageKind.POISON && logicData.characterHasGreenPoisonProtextion);
    }

    /// <summary>
    /// Takes health from the hero unless a protection covers the damage, and shows it. A hero
    /// brought below 1 is left there: LevelControl ends the game when the move settles.
    /// </summary>
    public void DamageCharacter(int damage, DamageKind damageKind, float delay)
    {
        CardData characterCardData = levelControl.logicData.characterCardData;
        if (damage <= 0 || CharacterIsProtectedFrom(damageKind))
        {
            return;
        }
        characterCardData.health -= damage;
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.RECIEVED_DAMAGE_AND_LIVED, delay));
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE, delay));
        RedrawCharacterAfterHealthChange(delay);
    }

    /// <summary>Gives the hero health up to its max health, and shows it.</summary>
    public void HealCharacter(int health, float delay)
    {
        CardData characterCardData = levelControl.logicData.characterCardData;
        characterCardData.health = Mathf.Min(characterCardData.maxHealth, characterCardData.health + health);
        ShowHealing(characterCardData, delay);
    }

    /// <summary>
    /// Shows the health a card has gained: the hero's, or an enemy's that the per-step changes
    /// heal.
    /// </summary>
    public void ShowHealing(CardData cardData, float delay)
    {
        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALING_EFFECT, delay));
        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, delay));
        if (cardData.cardType == CARDS.CardType.CHARACTER)
        {
            RedrawCharacterAfterHealthChange(delay);
        }
    }

    /// <summary>
    /// A hero whose sprite follows its health redraws it here; the others show their health in
    /// their text alone.
    /// </summary>
    public virtual void RedrawCharacterAfterHealthChange(float delay)
    {
    }

    /// <summary>
    /// Takes health from a card on the board other than the hero. An enemy brought to 0 turns into
    /// its loot in place. Returns true when it died.
    /// </summary>
    public bool DamageCard(CardData cardData, int damage, float delay)
    {
        if (damage <= 0)
        {
            return false;
        }
        levelControl.logicData.IncreaseTotalDamageDealtCounter(Mathf.Min(damage, Mathf.Max(cardData.health, 0)));
        cardData.health -= damage;
        if (cardData.health <= 0)
        {
            TurnCardIntoLoot(cardData, delay);
            return true;
        }
        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.RECIEVED_DAMAGE_AND_LIVED, delay));
        // A hidden spider's health reads 0 until it shows again.
        if (!cardData.spiderIsHidden)
        {
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE, delay));
        }
        return false;
    }

    /// <summary>
    /// The card becomes what it leaves behind, in place, through CARDS.ChangeCardDataOnReborn (an
    /// enemy's loot, an opened chest's content). Its health and bonus are not populated again
    /// afterwards, since the reborn values are set on purpose. A phoenix rises once; the second
    /// time it falls it leaves the usual coin, which is what the reborn rules give a subtype they
    /// do not list.
    /// </summary>
    public void TurnCardIntoLoot(CardData cardData, float delay)
    {
        if (cardData.cardSubType == CARDS.CardSubType.PHOENIX)
        {
            if (cardData.cardDied)
            {
                cardData.cardSubType = CARDS.CardSubType.NULL;
            }
            cardData.cardDied = true;
        }
        cards.ChangeCardDataOnReborn(cardData);
        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGED, delay));
        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.REFRESH_VISUALS, delay + 0.2f));
    }
}
