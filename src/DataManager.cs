using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// One quiz loaded from a folder under StreamingAssets/Quizzes; questions come from questions.txt
/// and flags from settings.txt.
/// </summary>
[Serializable]
public class Quiz
{
    /// <summary>
    /// Empty until questions.txt or a copy fills it, so a folder without questions.txt has none.
    /// </summary>
    public Question[] questions = new Question[0];

    public bool isCaseSensitive;
    public bool isInverted;

    /// <summary>
    /// Name of another quiz folder whose questions get appended to this one; the empty string means
    /// no copy, and stays when settings.txt has no third line.
    /// </summary>
    public string copyFrom = "";

    public Tag[] tags;

    public TextAsset questionFile;
}

/// <summary>
/// Loads every quiz folder in Awake and then applies copy and invert settings, so quizzes is filled
/// before other components' Start runs.
/// </summary>
public class DataManager : MonoBehaviour
{
    public Dictionary<string, Quiz> quizzes { get; private set; }

    void Awake()
    {
        quizzes = new Dictionary<string, Quiz>();
        GetData();

        foreach (var quiz in quizzes)
        {
            Debug.Log(quiz.Value.isInverted);
            Debug.Log(quiz.Value.copyFrom);
            // Copying takes the source quiz's questions as they are at this point in the loop, so
            // whether the source was already inverted depends on dictionary enumeration order.
            if (quiz.Value.copyFrom != "")
            {
                Debug.Log("copy from isn't empty");
                //search for quiz with right name
                foreach (var quizCopyFrom in quizzes)
                {
                    if (quiz.Value.copyFrom == quizCopyFrom.Key)
                    {
                        if (quiz.Value.isInverted)
                        {
                            // Copied questions are appended after this quiz's own questions, not
                            // put in their place.
                            quiz.Value.questions =
                                AddQuestions(InvertQuiz(quizCopyFrom.Value.questions), quiz.Value);
                        }
                        else
                        {
                            quiz.Value.questions =
                                AddQuestions(quizCopyFrom.Value.questions, quiz.Value);
                        }
                    }
                }
            }
            else
            {
                //if quiz is inverted add inverse questions
                if (quiz.Value.isInverted)
                {
                    Debug.Log("is inverted is true");
                    // clearArray is true, so an inverted quiz without copyFrom keeps only the
                    // swapped questions; the originals are dropped.
                    quiz.Value.questions = AddQuestions(InvertQuiz(quiz.Value.questions), quiz.Value, true);
                }

                
            }
        }

        Debug.Log(quizzes.Count);
    }

    /// <summary>
    /// Each subfolder becomes one quiz keyed by its folder name; files other than settings.txt and
    /// questions.txt are ignored.
    /// </summary>
    private void GetData()
    {
        string path = $"{Application.streamingAssetsPath}/Quizzes/";

        string[] directories = Directory.GetDirectories(path);

        foreach (var quizDirectory in directories)
        {
            Quiz quiz = new Quiz();
            string[] files = Directory.GetFiles(quizDirectory);

            foreach (var questionFile in files)
            {
                if (Path.GetFileName(questionFile) == "settings.txt")
                {
                    StreamReader reader = new StreamReader(questionFile);
                    string file = reader.ReadToEnd();
                    reader.Close();
                    // Each line has the form "label;value", and only the part after the first ';'
                    // is kept. Example: "inverted;true" gives "true". A trailing newline adds no line.
                    string[] lines = file.TrimEnd().Split('\n');

                    string[] settings = new string[lines.Length];

                    for (int i = 0; i < lines.Length; i++)
                    {
                        if(lines[i].Split(";").Length >= 2)
                            settings[i] = lines[i].Split(";")[1];
                    }

                    // Convert.ToBoolean accepts only "True"/"False" in any case, with surrounding
                    // whitespace; a null entry from a line without ';' gives false.
                    quiz.isCaseSensitive = Convert.ToBoolean(settings[0]);

                    //settings.txt has to have atleast 2 settings
                    if(settings.Length > 1)
                        quiz.isInverted = Convert.ToBoolean(settings[1]);

                    //the third setting is the title of a quiz in streamingAssets/Quizzes
                    //checks if there is a third setting
                    if (settings.Length > 2)
                    {
                        Debug.Log(settings[2]);
                        // Trimmed so a trailing '\r' from Windows line endings does not stop the
                        // name matching a dictionary key.
                        quiz.copyFrom = settings[2].Trim();
                    }

                    if (settings.Length > 3)
                    {
                        //puts all the tags as an enum into an array
                        string[] tagsInString = settings[3].Split(",");
                        quiz.tags = new Tag[tagsInString.Length];

                        for (int i = 0; i < tagsInString.Length; i++)
                        {
                            // Enum.Parse throws if a tag text is not a Tag name; spaces after the
                            // commas are not trimmed.
                            quiz.tags[i] = (Tag)Enum.Parse(typeof(Tag), tagsInString[i]);
                        }
                    }
                }
                else if (Path.GetFileName(questionFile) == "questions.txt")
                {
                    Question[] resultQuestions = AddQuestionsFromTextFile(questionFile);

                    if (resultQuestions != null)
                    {
                        quiz.questions = resultQuestions;
                    }
                }
            }

            var quizTitle = quizDirectory.Split("/");
            // Keeps the text after the last '/'; the folder name is separated from the
            // streamingAssets path by '/', so it becomes the key. Duplicate keys make Add throw.
            quizzes.Add(quizTitle[quizTitle.Length - 1], quiz);
        }
    }

    /// <summary>
    /// Swaps question and first answer, so each inverted question has exactly one answer. Example:
    /// "cat;kat,poes" becomes "kat;cat".
    /// </summary>
    private Question[] InvertQuiz(Question[] quizQuestions)
    {
        Debug.Log("quiz inverted");
        Question[] resultQuestions = new Question[quizQuestions.Length];

        for (int i = 0; i < quizQuestions.Length; i++)
        {
            resultQuestions[i].answers = new string[1]; //only 1 answer
            resultQuestions[i].question = quizQuestions[i].answers[0];
            resultQuestions[i].answers[0] = quizQuestions[i].question;
        }

        return resultQuestions;
    }

    /// <summary>
    /// Each line becomes a question "text;answer1,answer2"; a line without ';' keeps a null answers
    /// array. Returns null when the file does not exist.
    /// </summary>
    private Question[] AddQuestionsFromTextFile(string filepath)
    {
        if (File.Exists(filepath))
        {
            StreamReader reader = new StreamReader(filepath);

            string file = reader.ReadToEnd();
            // Empty lines, such as the one after a trailing newline, are skipped.
            string[] lines = file.Split('\n', StringSplitOptions.RemoveEmptyEntries);
            Question[] resultQuestions = new Question[lines.Length];

            for (int i = 0; i < lines.Length; i++)
            {
                resultQuestions[i].question = lines[i].Split(";")[0];

                //there have to be 2 or more lines
                //second line contains answer(s)
                if (lines[i].Split(";").Length >= 2)
                {
                    string answersString = lines[i].Split(";")[1];

                    //put answers in result question structure
                    resultQuestions[i].answers = new string[answersString.Split(",").Length];
                    for (int j = 0; j < answersString.Split(",").Length; j++)
                    {
                        // Answers are trimmed, but the question text is not.
                        resultQuestions[i].answers[j] = answersString.Split(',')[j].Trim();
                    }
                }
            }

            reader.Close();
            return resultQuestions;
        }

        return null;
    }

    /// <summary>
    /// Appends questions to quiz.questions and also stores the result there; with clearArray the
    /// quiz keeps only the given questions.
    /// </summary>
    public Question[] AddQuestions(Question[] questions, Quiz quiz, bool clearArray = false)
    {
        //create questions list with the size of current questions plus questions that need to be added
        Question[] currQuestions = quiz.questions;

        if (clearArray)
        {
            quiz.questions = new Question[questions.Length];
            for(int i = 0; i < questions.Length; i++)
            {
                quiz.questions[i] = questions[i];
            }
            return quiz.questions;
        }

        quiz.questions = new Question[quiz.questions.Length + questions.Length];

        //add first part of array
        for (int i = 0; i < currQuestions.Length; i++)
        {
            quiz.questions[i] = currQuestions[i];
        }

        //add question and answers to array
        for (int i = 0; i < questions.Length; i++)
        {
            quiz.questions[i + currQuestions.Length].question = questions[i].question;
            // Answers are copied into a new array, so later changes to the source quiz's answer
            // arrays do not reach this quiz.
            quiz.questions[i + currQuestions.Length].answers = new string[questions[i].answers.Length];

            for (int j = 0; j < questions[i].answers.Length; j++) 
            {
                quiz.questions[i + currQuestions.Length].answers[j] = questions[i].answers[j];
            }
        }

        return quiz.questions;
    }
}
