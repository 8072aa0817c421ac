public class LevelData
{
}
