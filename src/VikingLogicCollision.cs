/// <summary>
/// The Viking fights with a sword. Bombs do not hurt it: LogicData grants that protection and
/// the shared rules hold it for every source, so nothing else is its own.
/// </summary>
public class VikingLogicCollision : LogicCollision
{
}
