// The example: starts the game at its main menu and reads the player's commands, one a line.
using System;
using UnityEngine;

Host.Start();
string line;
while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
{
    if (!Host.Run(line)) break;
}
