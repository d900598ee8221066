using System.Collections.Generic;

/// <summary>
/// The Thief fights with the bow it starts with, so it takes bow cards, and swords, and sells
/// every other weapon. Its arrow flies from its cell to the enemy and splashes there.
/// </summary>
public class ThiefLogicCollision : LogicCollision
{
    protected override List<CARDS.CardSubType> GetWeaponKindOfThisCharacter()
    {
        return cards.BowList;
    }

    /// <summary>
    /// No dungeon's card list holds a bow, so swords are taken as well, or the hero could never
    /// re-arm; a sword strikes as a sword.
    /// </summary>
    protected override bool TakesThisWeapon(CARDS.CardSubType weaponSubType)
    {
        return base.TakesThisWeapon(weaponSubType) || cards.SwordList.Contains(weaponSubType);
    }

    protected override void ShowAttackOfThisCharactersWeapon(CardData characterCardData, CardData enemy, LevelControl.Direction direction)
    {
        CardAnimationInstruction arrowTrail = new CardAnimationInstruction(CardGraphics.AnimationType.ARROW_TRAIL_FROM_CHARACTER_TO_TARGET, 0f);
        arrowTrail.cardData1 = characterCardData;
        // The arrow reaches the enemy when the blow lands.
        arrowTrail.particleTravelTime = 0.2f;
        graphics.ExecuteCardAnimationForThisCardData(enemy, arrowTrail);
        CardAnimationInstruction arrowHit = new CardAnimationInstruction(CardGraphics.AnimationType.ARROW_HIT, 0f);
        arrowHit.cardData1 = characterCardData;
        arrowHit.particleTravelTime = 0.2f;
        graphics.ExecuteCardAnimationForThisCardData(enemy, arrowHit);
    }
}
