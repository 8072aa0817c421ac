// The start: plays Unity's part for the game's scenes.
public static class Program
{
    public static void Main(string[] args)
    {
    }
}
