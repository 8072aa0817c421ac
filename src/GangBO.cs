/// <summary>
/// Holds kill points; HudScript adds each completed level's kills here.
/// </summary>
public class GangBO
{
    public int killPoints;
}
