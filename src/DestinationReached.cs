/*
 * Completes objective 6 when the Player is inside, then disables the BoxCollider so later frames
 * do not complete it again.
 */
using UnityEngine;

public class DestinationReached : MonoBehaviour
{
    public void OnTriggerStay(Collider col)
    {
        Debug.Log("hiiiiiii");
        if (col.gameObject.tag == "Player")
        {
            Debug.Log("faaa");
            GameController.instance.Objective6Complete();
            GetComponent<BoxCollider>().enabled = false;
            Destroy(GameController.instance.objective6);

        }
    }
}
