/// <summary>
/// The Alchemist fights with a sword, a poisoned one to start with, which poisons an enemy it
/// does not kill as any poisoned weapon does; the shared rules are all of its rules.
/// </summary>
public class AlchemistLogicCollision : LogicCollision
{
}
