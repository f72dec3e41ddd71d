/*
 * Plays whole sessions by sending text commands to a QuizScene over three quizzes and checking the
 * screen dump that Do returns. xUnit creates a new class instance for each test, so each test gets
 * a freshly built scene. Within one test, state carries over between commands, such as the
 * mistakes from a test run that fix-mistakes mode later reads. French has three questions, cat,
 * dog and house, answered chat, chien or toutou, and maison.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Each job through the scene that the start builds and the scripts' own handlers.
/// </summary>
public class PlayTests : QuizTest
{
    readonly QuizScene scene = new QuizScene(Quizzes(
        ("French", French, Settings),
        ("German", "cat;Katze\n", Settings),
        ("Sensitive", "cat;Chat\n", "caseSensitive;true\ninverted;false\ncopyFrom;\ntags;french\n")));

    /// <summary>
    /// Do reports exceptions as text instead of throwing, so every step's output is checked here,
    /// while only the last one is returned.
    /// </summary>
    string Play(params string[] commands)
    {
        string shown = "";
        foreach (string command in commands)
        {
            shown = scene.Do(command);
            Assert.DoesNotContain("Exception", shown);
        }

        return shown;
    }

    /// <summary>
    /// Reads the first answer of the current question, so practice tests pass no matter which
    /// question is current.
    /// </summary>
    string RightAnswer()
    {
        return scene.quizManager.currentQuiz.questions[scene.quizManager.currentQuestionID].answers[0];
    }

    [Fact]
    public void QuizListSearchAndChoice()
    {
        Assert.Contains("QuizButton(Clone): German", scene.Screen());
        // "fR" finds French, so the search ignores case.
        string shown = Play("search fR");
        Assert.Contains("QuizButton(Clone): French", shown);
        Assert.DoesNotContain("German", shown);
        Assert.DoesNotContain("QuizButton", Play("search Frenchfries"));
        // An empty argument clears the search and every quiz shows again.
        Assert.Contains("German", Play("search"));

        Assert.StartsWith("quizTypeSelection", Play("quiz French"));
        Assert.Equal("French", scene.quizManager.currentQuizName);
    }

    [Fact]
    public void Flashcards()
    {
        string shown = Play("quiz French", "type 0");
        Assert.Contains("Card: cat", shown);
        Assert.Contains("Count: 1 / 3", shown);
        // Going back from the first card stays on card 1.
        Assert.Contains("Card: cat", Play("previous"));
        // Continue turns the card over to its answer and then back again.
        Assert.Contains("Card: chat", Play("continue"));
        Assert.Contains("Card: cat", Play("continue"));
        shown = Play("next");
        Assert.Contains("Card: dog", shown);
        Assert.Contains("Count: 2 / 3", shown);
        shown = Play("previous");
        Assert.Contains("Card: cat", shown);
        Assert.Contains("Count: 1 / 3", shown);
    }

    [Fact]
    public void PracticeRightWrongAndSkipped()
    {
        Play("quiz French", "type 1", "mode 0");
        // Upper case is still accepted because this quiz's settings are not case-sensitive, unlike
        // Sensitive below.
        string shown = Play("answer " + RightAnswer().ToUpper());
        Assert.Contains("Correctness: correct", shown);
        // The object name comes first and the text itself starts with "Score: ", hence the doubled
        // word.
        Assert.Contains("Score: Score: 1", shown);
        Assert.Contains("Highscore: Highscore: 1", shown);

        Play("continue");
        string answer = RightAnswer();
        shown = Play("answer wrong");
        Assert.Contains("Correctness: wrong", shown);
        Assert.Contains("CorrectAnswer: Correct answer: " + answer, shown);

        // After the wrong answer and continue, the practice score shows 0.
        Assert.Contains("Score: Score: 0", Play("continue"));
        Assert.Contains("Correctness: skipped", Play("skip"));
    }

    [Fact]
    public void PracticeHighscoreIsNotRaisedByWrongAnswers()
    {
        string shown = Play("quiz French", "type 1", "mode 0", "answer x", "continue", "answer x", "continue",
            "answer x", "continue", "answer x", "continue");
        // Four wrong answers leave the highscore at 0.
        Assert.Contains("Highscore: Highscore: 0", shown);
    }

    [Fact]
    public void PracticeKeepsCaseInACaseSensitiveQuiz()
    {
        Assert.Contains("Correctness: wrong", Play("quiz Sensitive", "type 1", "mode 0", "answer chat"));
        Assert.Contains("Correctness: correct", Play("continue", "answer Chat"));
    }

    [Fact]
    public void TestAsksEveryQuestionInOrder()
    {
        string shown = Play("quiz French", "type 1", "mode 1");
        Assert.Contains("Question: cat", shown);
        // In test mode the Score text shows the question number instead of a score.
        Assert.Contains("Score: Question: 1", shown);
        Play("answer chat", "continue");
        Assert.Contains("Question: dog", scene.Screen());
        // Dog is answered wrong and house right, so 2 out of 3 are correct.
        Play("answer wrong", "continue", "answer maison");
        shown = Play("continue");
        Assert.Contains("Title: Test Finished", shown);
        Assert.Contains("Description: You got 2 out of 3 correct.", shown);
    }

    [Fact]
    public void SecondTestCountsOnlyItsOwnMistakes()
    {
        Play("quiz French", "type 1", "mode 1", "answer x", "continue", "answer chien", "continue",
            "answer maison", "continue");
        // The first run got cat wrong, yet the second run reports 3 out of 3, so only its own
        // answers count.
        string shown = Play("screen quizSelection", "quiz French", "type 1", "mode 1", "answer chat", "continue",
            "answer chien", "continue", "answer maison", "continue");
        Assert.Contains("Description: You got 3 out of 3 correct.", shown);
    }

    [Fact]
    public void SkipCountsAsAMistakeInTestAndFixMistakes()
    {
        string shown = Play("quiz French", "type 1", "mode 1", "skip", "continue", "answer chien", "continue",
            "answer maison", "continue");
        Assert.Contains("Description: You got 2 out of 3 correct.", shown);
        // The skipped cat comes back in fix-mistakes mode, and skipping it again does not finish
        // the run.
        shown = Play("screen quizSelection", "quiz French", "type 1", "mode 2", "skip", "continue");
        Assert.Contains("Question: cat", shown);
        Assert.DoesNotContain("You fixed", shown);
    }

    [Fact]
    public void FixMistakesAsksTheWrongAnswers()
    {
        Play("quiz French", "type 1", "mode 1", "answer chat", "continue", "answer wrong", "continue",
            "answer wrong", "continue");
        string shown = Play("screen quizSelection", "quiz French", "type 1", "mode 2");
        Assert.Contains("Question: dog", shown);
        Assert.Contains("Highscore: Mistakes left: 2", shown);
        // Toutou, the second answer, is accepted for dog.
        Play("answer toutou", "continue");
        Assert.Contains("Question: house", scene.Screen());
        shown = Play("answer maison", "continue");
        Assert.Contains("Description: You fixed 2 mistakes.", shown);
    }

    [Fact]
    public void FixMistakesWithNoMistakesEnds()
    {
        // A fresh scene has no mistakes, so fix-mistakes mode ends at once.
        Assert.Contains("Description: You fixed 0 mistakes.", Play("quiz French", "type 1", "mode 2"));
    }

    [Fact]
    public void FixMistakesLeftPartWayKeepsTheOtherMistakes()
    {
        Play("quiz French", "type 1", "mode 1", "answer x", "continue", "answer x", "continue", "answer x",
            "continue");
        // Leaving fix-mistakes mode without answering and entering again moves on from cat to dog,
        // and house is still asked after dog.
        Assert.Contains("Question: cat", Play("screen quizSelection", "quiz French", "type 1", "mode 2"));
        Assert.Contains("Question: dog", Play("screen quizSelection", "quiz French", "type 1", "mode 2"));
        Assert.Contains("Question: house", Play("answer chien", "continue"));
    }

    [Fact]
    public void AnswerListShowsEachQuestionWithItsFirstAnswer()
    {
        string shown = Play("quiz French", "type 2");
        Assert.Contains("Question: dog", shown);
        Assert.Contains("Answer: chien", shown);
        Assert.Contains("Answer: maison", shown);
    }

    [Fact]
    public void AnswerListShowsOnlyTheChosenQuizOnce()
    {
        // Choosing French twice and then German leaves exactly one cat item and nothing from
        // French.
        Play("quiz French", "type 2", "screen quizSelection", "quiz French", "type 2");
        string shown = Play("screen quizSelection", "quiz German", "type 2");
        Assert.Contains("Answer: Katze", shown);
        Assert.Single(shown.Split("Question: "), part => part.StartsWith("cat"));
        Assert.DoesNotContain("dog", shown);
    }

    [Fact]
    public void ScreenButtonsAndBack()
    {
        Assert.StartsWith("settings", Play("screen settings"));
        // Back returns to the screen that was shown before settings.
        Assert.StartsWith("quizSelection", Play("back"));
    }

    [Fact]
    public void ScrollSpeedStartsAt25AndFollowsTheSlider()
    {
        // Before any scroll command, both the text and the slider show 25.
        Assert.Contains("ScrollSpeed: 25", Play("screen settings"));
        Assert.Equal(25, scene.scrollSpeedSlider.value);

        Assert.Contains("ScrollSpeed: 40", Play("scroll 40"));
        // The new speed is saved under the key "scrollSpeed".
        Assert.Equal(40, PlayerPrefs.GetFloat("scrollSpeed"));
        Assert.All(scene.scrollRects, scrollRect => Assert.Equal(40, scrollRect.scrollSensitivity));
    }

    [Fact]
    public void ExitQuits()
    {
        Play("quiz French", "type 1", "mode 0", "exit");
        // This flag is what Program's read loop checks to stop.
        Assert.True(Application.isQuitRequested);
    }

    [Fact]
    public void ExitQuitsBeforeALearningModeIsChosen()
    {
        // Exit works from the first screen too.
        Play("exit");
        Assert.True(Application.isQuitRequested);
    }
}
