using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Instance holds whichever PickableItems woke last. When the Player touches the item, it completes
/// its objective and is gone. The other objectives are completed by their own scripts.
/// </summary>
public class PickableItems : MonoBehaviour
{
    public static PickableItems instance;
    public ObjectiveItems objective;

    private void Awake()
    {
        instance = this;
    }
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag != "Player")
        {
            return;
        }
        switch (objective)
        {
            case ObjectiveItems.FindAmmo1:
                GameController.instance.Objective1Complete();
                break;
            case ObjectiveItems.FindMap2:
                GameController.instance.miniMap.SetActive(true);
                GameController.instance.Objective2Complete();
                break;
            case ObjectiveItems.GoToCar3:
                break;
            case ObjectiveItems.FindKey4:
                CarToFPSSwitcher._instance.isBatteryFound = true;
                GameController.instance.Objective4Complete();
                break;
            case ObjectiveItems.GoToAirport5:
                break;
            case ObjectiveItems.RescueDaughter6:
                break;
            case ObjectiveItems.GoToStartPoint7:
                break;
        }
        Destroy(gameObject);
    }
}
