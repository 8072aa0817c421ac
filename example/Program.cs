// The start: plays Unity's part. It registers the scene builders, loads the first scene and runs frames on the
// commands it reads from standard input, one a line.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Host.Load(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while ((line = Console.ReadLine()) != null)
            Host.Execute(line);
    }
}
