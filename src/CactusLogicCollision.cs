using System.Collections.Generic;

/// <summary>
/// The Cactus fights with the mace it starts with, so it takes mace cards, and swords, and sells
/// every other weapon; the mace strikes with a shake. Bare-handed it shoots a spike at the enemy. Its eyes
/// open when its health runs low, so its sprite is redrawn whenever its health changes.
/// </summary>
public class CactusLogicCollision : LogicCollision
{
    protected override List<CARDS.CardSubType> GetWeaponKindOfThisCharacter()
    {
        return cards.MaceList;
    }

    /// <summary>
    /// No dungeon's card list holds a mace, so swords are taken as well, or the hero could never
    /// re-arm; a sword strikes as a sword.
    /// </summary>
    protected override bool TakesThisWeapon(CARDS.CardSubType weaponSubType)
    {
        return base.TakesThisWeapon(weaponSubType) || cards.SwordList.Contains(weaponSubType);
    }

    protected override void ShowAttackOfThisCharactersWeapon(CardData characterCardData, CardData enemy, LevelControl.Direction direction)
    {
        graphics.ExecuteCardAnimationForThisCardData(enemy, new CardAnimationInstruction(CardGraphics.AnimationType.MACE_COMMON));
    }

    protected override void ShowFistAttack(CardData characterCardData, CardData enemy, LevelControl.Direction direction)
    {
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CACTUS_SPIKE, 0f, direction));
    }

    public override void RedrawCharacterAfterHealthChange(float delay)
    {
        graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.REDRAW_CHARACTER_CACTUS_SPRITE, delay));
    }
}
