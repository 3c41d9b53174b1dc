/*
 * Holds the end, pause and loading panels, stat sliders and money texts, and handles pause,
 * resume, menu and restart. The first instance to wake keeps the static reference. Start fills
 * cash and gold from PlayerPrefs, where missing keys read as 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
public class UIController : MonoBehaviour
{
    public static UIController instance;
    public GameObject gameCompletePanel;
    public GameObject gameFailedPanel;
    public GameObject pausePanel;
    public GameObject loadingScreen;

    public Slider healthSlider;
    public Slider thirstSlider;
    public Slider hungerSlider;

    public Text cashText;
    public Text goldText;

    private void Awake()
    {
        // A later UIController does not replace the first, unlike GameController, which takes the
        // latest.
        if (!instance)
        {
            instance = this;
        }
    }
    void Start()
    {
        cashText.text = PlayerPrefs.GetInt(GameConfiguration.gameCashKey).ToString();
        goldText.text = PlayerPrefs.GetInt("goldBar").ToString();
    }
    public void OnClickPauseBtn()
    {
        // At timeScale 0, scaled waits such as TypeText and Invoke delays stop until resume sets
        // 1.
        Time.timeScale = 0f;
        pausePanel.SetActive(true);
        IntegrationManager.Instance.AdsPlacement(eventcall.Leave_Alert);
    }
    public void OnClickResumeBtn()
    {
        Time.timeScale = 1f;
        pausePanel.SetActive(false);
    }
    /// <summary>
    /// Restores timeScale so later timed steps run, shows the loading screen and loads the main
    /// menu, build index 1.
    /// </summary>
    public void OnClickMainMenuBtn()
    {
        Time.timeScale = 1.0f;
        pausePanel.SetActive(true);
        IntegrationManager.Instance.AdsPlacement(eventcall.Exit);
        loadingScreen.SetActive(true);
        SceneManager.LoadScene(1);
        Analytics.CustomEvent("Main Menu Button");
    }
    public void OnClickRestartBtn()
    {
        // timeScale is global and outlives LoadScene, so it is reset before loading build index 2.
        Time.timeScale = 1.0f;
        IntegrationManager.Instance.AdsPlacement(eventcall.PauseMenu);
        SceneManager.LoadScene(2);
        Analytics.CustomEvent("Restart Button");
    }
}
