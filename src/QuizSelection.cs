/*
 * Forwards a button press to QuizManager.SelectQuiz, so quizName must first hold a quiz folder
 * name.
 */
using UnityEngine;
using Button = UnityEngine.UI.Button;

public class QuizSelection : MonoBehaviour
{
    QuizManager quizManager;
    public string quizName { get; set; }


    void Awake()
    {
        //find quizmanager
        quizManager = FindAnyObjectByType<QuizManager>();
    }

    public void SelectQuiz()
    {
        quizManager.SelectQuiz(quizName);
    }
}
