/// <summary>
/// The Vampire fights with a sword like most heroes. Each blow of its weapon sucks blood from the
/// enemy toward it and heals it by 1, up to its max health.
/// </summary>
public class VampireLogicCollision : LogicCollision
{
    protected override void CharacterHitEnemyWithWeapon(CardData characterCardData, CardData enemy, LevelControl.Direction direction)
    {
        graphics.ExecuteCardAnimationForThisCardData(enemy, new CardAnimationInstruction(CardGraphics.AnimationType.SUCKING_BLOOD, 0.2f, logicHelperMethods.GetTheOppositeDirection(direction)));
        HealCharacter(1, 0.5f);
    }
}
