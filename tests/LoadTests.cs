/*
 * Checks that a DataManager run on its own through SceneHost.Run loads every quiz folder in Awake.
 * It covers splitting lines into a question and trimmed answers, the case and inverted settings,
 * tags, and copyFrom. It also covers a settings file of only two lines and a quiz with no question
 * file.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LoadTests : QuizTest
{
    [Fact]
    public void DataManagerLoadsEveryQuizFolderInAwake()
    {
        Application.streamingAssetsPath = Quizzes(
            ("Plain", "cat;chat\ndog; chien , toutou\n", "caseSensitive;true\ninverted;false\ncopyFrom;\ntags;french,dutch\n"),
            ("Inverted", "cat;chat\ndog;chien,toutou\n", "caseSensitive;false\ninverted;true\ncopyFrom;\ntags;french\n"),
            ("Copy", "bird;oiseau\n", "caseSensitive;false\ninverted;false\ncopyFrom;Plain\ntags;english\n"),
            ("TwoSettings", "cat;chat\n", "caseSensitive;false\ninverted;true\n"),
            ("CopyOnly", null, "caseSensitive;false\ninverted;false\ncopyFrom;Plain\n"));
        GameObject gameObject = new GameObject("Data");
        DataManager data = gameObject.AddComponent<DataManager>();

        SceneHost.Run(gameObject);

        Quiz plain = data.quizzes["Plain"];
        Assert.Equal(new[] { "cat", "dog" }, plain.questions.Select(question => question.question));
        // The spaces in " chien , toutou" are trimmed away.
        Assert.Equal(new[] { "chien", "toutou" }, plain.questions[1].answers);
        Assert.True(plain.isCaseSensitive);
        Assert.False(plain.isInverted);
        Assert.Equal(new[] { Tag.french, Tag.dutch }, plain.tags);

        Quiz inverted = data.quizzes["Inverted"];
        Assert.False(inverted.isCaseSensitive);
        // Inverting makes the first answer the question, so "chien,toutou" becomes the question
        // chien with answer dog, and toutou is dropped.
        Assert.Equal(new[] { "chat", "chien" }, inverted.questions.Select(question => question.question));
        Assert.Equal(new[] { "dog" }, inverted.questions[1].answers);

        Quiz copy = data.quizzes["Copy"];
        // Copy's own questions come first, then Plain's, while the tags stay Copy's own.
        Assert.Equal(new[] { "bird", "cat", "dog" }, copy.questions.Select(question => question.question));
        Assert.Equal(new[] { Tag.english }, copy.tags);

        Assert.Equal("chat", Assert.Single(data.quizzes["TwoSettings"].questions).question);
        // With a null question text, the quiz holds only the questions copied from Plain.
        Assert.Equal(new[] { "cat", "dog" }, data.quizzes["CopyOnly"].questions.Select(question => question.question));
    }
}
