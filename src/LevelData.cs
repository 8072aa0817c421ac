/// <summary>
/// Pairs an episode number with a level number.
/// </summary>
public class LevelData
{
    public int episode;
    public int level;
}
