// The console host: starts the game and turns each typed line into input or frames.
using System;
using UnityEngine;
using UnityEngine.InputSystem;

Host.Start();
Host.Print();
for (string line; (line = Console.ReadLine()) != null;)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    if (words[0] == "frames")
        Engine.Frames(int.Parse(words[1]));
    else if (InputAction.Find(words[words[0] == "cancel" ? 1 : 0]) is not { } action)
        Console.WriteLine("no action " + line);
    else if (words[0] == "cancel")
        action.Cancel();
    else if (words.Length == 3)
        action.Perform(new Vector2(float.Parse(words[1]), float.Parse(words[2])));
    else
        action.Perform();
    Host.Print();
}
