using System;
using System.IO;

// Starts the game (or the scene named on the command line) and plays it from typed commands, one a
// line, printing a status line after each. Saves go to --data DIR, else $RUNNER_DATA, else ./save.
string scene = Host.GameScene;
string data = Environment.GetEnvironmentVariable("RUNNER_DATA");
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
    else scene = args[i];
}
data ??= Path.Combine(Directory.GetCurrentDirectory(), "save");
Directory.CreateDirectory(data);

Host host;
try
{
    host = new Host(data, scene);
}
catch (ArgumentException e)
{
    Console.Error.WriteLine(e.Message + " (scenes: " + Host.GameScene + ", " + Host.MenuScene + ", " + Host.GalleryScene + ")");
    return 2;
}
Console.WriteLine(host.Status());
string line;
while (!host.quit && (line = Console.ReadLine()) != null)
{
    Console.WriteLine(host.Run(line));
}
if (!host.quit) Console.WriteLine(host.Run("quit"));
return 0;
