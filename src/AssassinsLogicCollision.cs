/// <summary>
/// The clash rules of this hero.
/// </summary>
public class AssassinsLogicCollision : LogicCollision
{
}
