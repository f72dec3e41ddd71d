/*
 * Holds the state of a running quiz session: the chosen quiz, its quiz type and learning mode, the
 * current question index, the score and the mistake list. Selection runs SelectQuiz, then
 * SelectTypeOfQuiz, then for Type_Answer SelectLearningMode, and ends in StartQuiz; the button
 * handlers forward to quizType, so a type must be chosen first. Mistake IDs are mirrored in
 * PlayerPrefs as a count key and indexed keys prefixed with the quiz name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class QuizManager : MonoBehaviour
{
    UnityEngine.InputSystem.Keyboard keyboard = Keyboard.current;
    DataManager data;
    UIManager uiManager;
    int mistakesFixed;

    public Quiz currentQuiz { get; private set; }
    public string currentQuizName { get; private set; }

    public QuizType quizType { get; private set; }

    public LearningMode learningMode { get; private set; }

    public int currentQuestionID { get; set; }

    public List<int> mistakeIDs { get; private set; }

    public int mistakesCount { get; set; }

    public int score { get; set; }

    /// <summary>
    /// Both managers are looked up on this same GameObject.
    /// </summary>
    void Awake()
    {
        //find ui manager
        uiManager = GetComponent<UIManager>();

        //find data manager
        data = GetComponent<DataManager>();

        //empty mistake list
        mistakeIDs = new List<int>();

        mistakesCount = 0;
    }

    //flashcards
    public void SkipQuestion(bool isSkipped)
    {
        quizType.SkipQuestion(isSkipped);
    }

    public void OnContinue()
    {
        quizType.Continue();
    }

    public void OnNext()
    {
        quizType.NewQuestion();
    }

    public void OnPrevious()
    {
        quizType.Previous();
    }

    //selections
    public void SelectQuiz(string quizName)
    {
        //enter quiz
        currentQuizName = quizName;
        // Keys are quiz folder names, so an unknown name throws.
        currentQuiz = data.quizzes[quizName];

        uiManager.ShowScreen(UIScreens.quizTypeSelection, true);
    }

    public void SelectTypeOfQuiz(int id)
    {
        //find type of quiz
        switch (id)
        {
            // An id outside 0 to 2 keeps the previous quizType.
            case 0:
                quizType = new Flashcards(uiManager, this);
                break;
            case 1:
                quizType = new Type_Answer(uiManager, this);
                break;
            case 2:
                quizType = new Answer_List(uiManager, this);
                break;
        }

        //go to next menu (learning mode selection)
        if (!(quizType is Flashcards || quizType is Answer_List)) //go to next screen of quiz
        {
            // Only Type_Answer asks for a learning mode; Flashcards and Answer_List start at once.
            uiManager.ShowScreen(UIScreens.learningModeSelection, true);
        }
        else //continue with current show screen quiz
        {
            StartQuiz();
        }
    }

    public void SelectLearningMode(int id)
    {
        //find out the learning mode (practice, test, fix mistakes)
        switch (id)
        {
            // An id outside 0 to 2 keeps the previous learningMode.
            case 0:
                //practice mode settings
                learningMode = new Practice();
                break;
            case 1:
                //test mode settings
                learningMode = new Test();
                break;
            case 2:
                //fix mistakes mode settings
                learningMode = new Fix_Mistakes();
                break;
        }

        //start quiz
        StartQuiz();
    }

    void StartQuiz()
    {
        uiManager.ShowQuizTypeUIScreen();
        quizType.StartQuiz();
    }

    /// <summary>
    /// The new ID is written at index mistakeIDs.Count, so the list must already match the stored
    /// count, as after GetMistakes. Example: two stored IDs raise the count to 3 and write key _2.
    /// </summary>
    public void AddMistakeToList()
    {
        PlayerPrefs.SetInt($"{currentQuizName}mistakeIDs_count",
            PlayerPrefs.GetInt($"{currentQuizName}mistakeIDs_count") + 1);
        PlayerPrefs.SetInt($"{currentQuizName}mistakeIDs_{mistakeIDs.Count}", currentQuestionID);
        mistakeIDs.Add(currentQuestionID);
    }
    public void RemoveMistakeFromList()
    {
        // Removes the first match in memory, then stores the list as it is in memory.
        mistakeIDs.Remove(currentQuestionID);
        PlayerPrefs.SetInt($"{currentQuizName}mistakeIDs_count", mistakeIDs.Count);
        // Rewrites every index below the new count; a stale key past it stays but is never read.
        // Example: [4,7,4] minus 4 gives [7,4] and count 2.
        for (int i = 0; i < mistakeIDs.Count; i++)
        {
            PlayerPrefs.SetInt($"{currentQuizName}mistakeIDs_{i}", mistakeIDs[i]);
        }
    }

    /// <summary>
    /// Rebuilds the list from PlayerPrefs; a missing count reads as 0, giving an empty list.
    /// </summary>
    public void GetMistakes()
    {
        mistakeIDs.Clear();

        for (int i = 0; i < PlayerPrefs.GetInt($"{currentQuizName}mistakeIDs_count"); i++)
        {
            mistakeIDs.Add(PlayerPrefs.GetInt($"{currentQuizName}mistakeIDs_{i}"));
        }
    }
}
