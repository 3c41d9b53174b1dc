using System;

/// <summary>
/// Starts the story level and reads one command a line from standard input until its end.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Level.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            try
            {
                Level.Do(line);
            }
            catch (Exception e)
            {
                // As Unity does, an exception in a script is reported and the game goes on.
                Console.WriteLine("exception: " + e);
            }
        }
    }
}
