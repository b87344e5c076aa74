// The start: builds the scene, then takes one step a line, from the file named on the command line
// or else from standard input, and prints the screen after each step.
using System;
using System.IO;

GameScene game = GameScene.Build();
TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
for (string line; (line = input.ReadLine()) != null;)
{
    if (!GameScene.IsStep(line)) continue;
    Console.WriteLine($"> {line.Trim()}");
    try
    {
        game.Run(line);
        Console.WriteLine(game.Screen());
    }
    catch (FormatException e)
    {
        Console.WriteLine($"? {e.Message} (a step is 'N name, name=value, ...' or 'click Vitals|Quests|Map')");
    }
}
