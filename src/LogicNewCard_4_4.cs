/// <summary>
/// New-card logic for the 4x4 grid.
/// </summary>
public class LogicNewCard_4_4 : LogicNewCard
{
}
