using UnityEngine;

/// <summary>
/// The rules of a clash between the hero and a neighbouring card, shared by all heroes. Each hero's
/// class adds only what that hero does differently. The damage and loot rules here are also used
/// by the per-step changes and by the powers, so the hero's protections hold for every source.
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

    public virtual void Initiate()
    {
        levelControl = GetComponent<LevelControl>();
        cards = GetComponent<CARDS>();
        graphics = GetComponent<Graphics1>();
    }

    public virtual void NullifyWeaponArray()
    {
    }

    public virtual bool CanClashWithThisCard(CardData characterCardData, CardData cardData)
    {
        return false;
    }

    public virtual void ClashCardsData(CardData characterCardData, CardData cardData)
    {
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
    public virtual int DamageCharacter(int damage, DamageKind damageKind, float delay)
    {
        CardData characterCardData = levelControl.logicData.characterCardData;
        if (damage <= 0 || CharacterIsProtectedFrom(damageKind))
        {
            return 0;
        }
        characterCardData.health -= damage;
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.RECIEVED_DAMAGE_AND_LIVED, delay));
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE, delay));
        RedrawCharacterAfterHealthChange(delay);
        return damage;
    }

    /// <summary>
    /// The cactus hero's eyes follow its health, so its sprite is redrawn whenever health changes.
    /// </summary>
    public void RedrawCharacterAfterHealthChange(float delay)
    {
        CardData characterCardData = levelControl.logicData.characterCardData;
        if (characterCardData.cardSubType == CARDS.CardSubType.CHARACTER_CACTUS)
        {
            graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.REDRAW_CHARACTER_CACTUS_SPRITE, delay));
        }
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
        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE, delay));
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
