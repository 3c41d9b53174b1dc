/*
 * While a Player-tagged collider stays in this trigger the switcher shows the enter button, and
 * any leaving collider hides it.
 */
using UnityEngine;

public class CarDoorScript : MonoBehaviour
{
    public void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            CarToFPSSwitcher._instance.OnTriggerStayFn();
        }
    }
    public void OnTriggerExit(Collider col)
    {
        CarToFPSSwitcher._instance.OnTriggerExitFn();

    }
}
