/*
 * Runs story mode. It plays the opening cutscene video, then places the player, types objective
 * text and starts zombie spawners in stages. Each ObjectiveNComplete call enables the next spawner
 * or target and adds gold to the goldBar PlayerPrefs total; most also type text, show an
 * interstitial ad and send an analytics event. Other scripts reach it through the static instance,
 * which Awake sets only when isSurvival is false. It also drives the mystery-box button for the
 * registered ChestBox and ends whichever cutscene the scene number marks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Assigned only in story mode; a survival-mode controller leaves it untouched.
    /// </summary>
    public static GameController instance;
    [Header("Game Mode")]
    public bool isSurvival;
    public Transform startPos;
    [Space(10)]
    [Header("Survival Mode Data")]
    public Transform fpsPlayer;
    public Transform[] points;
    [Space(10)]
    [Header ("Story Mode Data")]
    public GameObject cutScenesCanvas;
    public Text objectiveTextBox;
    public GameObject miniMap;
    public GameObject miniMapObject;
    public GameObject jeep;
    public GameObject battery;
    public GameObject cutScene1;
    public GameObject girlMission;
    public GameObject fader;
    public GameObject objective6;
    public PlayerWeapons fpsPlayerWeapons;
    public GameObject finalCube;
    public GameObject gold3DObject;
    /// <summary>
    /// Every objective from 1 to 7 adds this amount, so finishing all seven adds 140 to goldBar.
    /// </summary>
    int gold = 20;
    [Header("Zombies Spawner")]
    [Space(10)]
    public GameObject spawner1;
    public GameObject spawner2;
    public GameObject spawner3;
    public GameObject spawner4;
    public GameObject spawner5;
    public GameObject spawner6;
    public GameObject spawner7;
    /// <summary>
    /// Cutscene number 1, 2 or 3; GirlBehaviour sets 2 and LastMission sets 3, and the skip button
    /// uses it to pick a handler.
    /// </summary>
    [HideInInspector] public int scene;
    public GameObject clip1;
    public GameObject clip2;
    public GameObject clip3;

    public GameObject canvasRef;

    void Awake()
    {
        if (isSurvival)
        {
        }
        else
        {
            instance = this;
            // The price label is the button's first child, and RegisterChestBox writes into it, so
            // this lookup must run before any box registers.
            btn_OpenChestBox.onClick.AddListener(OnOpenChestBox);
            txt_ChestPrice = btn_OpenChestBox.transform.GetChild(0).GetComponent<Text>();

        }
    }

    void Start()
    {
        // Gameplay UI stays hidden until clip 1 ends or is skipped; scene 1 routes the skip button
        // to CutScene1End.
        cutScenesCanvas.SetActive(true);
        clip1.SetActive(true);
        scene = 1;
        canvasRef.SetActive(false);
        clip1.GetComponent<UnityEngine.Video.VideoPlayer>().loopPointReached += CutScene1End;
    }
    /// <summary>
    /// Enables the first-person items, restores the gameplay canvas, moves the player to startPos
    /// and types the opening objective; spawner 1 starts 8 seconds later and the saved weapon is
    /// equipped. vp is never read, so the skip path passes null.
    /// </summary>
    public void CutScene1End(UnityEngine.Video.VideoPlayer vp)
    {
        for (int i = 0; i < CarToFPSSwitcher._instance.fpsItems.Length; i++)
        {
            CarToFPSSwitcher._instance.fpsItems[i].SetActive(true);
        }
        clip1.SetActive(false);
        canvasRef.SetActive(true);
        fpsPlayer.position = startPos.position;
        cutScenesCanvas.SetActive(false);
        StartCoroutine(TypeText(objectiveTextBox, "Go through city to rescue your daughter", "To refill your hunger and thirst find stuff to eat and drink..\n Find ammo for your gun first", 0.1f));
        Invoke("SpawnerStart", 8f);
        StartCoroutine(fpsPlayerWeapons.SelectWeapon(GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameSelectedWeapon), false, false));

        clip1.GetComponent<UnityEngine.Video.VideoPlayer>().loopPointReached -= CutScene1End;
    }
    public void SpawnerStart()
    {
        spawner1.SetActive(true);
    }
    /// <summary>
    /// Types message one character every timeOffset seconds, holds it 2 s, clears, types
    /// nextmessage the same way, holds 1 s and clears. Existing text is not cleared first. Example:
    /// "Objective Completed" has 19 characters, so at 0.1 it takes about 1.9 s to type.
    /// WaitForSeconds uses scaled time, so pausing halts typing.
    /// </summary>
    public IEnumerator TypeText(Text textComp, string message, string nextmessage, float timeOffset)
    {
        
        foreach (char s in message)
        {
            textComp.text += s;
            yield return new WaitForSeconds(timeOffset);
        }

        yield return new WaitForSeconds(2f);
        textComp.text = string.Empty;

        foreach (char s in nextmessage)
        {
            textComp.text += s;
            yield return new WaitForSeconds(timeOffset);
        }
        yield return new WaitForSeconds(1f);
        textComp.text = string.Empty;
    }

    public void Objective1Complete()
    {
      
        miniMapObject.SetActive(true);
        StartCoroutine(TypeText(objectiveTextBox, "Objective Completed", "Find the map which will give you the location about your objectives ", 0.1f));
        // GetInt returns 0 for a missing key, so the first award stores 20.
        PlayerPrefs.SetInt("goldBar", PlayerPrefs.GetInt("goldBar") + gold);
        spawner2.SetActive(true);
    }
    void DestroyTag()
    {
        Destroy(GameObject.FindGameObjectWithTag("TextPos").gameObject);
    }
    public void Objective2Complete()
    {

        StartCoroutine(TypeText(objectiveTextBox, "Objective Completed", "Go to the jeep", 0.1f));
        jeep.SetActive(true);
        spawner3.SetActive(true);
        PlayerPrefs.SetInt("goldBar", PlayerPrefs.GetInt("goldBar") + gold);
        IntegrationManager.Instance.AdsPlacement(eventcall.Interstitial);
        Analytics.CustomEvent("Mission 2 Completed");
        
    }
    /// <summary>
    /// This objective types no text itself; CarToFPSSwitcher starts the battery message after
    /// calling it.
    /// </summary>
    public void Objective3Complete()
    {
        spawner4.SetActive(true);
        PlayerPrefs.SetInt("goldBar", PlayerPrefs.GetInt("goldBar") + gold);
        IntegrationManager.Instance.AdsPlacement(eventcall.Interstitial);
        Analytics.CustomEvent("Mission 3 Completed");
      
    }
    public void Objective4Complete()
    {
        StartCoroutine(TypeText(objectiveTextBox, " Objective Completed", "Go to car and place the battery", 0.1f));
        spawner5.SetActive(true);
        PlayerPrefs.SetInt("goldBar", PlayerPrefs.GetInt("goldBar") + gold);
        IntegrationManager.Instance.AdsPlacement(eventcall.Interstitial);
        Analytics.CustomEvent("Mission 4 Completed");
    }
    public void Objective5Complete()
    {
        StartCoroutine(TypeText(objectiveTextBox, " Objective Completed", "Travel to airport, avoid zombies in your way", 0.1f));
        objective6.SetActive(true);
        spawner6.SetActive(true);
        PlayerPrefs.SetInt("goldBar", PlayerPrefs.GetInt("goldBar") + gold);
        IntegrationManager.Instance.AdsPlacement(eventcall.Interstitial);
        Analytics.CustomEvent("Mission 5 Completed");
    }
    public void Objective6Complete()
    {
        StartCoroutine(TypeText(objectiveTextBox, " Objective Completed", "Go inside and rescue your daughter", 0.1f));
        spawner7.SetActive(true);
        cutScene1.SetActive(true);
        PlayerPrefs.SetInt("goldBar", PlayerPrefs.GetInt("goldBar") + gold);
        IntegrationManager.Instance.AdsPlacement(eventcall.Interstitial);
        Analytics.CustomEvent("Mission 6 Completed");
    }
    /// <summary>
    /// Reached when the second cutscene ends; it stops spawner 7, which objective 6 started, and
    /// shows finalCube.
    /// </summary>
    public void Objective7Complete()
    {
        jeep.SetActive(false);
        StartCoroutine(TypeText(objectiveTextBox, " Objective Completed", "Run to the safe zone", 0.1f));
        spawner7.SetActive(false);
        PlayerPrefs.SetInt("goldBar", PlayerPrefs.GetInt("goldBar") + gold);
        IntegrationManager.Instance.AdsPlacement(eventcall.Interstitial);
        finalCube.SetActive(true);
        Analytics.CustomEvent("Mission 7 Completed");
    }
    [SerializeField]
    private Button btn_OpenChestBox;
    private ChestBox currentChestBox;
    private Text txt_ChestPrice;
    public GameObject notCash;
    /// <summary>
    /// Only the latest box is kept. Example: openPrice 50 gives "Open Mystery Box" with "[cost:
    /// 50]" on the next line.
    /// </summary>
    public void RegisterChestBox(ChestBox box)
    {
        currentChestBox = box;
        txt_ChestPrice.text = "Open Mystery Box \n[cost: " + box.openPrice + "]";
        btn_OpenChestBox.gameObject.SetActive(true);
    }

    /// <summary>
    /// The argument is not compared with currentChestBox, so any call clears the current box and
    /// hides the button.
    /// </summary>
    public void UnRegisterChestBox(ChestBox box)
    {
        currentChestBox = null;
        btn_OpenChestBox.gameObject.SetActive(false);
        txt_ChestPrice.text = string.Empty;
    }

    /// <summary>
    /// A destroyed ChestBox tests as false, so it is skipped; ResponOnOpen is handed to OpenBox to
    /// hide the button.
    /// </summary>
    public void OnOpenChestBox()
    {
        Debug.Log("onOpen");
        if (currentChestBox)
        {
            Debug.Log("havingBox");
            currentChestBox.OpenBox(ResponOnOpen);
            Analytics.CustomEvent("LootBox Open");
        }
    }
    /// <summary>
    /// Each call schedules its own DelayCash, so overlapping calls hide the panel 3 s after the
    /// first one.
    /// </summary>
    public void NotEnoughCash()
    {
        notCash.SetActive(true);
        Invoke("DelayCash", 3f);
    }
    void DelayCash()
    {
        notCash.SetActive(false);
    }
    void ResponOnOpen()
    {
        btn_OpenChestBox.gameObject.SetActive(false);
    }

    public void InitCashInHand()
    {
        UIController.instance.cashText.text = GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameCashKey).ToString();
    }
    /// <summary>
    /// Skipping a cutscene runs its end logic, as the end of its clip does.
    /// </summary>
    public void OnClickSkipBtn()
    {
        if (scene == 1)
        {
            clip1.SetActive(false);
            CutScene1End(null);
        }
        else if (scene == 2)
        {
            clip2.SetActive(false);
            FindObjectOfType<GirlBehaviour>().CutScene2Actions(null);
        }
        else if (scene ==3)
        {
            clip3.SetActive(false);
            FindObjectOfType<LastMission>().OnEnd(null);
        }
        // Each handler hides this canvas too; this line also covers a scene value matching no
        // branch.
        cutScenesCanvas.SetActive(false);
    }
}
