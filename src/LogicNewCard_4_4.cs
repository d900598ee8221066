/// <summary>
/// New-card logic for the 4x4 grid of dungeon 6, which LevelControl picks by the grid; the shared
/// rules are all of its rules.
/// </summary>
public class LogicNewCard_4_4 : LogicNewCard
{
}
