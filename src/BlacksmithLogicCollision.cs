/// <summary>
/// The Blacksmith fights with a sword and has no protection, so the shared rules are all of its
/// rules.
/// </summary>
public class BlacksmithLogicCollision : LogicCollision
{
}
