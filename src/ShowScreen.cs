/*
 * Lets a button open the screen chosen in the inspector through the scene's UIManager.
 */
using UnityEngine;

public class ShowScreen : MonoBehaviour
{
    UIManager uiManager;
    [SerializeField] UIScreens uiScreen;

    private void Awake()
    {
        uiManager = FindAnyObjectByType<UIManager>();
    }

    public void ShowUIScreen()
    {
        uiManager.ShowScreen(uiScreen, true);
    }
}
