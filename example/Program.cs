/*
 * The start: does Unity's part for the game's scripts. It loads the scene, runs its first frame, then
 * takes commands, one a line, from standard input (see README.md).
 */
using System;

Scene scene = Scene.Load();
UnityEngine.Player.Frame();
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    try
    {
        scene.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
}
