using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the quiz on the folder that holds Quizzes/ (default StreamingAssets/), then reads one
/// command a line and prints what is on screen after each, until the game quits or input ends.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        QuizScene scene = new QuizScene(Path.GetFullPath(args.Length > 0 ? args[0] : "StreamingAssets"));
        Console.WriteLine(QuizScene.Commands);
        Console.WriteLine(scene.Screen());

        string line;
        while (!Application.isQuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(scene.Do(line));
        }
    }
}
