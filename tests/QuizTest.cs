using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's PlayerPrefs and paths are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run: PlayerPrefs empty, quiz folders written to a new temporary folder.
/// </summary>
public abstract class QuizTest
{
    public const string Settings = "caseSensitive;false\ninverted;false\ncopyFrom;\ntags;french\n";
    public const string French = "cat;chat\ndog;chien,toutou\nhouse;maison\n";

    protected QuizTest()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Writes Quizzes/&lt;name&gt;/questions.txt (unless null) and settings.txt for each quiz and
    /// returns the folder that holds Quizzes/.
    /// </summary>
    protected static string Quizzes(params (string name, string questions, string settings)[] quizzes)
    {
        string root = Path.Combine(Path.GetTempPath(), "quiz-" + Guid.NewGuid());
        foreach (var quiz in quizzes)
        {
            string folder = Directory.CreateDirectory(Path.Combine(root, "Quizzes", quiz.name)).FullName;
            if (quiz.questions != null)
                File.WriteAllText(Path.Combine(folder, "questions.txt"), quiz.questions);
            File.WriteAllText(Path.Combine(folder, "settings.txt"), quiz.settings);
        }

        return root;
    }
}
