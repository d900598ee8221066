/// <summary>
/// The Rogue fights with a sword, the poisoned one to start with, which poisons an enemy it does
/// not kill as any poisoned weapon does. Poison does not hurt it: LogicData grants that
/// protection and the shared rules hold it for every source.
/// </summary>
public class AssassinsLogicCollision : LogicCollision
{
}
