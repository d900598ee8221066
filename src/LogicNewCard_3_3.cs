/// <summary>
/// New-card logic for the 3x3 grid.
/// </summary>
public class LogicNewCard_3_3 : LogicNewCard
{
}
