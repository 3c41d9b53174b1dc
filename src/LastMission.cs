/*
 * When the Player enters, plays the third cutscene; its end or the skip button calls OnEnd, which
 * restores the canvas and shows the game-complete panel.
 */
using UnityEngine;
using UnityEngine.Analytics;
public class LastMission : MonoBehaviour
{
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            GameController.instance.canvasRef.SetActive(false);
            GameController.instance.clip3.SetActive(true);
            GameController.instance.scene = 3;
            GameController.instance.cutScenesCanvas.SetActive(true);
            // Removing before adding leaves exactly one subscription when the Player enters again
            // before the clip ends.
            GameController.instance.clip3.GetComponent<UnityEngine.Video.VideoPlayer>().loopPointReached -= OnEnd;
            GameController.instance.clip3.GetComponent<UnityEngine.Video.VideoPlayer>().loopPointReached += OnEnd;
            
        }
    }
    public void OnEnd(UnityEngine.Video.VideoPlayer vp)
    {
        GameController.instance.canvasRef.SetActive(true);
        GameController.instance.clip3.SetActive(false);
        UIController.instance.gameCompletePanel.SetActive(true);
        GameController.instance.cutScenesCanvas.SetActive(false);
        // The ad and analytics event run only when an IntegrationManager exists, while the panel
        // shows either way.
        if(IntegrationManager.Instance)
        {
            IntegrationManager.Instance.AdsPlacement(eventcall.Publishing_screen);
            Analytics.CustomEvent("Game Final Mission Completed");
        }
        GameController.instance.clip3.GetComponent<UnityEngine.Video.VideoPlayer>().loopPointReached -= OnEnd;

    }
}
