using System.Collections.Generic;

/// <summary>
/// The Mage fights with wands (its starting weapon is the fire wand), so it takes wand cards and
/// sells swords. A wand shoots from the Mage toward the enemy and bursts on it. Its fire
/// protection is granted by LogicData and holds through CharacterIsProtectedFrom.
/// </summary>
public class MageLogicCollision : LogicCollision
{
    protected override List<CARDS.CardSubType> GetWeaponKindOfThisCharacter()
    {
        return cards.WandList;
    }

    /// <summary>
    /// The ice and poison wands shoot their own magic; the fire wand and the others shoot fire.
    /// </summary>
    protected override void ShowAttackOfThisCharactersWeapon(CardData characterCardData, CardData enemy, LevelControl.Direction direction)
    {
        CardGraphics.AnimationType shooting = CardGraphics.AnimationType.FIRE_WAND_SHOOTING_EFFECT;
        CardGraphics.AnimationType explosion = CardGraphics.AnimationType.FIRE_WAND_EXPLOSION_ON_HIT;
        if (characterCardData.weaponSubTypeInPosession == CARDS.CardSubType.WAND_ICE)
        {
            shooting = CardGraphics.AnimationType.ICE_WAND_SHOOTING_EFFECT;
            explosion = CardGraphics.AnimationType.ICE_WAND_EXPLOSION_ON_HIT;
        }
        else if (characterCardData.weaponSubTypeInPosession == CARDS.CardSubType.WAND_POISONED)
        {
            shooting = CardGraphics.AnimationType.POISON_WAND_SHOOTING_EFFECT;
            explosion = CardGraphics.AnimationType.POISON_WAND_EXPLOSION_ON_HIT;
        }
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(shooting, 0f, direction));
        graphics.ExecuteCardAnimationForThisCardData(enemy, new CardAnimationInstruction(explosion, 0.2f));
    }
}
