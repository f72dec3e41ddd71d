/*
 * Gives each learning mode its label texts and end-screen text; the base versions return the given
 * highscore unchanged and an empty description, and only Practice overrides UpdateHighscore,
 * keeping a best score per quiz in PlayerPrefs.
 */
using UnityEngine;

public class LearningMode
{
    public string scoreText { get; set; }
    public string highscoreText { get; set; }
    public string endScreenTitleText { get; set; }

    /// <summary>
    /// Test and Fix_Mistakes inherit this, so whatever value they pass comes back as is and nothing
    /// is stored.
    /// </summary>
    public virtual int UpdateHighscore(string quizName, int highscore = 0)
    {
        return highscore;
    }

    public virtual string GetEndScreenDescription(int number1, int number2)
    {
        return string.Empty;
    }
}

public class Practice : LearningMode
{
    public Practice()
    {
        scoreText = "Score: ";
        highscoreText = "Highscore: ";
    }

    public override int UpdateHighscore(string quizName, int highscore = 0)
    {
        // A missing key reads as 0. Example: with 5 stored, passing 7 stores and returns 7, while
        // passing 3 returns 5.
        if (highscore > PlayerPrefs.GetInt(quizName + "highscore"))
        {
            PlayerPrefs.SetInt(quizName + "highscore", highscore);
        }

        return PlayerPrefs.GetInt(quizName + "highscore");
    }
}

public class Test : LearningMode
{
    public Test()
    {
        scoreText = "Question: ";
        highscoreText = "Total questions: ";
        endScreenTitleText = "Test Finished";
    }

    public override string GetEndScreenDescription(int number1, int number2)
    {
        return $"You got {number1} out of {number2} correct.";
    }
}

public class Fix_Mistakes : LearningMode
{
    public Fix_Mistakes()
    {
        scoreText = "Mistakes fixed: ";
        highscoreText = "Mistakes left: ";
        endScreenTitleText = "You fixed all your mistakes!";
    }

    public override string GetEndScreenDescription(int number1, int number2)
    {
        return $"You fixed {number1} mistakes.";
    }
}
