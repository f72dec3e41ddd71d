using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds in code the scene that the scripts expect, sets the serialized
/// fields as the engine does, runs Awake then Start, routes each command to the handler that the
/// scene's control would call and tells what is on screen.
/// </summary>
public class QuizScene
{
    /// <summary>
    /// Do returns this for any unknown first word, an empty line included.
    /// </summary>
    public const string Commands =
        "Commands: quiz NAME | search [TEXT] | type N (0 flashcards, 1 type answer, 2 answer list) | " +
        "mode N (0 practice, 1 test, 2 fix mistakes) | answer TEXT | continue | skip | next | previous | " +
        "screen NAME | back | scroll N | exit";

    public QuizManager quizManager { get; }
    public Slider scrollSpeedSlider { get; }
    public ScrollRect[] scrollRects { get; }

    readonly UIManager uiManager;
    readonly SettingsManager settingsManager;
    /// <summary>
    /// Screen reads only the activeSelf of these screen objects to decide what to print.
    /// </summary>
    readonly Dictionary<UIScreens, GameObject> screens = new Dictionary<UIScreens, GameObject>();
    readonly Dictionary<UIScreens, ShowScreen> screenButtons = new Dictionary<UIScreens, ShowScreen>();
    readonly GameObject quizList;
    readonly TMP_InputField searchBar;

    public QuizScene(string streamingAssetsPath)
    {
        // DataManager reads the quiz folders in Awake, as LoadTests checks, so this path has to be
        // set before SceneHost.Run at the end of the constructor.
        Application.streamingAssetsPath = streamingAssetsPath;

        GameObject managers = new GameObject("Managers");
        managers.AddComponent<DataManager>();
        quizManager = managers.AddComponent<QuizManager>();
        uiManager = managers.AddComponent<UIManager>();
        settingsManager = managers.AddComponent<SettingsManager>();

        GameObject canvas = new GameObject("Canvas");
        GameObject buttons = new GameObject("ScreenButtons");
        List<UIScreen> uiScreens = new List<UIScreen>();
        // Each value gets a canvas child, a UIScreen entry for UIManager and a ShowScreen whose
        // private uiScreen field names it; Do's screen command goes through these ShowScreen
        // objects.
        foreach (UIScreens screen in Enum.GetValues<UIScreens>())
        {
            screens[screen] = Child(canvas, screen.ToString());
            uiScreens.Add(new UIScreen { name = screen, uiScreen = screens[screen] });
            screenButtons[screen] = Child(buttons, screen + "Button").AddComponent<ShowScreen>();
            Set(screenButtons[screen], "uiScreen", screen);
        }

        //quiz selection
        quizList = Child(screens[UIScreens.quizSelection], "QuizList");
        // The search command writes into this field's text.
        searchBar = Child(screens[UIScreens.quizSelection], "SearchBar").AddComponent<TMP_InputField>();
        // Left without a parent, so SceneHost.Run skips it. Object.Instantiate copies it, runs
        // Awake on the copy and names it "QuizButton(Clone)", which is the name the tests look
        // for.
        GameObject quizButton = new GameObject("QuizButton");
        quizButton.AddComponent<Button>();
        quizButton.AddComponent<QuizSelection>();
        quizButton.AddComponent<TMP_Text>();
        Set(uiManager, "contentSelectorPanel", quizList);
        Set(uiManager, "contentButtonPrefab", quizButton);
        Set(uiManager, "searchBar", searchBar);

        //quiz type screens, in QuizTypeEnum order
        GameObject playMode = screens[UIScreens.quizPlayMode];
        GameObject flashcards = Child(playMode, "Flashcards");
        GameObject typeAnswer = Child(playMode, "TypeAnswer");
        GameObject answerList = Child(playMode, "AnswerList");
        // Do passes the type number on unchanged, so type 1 stands for index 1 here, typeAnswer.
        Set(uiManager, "quizTypeScreens", new[] { flashcards, typeAnswer, answerList });

        //type answer
        Set(uiManager, "inputTextQuestion", Text(typeAnswer, "Question"));
        GameObject image = Child(typeAnswer, "Image");
        image.AddComponent<Image>();
        Set(uiManager, "type_Answer_Image", image);
        GameObject answer = Child(typeAnswer, "Answer");
        Set(uiManager, "answerObject", answer);
        Set(uiManager, "answerImage", answer.AddComponent<Image>());
        Set(uiManager, "correctnessText", Text(answer, "Correctness"));
        Set(uiManager, "answerText", Text(answer, "YourAnswer"));
        Set(uiManager, "correctAnswerText", Text(answer, "CorrectAnswer"));
        // This field is public, so it is assigned directly; the answer command writes into its
        // text.
        uiManager.inputTextInputField = Child(typeAnswer, "AnswerField").AddComponent<TMP_InputField>();
        // Skip and Check are plain text objects with no Button component, so their labels show up
        // in the Screen dump.
        Set(uiManager, "skipButton", Text(typeAnswer, "SkipButton", "Skip").gameObject);
        Set(uiManager, "checkButton", Text(typeAnswer, "CheckButton", "Check").gameObject);
        Set(uiManager, "scoreText", Text(typeAnswer, "Score"));
        Set(uiManager, "highscoreText", Text(typeAnswer, "Highscore"));

        //flashcards
        GameObject flashcard = Child(flashcards, "Flashcard");
        // The Card text is not handed to UIManager and can only be reached through flashcard's
        // children.
        Text(flashcard, "Card");
        Set(uiManager, "flashcard", flashcard);
        Set(uiManager, "flashcardCountText", Text(flashcards, "Count"));

        //answer list
        GameObject answerListItems = Child(answerList, "Items");
        // A second unparented prefab; its Question and Answer texts are what the answer list
        // copies show.
        GameObject answerListItem = new GameObject("AnswerListItem");
        Text(answerListItem, "Question");
        Text(answerListItem, "Answer");
        Set(uiManager, "AnswerListObject", answerListItem);
        Set(uiManager, "answerListScrollPanel", answerListItems);

        //end screen
        GameObject endScreen = Child(playMode, "EndScreen");
        Set(uiManager, "endQuizScreen", endScreen);
        Set(uiManager, "endQuizScreen_titleText", Text(endScreen, "Title"));
        Set(uiManager, "endQuizScreen_descriptionText", Text(endScreen, "Description"));
        Set(uiManager, "uIScreens", uiScreens);

        //settings
        scrollRects = new[] { quizList.AddComponent<ScrollRect>(), answerListItems.AddComponent<ScrollRect>() };
        scrollSpeedSlider = Child(screens[UIScreens.settings], "ScrollSpeedSlider").AddComponent<Slider>();
        Set(settingsManager, "scrollRects", scrollRects);
        Set(settingsManager, "scrollSpeedSlider", scrollSpeedSlider);
        Set(settingsManager, "scrollSpeedText", Text(screens[UIScreens.settings], "ScrollSpeed"));

        // Every MonoBehaviour under these three roots gets Awake and then Start; the prefabs are
        // not among them.
        SceneHost.Run(managers, canvas, buttons);
    }

    /// <summary>
    /// Runs one command and returns what is on screen after it; a thrown exception is told on one
    /// line before it.
    /// </summary>
    public string Do(string line)
    {
        // Splitting into at most two parts keeps spaces in the argument, so "answer chien toutou"
        // gives argument "chien toutou". Leading spaces were already trimmed.
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        try
        {
            switch (words[0])
            {
                case "quiz":
                    // Only an active button whose text equals the argument exactly counts, so a
                    // quiz that the search has hidden cannot be chosen.
                    QuizSelection button = quizList.GetComponentsInChildren<QuizSelection>().FirstOrDefault(
                        quiz => quiz.gameObject.activeInHierarchy && quiz.GetComponent<TMP_Text>().text == argument);
                    if (button == null)
                    {
                        return $"No quiz button {argument} on screen.\n" + Screen();
                    }
                    button.SelectQuiz();
                    break;
                case "search":
                    searchBar.text = argument;
                    // The stub input field raises no change event, so the filter is run again here
                    // by hand.
                    uiManager.UpdateVisibleButtons();
                    break;
                case "type":
                    // A non-numeric argument makes int.Parse throw FormatException, which the
                    // catch below reports.
                    quizManager.SelectTypeOfQuiz(int.Parse(argument));
                    break;
                case "mode":
                    quizManager.SelectLearningMode(int.Parse(argument));
                    break;
                case "answer":
                    // The text is put in first so that OnContinue checks it, as if Check had been
                    // pressed.
                    uiManager.inputTextInputField.text = argument;
                    quizManager.OnContinue();
                    break;
                case "continue":
                    quizManager.OnContinue();
                    break;
                case "skip":
                    quizManager.SkipQuestion(true);
                    break;
                case "next":
                    quizManager.OnNext();
                    break;
                case "previous":
                    quizManager.OnPrevious();
                    break;
                case "screen":
                    // Enum.Parse is case-sensitive, so the name must match exactly, as in
                    // quizSelection. An unknown name throws ArgumentException, which the catch
                    // reports.
                    screenButtons[Enum.Parse<UIScreens>(argument)].ShowUIScreen();
                    break;
                case "back":
                    uiManager.ShowLastScreen();
                    break;
                case "scroll":
                    // The stub slider has no change event, so the handler gets the value directly
                    // after it is set.
                    scrollSpeedSlider.value = float.Parse(argument);
                    settingsManager.UpdateScrollSpeed(scrollSpeedSlider.value);
                    break;
                case "exit":
                    uiManager.ExitGame();
                    break;
                default:
                    return Commands + "\n";
            }
        }
        catch (Exception exception)
        {
            // For "type x" this gives "FormatException: ..." followed by the screen. PlayTests
            // fails whenever the output contains "Exception".
            return $"{exception.GetType().Name}: {exception.Message}\n" + Screen();
        }

        return Screen();
    }

    /// <summary>
    /// The name of each active screen, then the name and text of each active text and input field
    /// under it, indented by depth.
    /// </summary>
    public string Screen()
    {
        StringBuilder shown = new StringBuilder();
        foreach (KeyValuePair<UIScreens, GameObject> screen in screens.Where(screen => screen.Value.activeSelf))
        {
            shown.AppendLine(screen.Key.ToString());
            AppendTexts(shown, screen.Value.transform, 1);
        }

        return shown.ToString();
    }

    static void AppendTexts(StringBuilder shown, Transform parent, int depth)
    {
        foreach (Transform child in parent)
        {
            // An inactive child is skipped together with its whole subtree.
            if (!child.gameObject.activeSelf)
            {
                continue;
            }

            // A TMP_Text is used before an input field. A child with neither prints nothing but is
            // still walked, so deeper texts are reached.
            string text = child.GetComponent<TMP_Text>()?.text ?? child.GetComponent<TMP_InputField>()?.text;
            if (text != null)
            {
                // Two spaces per level: a quiz button under QuizList under quizSelection is at
                // depth 2, giving "    QuizButton(Clone): French".
                shown.AppendLine($"{new string(' ', 2 * depth)}{child.gameObject.name}: {text}");
            }

            AppendTexts(shown, child, depth + 1);
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// The default text is empty, so such an object prints as "Name: " until something writes to
    /// it.
    /// </summary>
    static TMP_Text Text(GameObject parent, string name, string text = "")
    {
        TMP_Text component = Child(parent, name).AddComponent<TMP_Text>();
        component.text = text;
        return component;
    }

    // As the engine sets a serialized field: by name, private ones too.
    static void Set(object component, string field, object value)
    {
        // GetField looks only at the runtime type, so a private field declared on a base class is
        // not found. A name with no matching field makes GetField return null, and SetValue then
        // throws NullReferenceException.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .SetValue(component, value);
    }
}
