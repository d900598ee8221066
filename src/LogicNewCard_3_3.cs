/// <summary>
/// New-card logic for the 3x3 grid of dungeons 1 to 5: the hero starts in the centre.
/// </summary>
public class LogicNewCard_3_3 : LogicNewCard
{
    protected override int characterStartingRow { get { return 1; } }
    protected override int characterStartingColumn { get { return 1; } }
}
