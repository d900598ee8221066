/// <summary>
/// New-card logic for the 4x4 grid of dungeon 6. The grid has no centre cell, so the hero starts
/// on the lower-left of the four middle cells, where a move can go in every direction.
/// </summary>
public class LogicNewCard_4_4 : LogicNewCard
{
    protected override int characterStartingRow { get { return 1; } }
    protected override int characterStartingColumn { get { return 1; } }
}
