/*
 * Keeps one scroll speed in PlayerPrefs and applies it to the slider, its label and every listed
 * ScrollRect.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SettingsManager : MonoBehaviour
{
    [Header("Scroll")]
    [SerializeField] private ScrollRect[] scrollRects;
    [SerializeField] private Slider scrollSpeedSlider;
    [SerializeField] private TMP_Text scrollSpeedText;

    void Awake()
    {
        //sets scrollspeed in the beginning (when first starting game)
        if (PlayerPrefs.GetFloat("scrollSpeed") == 0)
        {
            // A missing key reads as 0, so 0 counts as unset and becomes 25; a saved 0 is reset
            // too.
            PlayerPrefs.SetFloat("scrollSpeed", 25);
        }

        UpdateScrollSpeed(PlayerPrefs.GetFloat("scrollSpeed"));
    }

    public void UpdateScrollSpeed(float scrollSpeed)
    {
        scrollSpeedText.text = scrollSpeed.ToString();
        scrollSpeedSlider.value = scrollSpeed;
        PlayerPrefs.SetFloat("scrollSpeed", scrollSpeed);

        foreach (ScrollRect scrollRect in scrollRects)
        {
            scrollRect.scrollSensitivity = scrollSpeed;
        }
    }
}
