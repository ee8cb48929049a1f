// The example host: plays the engine's part for the game's scripts. It loads the first scene, then
// runs one typed command a line from standard input (see README).
using System;

Host.Boot(Scenes.Names[0]);
string line;
while ((line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    try
    {
        if (!Host.Execute(line)) break;
    }
    catch (Exception e)
    {
        Console.WriteLine(e.GetType().Name + ": " + e.Message);
    }
}
