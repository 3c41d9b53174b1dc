/*
 * When the Player enters, hides gameplay UI, fades and plays the second cutscene. When that clip
 * ends, or the skip button calls it, CutScene2Actions restores the UI, activates the girl mission
 * and completes objective 7.
 */
using UnityEngine;

public class GirlBehaviour : MonoBehaviour
{
    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            GameController.instance.canvasRef.SetActive(false);
            GameController.instance.fader.SetActive(true);
            GameController.instance.fader.GetComponent<Animator>().Play("FaderAnim");
            GameController.instance.clip2.SetActive(true);
            // Scene 2 makes GameController's skip button call CutScene2Actions.
            GameController.instance.scene = 2;
            GameController.instance.cutScenesCanvas.SetActive(true);
            // Re-entering before the clip ends must not subscribe the handler twice.
            GameController.instance.clip2.GetComponent<UnityEngine.Video.VideoPlayer>().loopPointReached -= CutScene2Actions;
            GameController.instance.clip2.GetComponent<UnityEngine.Video.VideoPlayer>().loopPointReached += CutScene2Actions;
          
        }

    }
    public void CutScene2Actions(UnityEngine.Video.VideoPlayer vp)
    {
        GameController.instance.canvasRef.SetActive(true);
        GameController.instance.cutScene1.SetActive(false);
        GameController.instance.clip2.SetActive(false);
        GameController.instance.girlMission.SetActive(true);
        GameController.instance.cutScenesCanvas.SetActive(false);
        GameController.instance.Objective7Complete();
        // Removing the handler keeps a later end event from completing objective 7 a second time.
        GameController.instance.clip2.GetComponent<UnityEngine.Video.VideoPlayer>().loopPointReached -= CutScene2Actions;

    }
}
