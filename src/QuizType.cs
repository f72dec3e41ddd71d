using UnityEngine;
using UnityEngine.InputSystem;
using Keyboard = UnityEngine.InputSystem.Keyboard;

[System.Serializable]
public class QuizType
{
    public QuizTypeEnum name { get; set; }
    public UIManager uiManager { get; }
    public QuizManager quizManager { get; }
    public GameObject uiScreen { get; set; }
    public bool isSkipped { get; set; }

    //constructor to set all references
    public QuizType(UIManager uIManager, QuizManager quizManager)
    {
        uiManager = uIManager;
        this.quizManager = quizManager;
        // name still has its default value when this runs, so subclasses look the screen up again
        // once name is set.
        uiScreen = uiManager.quizTypeScreensDictionary[name];
    }


    //runs through the necessary steps to start the quiz for this quiztype
    public virtual void StartQuiz()
    {
        NewQuestion();
    }

    //shows the screen for this specific quiz type
    public void ShowScreen()
    {
        uiScreen.SetActive(true);
    }

    //hides the screen of this quiz type
    public void HideScreen()
    {
        uiScreen.SetActive(false);
    }

    //gets called whenever a new question is needed
    public virtual void NewQuestion()
    {
        Debug.Log("base class new question called");
    }

    //gets called when continue on flashcard is pressed
    public virtual void Continue()
    {
    }

    public virtual void Previous()
    {
    }

    //check answer if continue gets pressed
    public virtual void CheckAnswer(bool isSkipped = false)
    {
    }

    //checks if answer is correct
    public virtual bool IsAnswerCorrect(string answer, string correctAnswer)
    {
        if (answer == correctAnswer)
        {
            return true;
        }

        return false;
    }

    public void SkipQuestion(bool isSkipped)
    {
        CheckAnswer(isSkipped);
    }
}

public class Flashcards : QuizType
{
    public Flashcards(UIManager uIManager, QuizManager quizManager) : base(uIManager, quizManager)
    {
        //set right name for the correct type of quiz
        name = QuizTypeEnum.flashcards;

        //set to the flashcards ui
        uiScreen = uiManager.quizTypeScreensDictionary[name];
    }

    public override void StartQuiz()
    {
        // Starts at -1 so the first NewQuestion increments it to 0.
        quizManager.currentQuestionID = -1;
        //flashcard quiz uses the same startquiz function but at first the question ID should be 0
        base.StartQuiz();
    }

    public override void NewQuestion()
    {
        Debug.Log("Flashcard new question called");
        //checks if question is not the last
        if (quizManager.currentQuestionID < quizManager.currentQuiz.questions.Length - 1)
        {
            //if its not the last one it is set to the next question
            quizManager.currentQuestionID += 1;
            //the text of the flashcard is set to the next question
            uiManager.UpdateFlashcardText(quizManager.currentQuiz.questions[quizManager.currentQuestionID].question);
        }

        UpdateFlashcardCount();
    }

    //this shows the next flashcard
    public override void Continue()
    {
        //checks if looking at question or answer
        if (uiManager.flashcardText.text ==
            quizManager.currentQuiz.questions[quizManager.currentQuestionID].question)
        {
            uiManager.UpdateFlashcardText(quizManager.currentQuiz.questions[quizManager.currentQuestionID]
                .answers[0]);
        }
        else
        {
            uiManager.UpdateFlashcardText(quizManager.currentQuiz.questions[quizManager.currentQuestionID].question);
        }
    }

    public override void Previous()
    {
        if (quizManager.currentQuestionID > 0)
        {
            quizManager.currentQuestionID -= 1;
            uiManager.UpdateFlashcardText(quizManager.currentQuiz.questions[quizManager.currentQuestionID].question);
        }

        UpdateFlashcardCount();
    }

    public void UpdateFlashcardCount()
    {
        uiManager.UpdateFlashcardCountText((quizManager.currentQuestionID + 1).ToString(),
            quizManager.currentQuiz.questions.Length.ToString());
    }
}

public class Type_Answer : QuizType
{
    public Type_Answer(UIManager uIManager, QuizManager quizManager) : base(uIManager, quizManager)
    {
        name = QuizTypeEnum.Type_Answer;
        uiScreen = uiManager.quizTypeScreensDictionary[name];
    }

    public override void StartQuiz()
    {
        //set the score
        quizManager.score = 0;
        quizManager.mistakesCount = 0;
        // -1 so Test mode steps to question 0 first; Practice and Fix_Mistakes overwrite it.
        quizManager.currentQuestionID = -1;
        quizManager.GetMistakes();
        base.StartQuiz();
    }

    public override void NewQuestion()
    {
        //every new question should ope with a hidden answer
        //only fix mistakes shows the mistakes left, the others refresh their own value
        uiManager.UpdateHighscore(quizManager.currentQuizName,
            quizManager.learningMode is Fix_Mistakes ? quizManager.mistakeIDs.Count : 0);
        uiManager.UpdateScore(quizManager.score);
        uiManager.HideAnswer();

        uiManager.UpdateInputFieldText("");

        //get random question
        if (quizManager.learningMode is Practice) //random picking of questions
        {
            quizManager.currentQuestionID = Random.Range(0, quizManager.currentQuiz.questions.Length);
        }
        else if (quizManager.learningMode is Fix_Mistakes)
        {
            if (quizManager.mistakeIDs.Count == 0)
            {
                uiManager.ShowEndGameScreen(quizManager.score, quizManager.learningMode, 0);
                return;
            }
            else
            {
                // Takes the oldest mistake and removes it at once, so a wrong answer adds it to
                // the end of the list again.
                quizManager.currentQuestionID = quizManager.mistakeIDs[0];
                quizManager.RemoveMistakeFromList();
            }
        }
        else if (quizManager.learningMode is Test)
        {
            Debug.Log(quizManager.currentQuestionID);
            // Shows the 1-based number of the question about to be shown: current index plus one
            // more for the step below.
            uiManager.UpdateScore(quizManager.currentQuestionID + 2);

            uiManager.UpdateHighscore(quizManager.currentQuizName, quizManager.currentQuiz.questions.Length);
            if (quizManager.currentQuestionID + 1 < quizManager.currentQuiz.questions.Length)
                quizManager.currentQuestionID += 1;
            else
                uiManager.ShowEndGameScreen(
                    (quizManager.currentQuiz.questions.Length - quizManager.mistakesCount),
                    quizManager.learningMode, quizManager.currentQuiz.questions.Length);
        }


        //update input question
        uiManager.UpdateInputQuestion(
            quizManager.currentQuiz.questions[quizManager.currentQuestionID].question);
        Debug.Log(quizManager.currentQuestionID);


        if (quizManager.currentQuiz.questions[quizManager.currentQuestionID].questionImage != null)
        {
            uiManager.ShowImage(quizManager.currentQuiz.questions[quizManager.currentQuestionID].questionImage);
        }
        else
        {
            uiManager.HideImage();
        }
    }

    public override void Continue()
    {
        //calls new question or check answer
        if (uiManager.isAnswerVisible())
        {
            NewQuestion();
        }
        else
        {
            // Pressing continue first checks the answer, and pressing it again after the answer is
            // shown moves to the next question.
            CheckAnswer(isSkipped);
        }
    }

    //checks if the answer was correct
    public override void CheckAnswer(bool isSkipped = false)
    {
        //there can be multiple correct answers
        var isCorrect = false;
        if (isSkipped)
        {
            //a skipped question counts as a mistake in test and fix mistakes
            if (!(quizManager.learningMode is Practice))
            {
                quizManager.mistakesCount += 1;
                quizManager.AddMistakeToList();
            }

            uiManager.ShowAnswer(Correctness.skipped, uiManager.inputTextInputField.text,
                quizManager.currentQuiz.questions[quizManager.currentQuestionID].answers[0]);
        }
        else
        {
            foreach (var answer in quizManager.currentQuiz.questions[quizManager.currentQuestionID].answers)
            {
                //if case is correct doesn't matter
                if (!isCorrect)
                {
                    if (quizManager.currentQuiz.isCaseSensitive) //if isCaseSensitive is true check without .ToLower()
                    {
                        isCorrect = IsAnswerCorrect(answer, uiManager.inputTextInputField.text);
                    }
                    else //if not check with ToLower()
                    {
                        isCorrect = IsAnswerCorrect(answer.ToLower(), uiManager.inputTextInputField.text.ToLower());
                    }
                }
            }

            if (!isCorrect)
            {
                quizManager.mistakesCount += 1;
                quizManager
                    .AddMistakeToList();
                if (!(quizManager.learningMode is Fix_Mistakes))
                    quizManager.score = 0;

                uiManager.ShowAnswer(Correctness.wrong, uiManager.inputTextInputField.text,
                    quizManager.currentQuiz.questions[quizManager.currentQuestionID].answers[0]);
            }
        }
    }

    //check if answer is right for write in quiztype
    public override bool IsAnswerCorrect(string answer, string correctAnswer)
    {
        Debug.Log("checked if answer was correct");
        Debug.Log(answer + " ?= " + correctAnswer + " (second answer is the correct answer)");
        if (answer == correctAnswer)
        {
            uiManager.ShowAnswer(Correctness.correct, uiManager.inputTextInputField.text, answer);
            quizManager.score += 1;

            if (quizManager.learningMode is Practice)
            {
                uiManager.UpdateScore(quizManager.score);
                uiManager.UpdateHighscore(quizManager.currentQuizName, quizManager.score);
            }

            return true;
        }
        else
        {
            return false;
        }
    }
}

public class Answer_List : QuizType
{
    public Answer_List(UIManager uIManager, QuizManager quizManager) : base(uIManager, quizManager)
    {
        name = QuizTypeEnum.Answer_List;
        uiScreen = uiManager.quizTypeScreensDictionary[name];
    }


    public override void StartQuiz()
    {
        //instantiate buttons in content with futile item prefabs
        uiManager.ClearAnswerList();
        Debug.Log(quizManager.currentQuiz.questions.Length);
        foreach (Question question in quizManager.currentQuiz.questions)
        {
            // Uses only the first answer of each question; every question needs a non-null answers
            // array.
            uiManager.InstantiateAnswerListItem(question.question, question.answers[0]);
        }
    }
}

public class Multiple_Choice : QuizType
{
    public Multiple_Choice(UIManager uIManager, QuizManager quizManager) : base(uIManager, quizManager)
    {
    }
}

public class Match : QuizType
{
    public Match(UIManager uIManager, QuizManager quizManager) : base(uIManager, quizManager)
    {
    }
}

public class Point : QuizType
{
    public Point(UIManager uIManager, QuizManager quizManager) : base(uIManager, quizManager)
    {
    }
}

public class QuestionList : QuizType
{
    public QuestionList(UIManager uIManager, QuizManager quizManager) : base(uIManager, quizManager)
    {
    }
}
