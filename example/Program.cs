using System;
using UnityEngine;

// The engine's part of the game: the scene is built, the first frame starts the game
// (InitiallizingController.Start), then each input line runs (see Commands) until end of input,
// at the pace of the wall clock. The game's logs and the results go to standard output.
Commands.RealTime = true;
Scene.Build();
Commands.Frame();
string line;
while ((line = Console.ReadLine()) != null)
{
    Commands.Execute(line, Console.Out);
}
