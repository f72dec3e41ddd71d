/*
 * Drives the quiz app's screens and widgets from one component. Start gathers the sibling
 * QuizManager and DataManager, pairs each QuizTypeEnum value with a quiz-type screen by array
 * index, creates one content button per loaded quiz, maps each UIScreens value to its GameObject,
 * and opens quiz selection. ShowScreen then switches screens, hiding everything through HideUI by
 * default and remembering the previous screen for ShowLastScreen. The remaining methods write
 * question text, answers, scores and end-screen text into serialized UI elements, taking their
 * labels from quizManager.learningMode, and the search bar filters the content buttons by name
 * prefix.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Filled once in Start from uIScreens; ShowScreen indexes it directly, so a UIScreens value
    /// with no entry throws KeyNotFoundException.
    /// </summary>
    private Dictionary<UIScreens, GameObject> uiScreensDictionary = new Dictionary<UIScreens, GameObject>();

    [Header("Content Selection")]
    [SerializeField] GameObject contentSelectorPanel;
    [SerializeField] GameObject contentButtonPrefab;
    [SerializeField] private TMP_InputField searchBar;
    
    [Space(20f)]
    [Header("Input text question")]
    [SerializeField] private TMP_Text inputTextQuestion;
    /// <summary>
    /// The small size and position apply while a question image is shown, and the large pair
    /// applies once it is hidden.
    /// </summary>
    [SerializeField] private Vector2 textSmall;
    [SerializeField] private Vector3 textSmallPosition;
    [SerializeField] private Vector2 textLarge;
    [SerializeField] private Vector3 textLargePosition;

    [SerializeField] GameObject type_Answer_Image;

    [SerializeField] private GameObject answerObject;
    [SerializeField] private TMP_Text correctnessText;
    [SerializeField] private TMP_Text answerText;
    [SerializeField] private TMP_Text correctAnswerText;
    [SerializeField] private Image answerImage;
    [SerializeField] private GameObject skipButton;
    [SerializeField] private GameObject checkButton;
    [SerializeField] private TMP_Text scoreText;
    [SerializeField] private TMP_Text highscoreText;

    public TMP_InputField inputTextInputField;

    [Space(20f)]
    [Header("Flashcard")]
    [SerializeField] private TMP_Text flashcardCountText;
    [SerializeField] private GameObject flashcard;
    /// <summary>
    /// Found among the flashcard's children in Start, so it is null until Start has run.
    /// </summary>
    public TMP_Text flashcardText { get; private set; }

    [Space(20f)]
    [Header("Answer list")]
    [SerializeField] private GameObject AnswerListObject;
    [SerializeField] private GameObject answerListScrollPanel;

    [Space(20f)]
    [Header("End Quiz Screen")]
    [SerializeField] GameObject endQuizScreen;
    [SerializeField] TMP_Text endQuizScreen_titleText;
    [SerializeField] TMP_Text endQuizScreen_descriptionText;

    [Space(20f)]
    UIScreens currentScreen;
    /// <summary>
    /// ShowLastScreen goes through ShowScreen, which overwrites this with the current screen, so
    /// repeated calls swap back and forth between the last two screens.
    /// </summary>
    UIScreens lastScreen;

    QuizManager quizManager;
    DataManager dataManager;
    /// <summary>
    /// Collected right after the buttons are built in Start; buttons made by later
    /// MakeContentButtons calls are not in this array and the search ignores them.
    /// </summary>
    QuizSelection[] quiznames;

    [Header("Quiz Type")]
    [SerializeField] GameObject[] quizTypeScreens;
    public Dictionary<QuizTypeEnum, GameObject> quizTypeScreensDictionary { get; private set; }

    [Header("UI screens")]
    [SerializeField] List<UIScreen> uIScreens;

    private void Start()
    {
        quizManager = GetComponent<QuizManager>();
        dataManager = GetComponent<DataManager>();

        flashcardText = flashcard.GetComponentInChildren<TMP_Text>();

        quizTypeScreensDictionary = new Dictionary<QuizTypeEnum, GameObject>();

        // Assumes the enum values run 0, 1, 2 in declaration order, which holds for QuizTypeEnum
        // as declared.
        for (int i = 0; i < System.Enum.GetNames(typeof(QuizTypeEnum)).Length; i++)
        {
            quizTypeScreensDictionary.Add((QuizTypeEnum)i, quizTypeScreens[i]);
        }

        // The buttons must exist before the next line, or GetComponentsInChildren finds no
        // QuizSelection components to search.
        MakeContentButtons();
        quiznames = contentSelectorPanel.GetComponentsInChildren<QuizSelection>();

        for (int i = 0; i < System.Enum.GetNames(typeof(UIScreens)).Length; i++)
        {
            // Only the first N list entries are read, with N the number of UIScreens names, so
            // extra entries are ignored.
            uiScreensDictionary.Add(uIScreens[i].name, uIScreens[i].uiScreen);
        }
        ShowScreen(UIScreens.quizSelection);
    }

    public void ExitGame()
    {
        // The current score is saved as a high score before the app quits, once a learning mode
        // is chosen. The learning mode decides whether it replaces the stored value.
        if (quizManager.learningMode != null)
        {
            UpdateHighscore(quizManager.currentQuizName, quizManager.score);
        }
        Application.Quit();
    }

    public void HideUI()
    {
        foreach (var screen in uIScreens)
        {
            screen.uiScreen.SetActive(false);
        }

        foreach (var screen in quizTypeScreens)
        {
            screen.SetActive(false);
        }

        // The answer panel and end screen sit outside uIScreens, so they are switched off
        // separately here.
        answerObject.SetActive(false);
        endQuizScreen.SetActive(false);

        if (quizManager.quizType != null)
        {
            quizManager.quizType.HideScreen();
        }
    }

    public void UpdateInputQuestion(string text)
    {
        inputTextQuestion.text = text;
    }

    public void UpdateFlashcardText(string text)
    {
        flashcardText.text = text;
    }

    public void UpdateFlashcardCountText(string currentCount, string maxCount)
    {
        flashcardCountText.text = currentCount + " / " + maxCount;
    }

    public void UpdateInputFieldText(string text)
    {
        inputTextInputField.text = text;
        // Activating and selecting the field gives it keyboard focus, so the player can type the
        // next answer without clicking.
        inputTextInputField.ActivateInputField();
        inputTextInputField.Select();
    }

    public void ShowAnswer(Correctness correctness, string answer, string correctAnswer)
    {
        // The skip and check buttons stay hidden while feedback is shown; HideAnswer turns them
        // back on.
        skipButton.SetActive(false);
        checkButton.SetActive(false);

        // The three cases differ only in the panel colour: green, gray or red.
        switch (correctness)
        {
            case Correctness.correct:

                correctnessText.text = correctness.ToString();
                answerImage.color = Color.green;
                answerText.text = "Your answer: " + answer.ToString();
                correctAnswerText.text = "Correct answer: " + correctAnswer;

                break;
            case Correctness.skipped:

                correctnessText.text = correctness.ToString();
                answerImage.color = Color.gray;
                answerText.text = "Your answer: " + answer.ToString();
                correctAnswerText.text = "Correct answer: " + correctAnswer;

                break;
            case Correctness.wrong:
                
                correctnessText.text = correctness.ToString();
                answerImage.color = Color.red;
                answerText.text = "Your answer: " + answer.ToString();
                correctAnswerText.text = "Correct answer: " + correctAnswer;

                break;
        }

        answerObject.SetActive(true);
    }

    public void HideAnswer()
    {
        skipButton.SetActive(true);
        checkButton.SetActive(true);
        answerObject.SetActive(false);
    }

    public bool isAnswerVisible()
    {
        return answerObject.activeSelf;
    }

    public void UpdateScore(int score)
    {
        // Throws NullReferenceException if no learning mode has been chosen yet, because the label
        // prefix comes from it.
        scoreText.text = quizManager.learningMode.scoreText + score.ToString();
    }

    public void UpdateHighscore(string quizName, int highscore = 0)
    {
        // The learning mode's UpdateHighscore decides which value is stored and returns the value
        // displayed; a missing highscore argument passes 0.
        highscoreText.text = quizManager.learningMode.highscoreText + quizManager.learningMode.UpdateHighscore(quizName, highscore);
    }

    public void MakeContentButtons()
    {
        foreach (var quiz in dataManager.quizzes)
        {
            MakeButton(quiz.Key);
        }
    }

    void MakeButton(string name)
    {
        GameObject prefabInstance = Instantiate(contentButtonPrefab, new Vector2(0.0f, 0.0f), Quaternion.identity);
        // worldPositionStays false keeps the button's local layout under the panel instead of its
        // world placement at the origin.
        prefabInstance.transform.SetParent(contentSelectorPanel.transform, false);
        prefabInstance.GetComponentInChildren<QuizSelection>().quizName = name;
        prefabInstance.GetComponentInChildren<TMP_Text>().text = name;
    }

    public void ShowScreen(UIScreens screenName, bool hideOtherScreens = true)
    {
        // Recorded even when other screens stay visible, so ShowLastScreen always returns to the
        // screen that was current before this call.
        lastScreen = currentScreen;
        if (hideOtherScreens)
        {
            HideUI();
        }
        uiScreensDictionary[screenName].SetActive(true);
        currentScreen = screenName;
    }

    public void ShowLastScreen()
    {
        ShowScreen(lastScreen);
    }

    public void ShowImage(Sprite image)
    {
        type_Answer_Image.GetComponent<Image>().sprite = image;
        type_Answer_Image.SetActive(true);
        inputTextQuestion.rectTransform.sizeDelta = textSmall;
        inputTextQuestion.rectTransform.localPosition = textSmallPosition;
    }

    public void HideImage()
    {
        type_Answer_Image.SetActive(false);
        inputTextQuestion.rectTransform.sizeDelta = textLarge;
        inputTextQuestion.rectTransform.localPosition = textLargePosition;
    }

    public void ClearAnswerList()
    {
        foreach (Transform item in answerListScrollPanel.transform)
        {
            // Destroy takes effect at the end of the frame, so the children stay in the hierarchy
            // until then and the loop can walk them safely.
            Destroy(item.gameObject);
        }
    }

    public void InstantiateAnswerListItem(string question, string answer)
    {
        Debug.Log("answerlist item instantiated");
        GameObject prefabInstance = Instantiate(AnswerListObject, new Vector3(0, 0, 0), Quaternion.identity);
        prefabInstance.transform.SetParent(answerListScrollPanel.transform, false);
        // Relies on the prefab holding at least two TMP_Text components in hierarchy order,
        // question first and answer second.
        TMP_Text[] texts = prefabInstance.GetComponentsInChildren<TMP_Text>();
        texts[0].text = question;
        texts[1].text = answer;
    }

    public void ShowQuizTypeUIScreen()
    {
        HideUI();
        ShowScreen(UIScreens.quizPlayMode);
        quizManager.quizType.ShowScreen();
    }

    public void ShowEndGameScreen(int number1, LearningMode learningMode, int number2 = 0)
    {
        HideUI();
        ShowScreen(UIScreens.quizPlayMode);
        endQuizScreen.SetActive(true);
        endQuizScreen_titleText.text = quizManager.learningMode.endScreenTitleText;
        // The meaning of the two numbers is up to the learning mode; number2 defaults to 0.
        endQuizScreen_descriptionText.text = quizManager.learningMode.GetEndScreenDescription(number1, number2);
    }

    public bool isEndGameScreenVisible()
    {
        return endQuizScreen.activeSelf;
    }

    /// <summary>
    /// Keeps only the buttons whose quiz name starts with the search text, ignoring case. With the
    /// search "fr", "French" survives both characters, "Dutch" is hidden at 'f' against 'D', and
    /// "F" is hidden at the second character because the name is shorter than the search text. An
    /// empty search shows every button.
    /// </summary>
    public void UpdateVisibleButtons()
    {
        for (int i = 0; i < quiznames.Length; i++)
        {
            quiznames[i].gameObject.SetActive(true);
        }
        // Each button is first re-enabled above, so removing characters from the search text
        // brings buttons back.
        for (int i = 0; i < searchBar.text.Length; i++)
        {
            for (int j = 0; j < quiznames.Length; j++)
            {
                if (i >= quiznames[j].quizName.Length)
                {
                    quiznames[j].gameObject.SetActive(false);
                    continue;
                }
                Debug.Log(searchBar.text[i].ToString() + " ?= " + quiznames[j].quizName[i].ToString());
                if (searchBar.text[i].ToString().ToLower() != quiznames[j].quizName[i].ToString().ToLower())
                {
                    quiznames[j].gameObject.SetActive(false);
                }
            }
        }
    }
}

/// <summary>
/// Selects the colour and heading of the answer feedback in ShowAnswer.
/// </summary>
public enum Correctness
{
    correct,
    skipped,
    wrong
}

[System.Serializable]
public struct Question
{
    [SerializeField] public string question;
    [SerializeField] public Sprite questionImage;
    [SerializeField] public string[] answers;
    [SerializeField] public string[] wrongAnswers;
    [SerializeField] public Vector2 answerLocation;
    [SerializeField] public float answerLocationMargin;
}

public enum QuizCategory
{
    TextQuiz,
    ImageQuiz,
    ImagePointer
}

/// <summary>
/// The declaration order matters, because Start pairs these values with quizTypeScreens by index.
/// </summary>
public enum QuizTypeEnum
{
    flashcards,
    Type_Answer,
    Answer_List
}

public enum Tag
{
    french,
    english,
    dutch,
    norwegian,
    fr_bloc3
}

/// <summary>
/// Serializable so the list of screen pairs can be filled in the Inspector; name is the key used in
/// uiScreensDictionary.
/// </summary>
[System.Serializable]
public struct UIScreen
{
    public UIScreens name;
    public GameObject uiScreen;
}

/// <summary>
/// Start reads the number of values here and expects that many entries in uIScreens, so a new value
/// needs a matching screen entry.
/// </summary>
[System.Serializable]
public enum UIScreens
{
    mainMenu,
    quizSelection,
    quizTypeSelection,
    learningModeSelection,
    quizPlayMode,
    settings,
}
