using UnityEngine;

/// <summary>
/// Toggles between on-foot and in-car play by swapping two sets of scene objects. It also drives
/// the jeep and battery objectives.
/// </summary>
public class CarToFPSSwitcher : MonoBehaviour
{
    /// <summary>
    /// Set in Awake by the last instance to wake, so the scene should hold exactly one of these.
    /// </summary>
    public static CarToFPSSwitcher _instance;
    public bool isBatteryFound;
    public bool firstReached;
    public bool firstEntered;
    
    public GameObject[] rckItems;
    public GameObject[] fpsItems;
    public Transform playerPos;
    public Transform carPos;
    public GameObject carEnterButton;
    public GameObject carExitButton;

    private void Awake()
    {
        _instance = this;
    }
    public void OnTriggerStayFn()
    {
        carEnterButton.SetActive(true);
    }
    public void OnTriggerExitFn()
    {
        carEnterButton.SetActive(false);
    }
    /// <summary>
    /// Once the battery is found, this enters the car, and the first entry completes objective 5.
    /// Before that, the first press completes objective 3 and reveals the battery.
    /// </summary>
    public void OnCarEnterBtnFn()
    {
        if(isBatteryFound)
        {
            // On-foot items are hidden before car items are shown, so both sets are never active
            // together after this call.
            for (int i = 0; i < fpsItems.Length; i++)
            {
                fpsItems[i].SetActive(false);
            }
            for (int i = 0; i < rckItems.Length; i++)
            {
                rckItems[i].SetActive(true);
            }
            carExitButton.SetActive(true);
            GameController.instance.fader.GetComponent<Animator>().Play("FaderAnim");
            if (!firstEntered)
            {
                // Records the first entry with the battery, so objective 5 completes once.
                firstEntered = true;
                GameController.instance.Objective5Complete();
            }
            if(FindObjectOfType<NPCSpawner>().huntPlayer = true)
            {
                FindObjectOfType<NPCSpawner>().huntPlayer = false;
            }
            // Find is called twice by name, and only active objects are found, so a hidden model
            // is skipped.
            if(GameObject.Find("Player Character Model(Clone)"))
            {
                GameObject.Find("Player Character Model(Clone)").SetActive(false);
            }
        }
        else if (!firstReached)
        {
            // Records that the jeep was reached without the battery, so objective 3 completes once.
            firstReached = true;
            GameController.instance.battery.SetActive(true);
            GameController.instance.Objective3Complete();
            GameController.instance.StartCoroutine(GameController.instance.TypeText(GameController.instance.objectiveTextBox,"Battery missing, jeep wont start", "Find the battery to power up your car", 0.1f));
        }
    }
    /// <summary>
    /// Returns to foot play and moves the player to the car's position, so they step out where the
    /// car is.
    /// </summary>
    public void OnCarExitBtnFn()
    {
        for (int i = 0; i < fpsItems.Length; i++)
        {
            fpsItems[i].SetActive(true);
        }
        for (int i = 0; i < rckItems.Length; i++)
        {
            rckItems[i].SetActive(false);
        }
        carExitButton.SetActive(false);
        playerPos.position = carPos.position;
    }
}
