/// <summary>
/// New-card logic for the 3x3 grid of dungeons 1 to 5, which LevelControl picks by the grid; the
/// shared rules are all of its rules.
/// </summary>
public class LogicNewCard_3_3 : LogicNewCard
{
}
