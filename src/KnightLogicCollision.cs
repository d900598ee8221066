/// <summary>
/// The Knight fights with a sword (its fire sword to start with) and has no protection, so the
/// shared rules are all of its rules.
/// </summary>
public class KnightLogicCollision : LogicCollision
{
}
