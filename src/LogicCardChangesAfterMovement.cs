using UnityEngine;

/// <summary>
/// The per-step changes of every card after a move, and once when a level starts: the card's age,
/// the poison, healing and burning that run on timers, and what some cards do by themselves each
/// step (bombs count down and explode, spikes fold, rotating traps turn and cannons fire, the
/// spider hides and shows, the goblin steals, the healer mage heals, the Cthulhu eye follows the
/// hero). Damage goes through the collision logic's shared rules, so the hero's protections hold
/// here too; a hero brought below 1 health is left there for LevelControl to end the game.
/// </summary>
public class LogicCardChangesAfterMovement : MonoBehaviour
{
    LevelControl levelControl;
    CARDS cards;
    Graphics1 graphics;
    LogicHelperMethods logicHelperMethods;
    float animationsEnd;

    void Awake()
    {
        levelControl = GetComponent<LevelControl>();
        cards = GetComponent<CARDS>();
        graphics = GetComponent<Graphics1>();
        logicHelperMethods = GetComponent<LogicHelperMethods>();
    }

    /// <summary>
    /// Every card ages, a spider hides or shows, and the card's timed effect runs before any card
    /// acts, so an effect a card puts on another during this step starts counting on the next one.
    /// waitTime becomes the seconds until the animations started here have played. The timed
    /// effects show at once, what the cards do at 0.3 s, and the rotating traps turn at 0.6 s,
    /// once the cannons have fired.
    /// </summary>
    public void ChangeAllCardsDataAfterMovementIsFinished(ref float waitTime)
    {
        animationsEnd = 0f;
        foreach (CardData cardData in levelControl.logicData.cardsDataArray)
        {
            cardData.thisCardAgeInSteps++;
            // The spider hides or shows before anything hurts it, so a hidden one's health reads
            // 0 through this step's damage.
            if (cardData.cardSubType == CARDS.CardSubType.SPIDER && cardData.thisCardAgeInSteps > 1)
            {
                HideOrShowSpider(cardData);
            }
            ApplyTimedEffect(cardData);
        }
        foreach (CardData cardData in levelControl.logicData.cardsDataArray)
        {
            // A card acts from its second step on. One that appeared or turned into its loot on
            // this step (ChangeCardDataOnReborn sets its age to 0), and at the start of a level
            // every card, is new: a bomb first shows its full timer and a cannon or goblin next to
            // the hero does nothing before the player can move.
            if (cardData.thisCardAgeInSteps > 1)
            {
                DoWhatThisCardDoesEachStep(cardData);
            }
        }
        waitTime = Mathf.Max(waitTime, animationsEnd);
    }

    /// <summary>
    /// Poison or healing put on a card during the move itself is marked as started on this step
    /// and skips this step's tick.
    /// </summary>
    void ApplyTimedEffect(CardData cardData)
    {
        switch (cardData.currentEffect)
        {
            case CardData.CardCurrentEffect.POISONED:
                if (cardData.wasPoisonedOnThisStep)
                {
                    cardData.wasPoisonedOnThisStep = false;
                    return;
                }
                HurtByPoisonOrFire(cardData, CardGraphics.AnimationType.POISON_HIT, LogicCollision.DamageKind.POISON, ref cardData.poisonTimer);
                break;

            case CardData.CardCurrentEffect.HEALING:
                if (cardData.startedHealingOverTimeOnThisStep)
                {
                    cardData.startedHealingOverTimeOnThisStep = false;
                    return;
                }
                // A card's bonus is what it heals per step; one at least, for a card that has none
                // (the self-healing mage).
                cardData.health = Mathf.Min(cardData.maxHealth, cardData.health + Mathf.Max(1, cardData.bonus));
                ShowHealing(cardData, 0f);
                if (TimerRanOut(ref cardData.healingTimer))
                {
                    cardData.healingTimer = 3;
                    TurnEffectOff(cardData);
                }
                break;

            case CardData.CardCurrentEffect.BURNING:
                HurtByPoisonOrFire(cardData, CardGraphics.AnimationType.FIRE_HIT, LogicCollision.DamageKind.FIRE, ref cardData.burningTimer);
                break;
        }
    }

    /// <summary>
    /// Poison and fire take 1 health a step. A card that dies of it is its loot now, with no
    /// effect left to turn off. A timer that runs out is set back to the 3 steps that
    /// CardData.InstantiateEmpty starts it with.
    /// </summary>
    void HurtByPoisonOrFire(CardData cardData, CardGraphics.AnimationType hit, LogicCollision.DamageKind damageKind, ref int timer)
    {
        Animate(cardData, hit, 0f, LevelControl.Direction.NULL);
        if (!Hurt(cardData, 1, damageKind, 0f) && TimerRanOut(ref timer))
        {
            timer = 3;
            TurnEffectOff(cardData);
        }
    }

    /// <summary>
    /// CARDS gives 999 to the effects that last the whole battle (the decaying zombie's poison,
    /// the self-healing mage's healing).
    /// </summary>
    bool TimerRanOut(ref int timer)
    {
        if (timer != 999)
        {
            timer--;
        }
        return timer <= 0;
    }

    void TurnEffectOff(CardData cardData)
    {
        cardData.currentEffect = CardData.CardCurrentEffect.NULL;
        Animate(cardData, CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS, 0f, LevelControl.Direction.NULL);
    }

    void DoWhatThisCardDoesEachStep(CardData cardData)
    {
        CARDS.CardSubType subType = cardData.cardSubType;
        if (cards.BombsList.Contains(subType))
        {
            CountDownBomb(cardData);
        }
        else if (subType == CARDS.CardSubType.FOLDING_SPIKES)
        {
            cardData.trapSpikesAreActive = !cardData.trapSpikesAreActive;
            Animate(cardData, CardGraphics.AnimationType.SHOW_CORRECT_TRAP_SPIKES, 0.3f, LevelControl.Direction.NULL);
        }
        else if (cards.listOfAllRotatingTraps.Contains(subType))
        {
            FireIfItIsACannonAndTurnRotatingTrap(cardData);
        }
        else if (subType == CARDS.CardSubType.GOBLIN)
        {
            StealGoldIfNextToCharacter(cardData);
        }
        else if (subType == CARDS.CardSubType.MAGE_HEALING_OTHERS)
        {
            HealNeighbouringEnemies(cardData);
        }
        else if (subType == CARDS.CardSubType.CTHULHU)
        {
            Animate(cardData, CardGraphics.AnimationType.MOVE_CTHULHU_EYE, 0f, LevelControl.Direction.NULL);
        }
    }

    /// <summary>
    /// At zero the bomb explodes on the cards next to it (dynamite also on the diagonal ones) and
    /// leaves its loot. A bomb hurts the hero and the enemies by its health, the good bomb only the
    /// enemies, and the poison bomb poisons them instead.
    /// </summary>
    void CountDownBomb(CardData bombCardData)
    {
        bombCardData.bombTimer--;
        if (bombCardData.bombTimer > 0)
        {
            Animate(bombCardData, CardGraphics.AnimationType.BOMB_SHOW_NEW_SPRITE, 0.3f, LevelControl.Direction.NULL);
            return;
        }
        CARDS.CardSubType subType = bombCardData.cardSubType;
        Animate(bombCardData, GetExplosionOfThisBomb(subType), 0.3f, LevelControl.Direction.NULL);
        LogicData logicData = levelControl.logicData;
        for (int row = bombCardData.row - 1; row <= bombCardData.row + 1; row++)
        {
            for (int column = bombCardData.column - 1; column <= bombCardData.column + 1; column++)
            {
                int distance = Mathf.Abs(row - bombCardData.row) + Mathf.Abs(column - bombCardData.column);
                if (row < 0 || row >= logicData.rowWidth || column < 0 || column >= logicData.columnWidth
                    || distance == 0 || (distance == 2 && subType != CARDS.CardSubType.DYNAMITE))
                {
                    continue;
                }
                CardData cardData = logicData.cardsDataArray[row, column];
                if (subType == CARDS.CardSubType.BOMB_POISON)
                {
                    Poison(cardData, 0.3f);
                }
                else if (cardData.cardType == CARDS.CardType.ENEMY
                    || (cardData.cardType == CARDS.CardType.CHARACTER && subType != CARDS.CardSubType.BOMB_GOOD))
                {
                    Hurt(cardData, bombCardData.health, LogicCollision.DamageKind.BOMB, 0.3f);
                }
            }
        }
        levelControl.logicCollision.TurnCardIntoLoot(bombCardData, 0.3f);
    }

    CardGraphics.AnimationType GetExplosionOfThisBomb(CARDS.CardSubType subType)
    {
        switch (subType)
        {
            case CARDS.CardSubType.BOMB_GOOD: return CardGraphics.AnimationType.GOOD_BOMB_EXPLOSION;
            case CARDS.CardSubType.BOMB_POISON: return CardGraphics.AnimationType.POISON_BOMB_EXPLOSION;
            case CARDS.CardSubType.DYNAMITE: return CardGraphics.AnimationType.DYNAMITE_EXPLOSION;
            default: return CardGraphics.AnimationType.BOMB_EXPLOSION;
        }
    }

    /// <summary>
    /// Poison and fire take hold only of the enemies, and of the hero unless it is protected from
    /// them.
    /// </summary>
    bool TakesHold(CardData cardData, LogicCollision.DamageKind damageKind)
    {
        return cardData.cardType == CARDS.CardType.ENEMY
            || (cardData.cardType == CARDS.CardType.CHARACTER && !levelControl.logicCollision.CharacterIsProtectedFrom(damageKind));
    }

    void Poison(CardData cardData, float delay)
    {
        if (TakesHold(cardData, LogicCollision.DamageKind.POISON))
        {
            cardData.currentEffect = CardData.CardCurrentEffect.POISONED;
            cardData.poisonTimer = 3;
            Animate(cardData, CardGraphics.AnimationType.SWITCH_TO_POISON_CONSTANT_EFFECT, delay, LevelControl.Direction.NULL);
        }
    }

    /// <summary>
    /// The burn runs on the same three-step countdown as poison and healing.
    /// </summary>
    void SetOnFire(CardData cardData, float delay)
    {
        if (TakesHold(cardData, LogicCollision.DamageKind.FIRE))
        {
            Animate(cardData, CardGraphics.AnimationType.SWITCH_TO_BURNING_CONSTANT_EFFECT, delay, LevelControl.Direction.NULL);
            cardData.currentEffect = CardData.CardCurrentEffect.BURNING;
            cardData.burningTimer = 3;
            Animate(cardData, CardGraphics.AnimationType.FIRE_HIT, delay, LevelControl.Direction.NULL);
        }
    }

    /// <summary>
    /// A cannon fires from each of its facings and sets the card there on fire (the burning the
    /// timed effects run); then the trap turns a quarter clockwise with all its facings. So a
    /// cannon fires where the player saw it point.
    /// </summary>
    void FireIfItIsACannonAndTurnRotatingTrap(CardData trapCardData)
    {
        if (cards.listOfAllFireTraps.Contains(trapCardData.cardSubType))
        {
            foreach (LevelControl.Direction direction in trapCardData.trapDirectionsList)
            {
                Animate(trapCardData, CardGraphics.AnimationType.ROTATING_TRAP_DIRECTIONAL_FIRE, 0.3f, direction);
                CardData cardData = logicHelperMethods.GetCardInThisDirectionFromThisCard(trapCardData, direction);
                if (cardData != null)
                {
                    SetOnFire(cardData, 0.3f);
                }
            }
        }
        for (int i = 0; i < trapCardData.trapDirectionsList.Count; i++)
        {
            trapCardData.trapDirectionsList[i] = logicHelperMethods.GetNewDirectionClockwise(trapCardData.trapDirectionsList[i]);
        }
        // Positive angles turn counter-clockwise, so a clockwise quarter takes 90 away.
        trapCardData.cardRotationInDegrees -= 90;
        Animate(trapCardData, CardGraphics.AnimationType.IMAGE_ROTATED_90_DEGREES, 0.6f, LevelControl.Direction.NULL);
    }

    /// <summary>
    /// The spider shows on its first step and then hides every other step. Hidden, its health
    /// reads 0.
    /// </summary>
    void HideOrShowSpider(CardData spiderCardData)
    {
        bool hide = spiderCardData.thisCardAgeInSteps % 2 == 0;
        if (hide == spiderCardData.spiderIsHidden)
        {
            return;
        }
        spiderCardData.spiderIsHidden = hide;
        if (hide)
        {
            Animate(spiderCardData, CardGraphics.AnimationType.SPIDER_HIDE, 0.3f, LevelControl.Direction.NULL);
            Animate(spiderCardData, CardGraphics.AnimationType.HIDE_HEALTH, 0.3f, LevelControl.Direction.NULL);
        }
        else
        {
            Animate(spiderCardData, CardGraphics.AnimationType.SPIDER_SHOW, 0.3f, LevelControl.Direction.NULL);
            Animate(spiderCardData, CardGraphics.AnimationType.SHOW_HEALTH, 0.3f, LevelControl.Direction.NULL);
        }
    }

    /// <summary>
    /// Next to the hero the goblin takes up to its level in gold from this round's gold; with
    /// nothing to take the robbery fails. What it holds comes back in its loot
    /// (CARDS.ChangeCardDataOnReborn), and its sprite grows with its robberies.
    /// </summary>
    void StealGoldIfNextToCharacter(CardData goblinCardData)
    {
        LogicData logicData = levelControl.logicData;
        LevelControl.Direction directionToCharacter = logicHelperMethods.GetDirectionFromCard1ToCard2(goblinCardData, logicData.characterCardData);
        // The gold is taken before the multiplier, the way it is paid.
        int stolenGold = Mathf.Min(goblinCardData.cardLevel, logicData.goldEarnedOnThisRound / logicData.coinsMultiplier);
        if (directionToCharacter == LevelControl.Direction.NULL || stolenGold <= 0)
        {
            return;
        }
        goblinCardData.goblinNumberOfSuccessfulRoberies++;
        goblinCardData.goblinsGold += stolenGold;
        logicData.IncreaseGoldAndCallGoldAnimation(-stolenGold, graphics, levelControl);
        Animate(goblinCardData, CardGraphics.AnimationType.STEALING_GOLD, 0.3f, directionToCharacter);
        Animate(goblinCardData, CardGraphics.AnimationType.REDRAW_GOBLIN_SPRITE, 0.3f, LevelControl.Direction.NULL);
    }

    /// <summary>
    /// Enemies have no health ceiling of their own, so the mage's healing has none either. A
    /// hidden spider is left alone, or its health would show.
    /// </summary>
    void HealNeighbouringEnemies(CardData mageCardData)
    {
        foreach (LevelControl.Direction direction in LogicHelperMethods.neighbourDirections)
        {
            CardData cardData = logicHelperMethods.GetCardInThisDirectionFromThisCard(mageCardData, direction);
            if (cardData != null && cardData.cardType == CARDS.CardType.ENEMY && !cardData.spiderIsHidden)
            {
                cardData.health += 1;
                Animate(mageCardData, CardGraphics.AnimationType.HEALING_SHOOTING_EFFECT, 0.3f, direction);
                ShowHealing(cardData, 0.5f);
            }
        }
    }

    void ShowHealing(CardData cardData, float delay)
    {
        animationsEnd = Mathf.Max(animationsEnd, delay + 0.4f);
        levelControl.logicCollision.ShowHealing(cardData, delay);
    }

    /// <summary>
    /// Returns true when the card died and is now its loot. Like every animation started here, the
    /// hit is given 0.4 s to play (a turn takes about 0.4 s in CardGraphics; a card turned into its
    /// loot is redrawn 0.2 s after it changes).
    /// </summary>
    bool Hurt(CardData cardData, int damage, LogicCollision.DamageKind damageKind, float delay)
    {
        animationsEnd = Mathf.Max(animationsEnd, delay + 0.4f);
        if (cardData.cardType == CARDS.CardType.CHARACTER)
        {
            levelControl.logicCollision.DamageCharacter(damage, damageKind, delay);
            return false;
        }
        return levelControl.logicCollision.DamageCard(cardData, damage, delay);
    }

    void Animate(CardData cardData, CardGraphics.AnimationType animationType, float delay, LevelControl.Direction direction)
    {
        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(animationType, delay, direction));
        animationsEnd = Mathf.Max(animationsEnd, delay + 0.4f);
    }
}
