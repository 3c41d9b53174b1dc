using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Instance holds whichever PickableItems woke last. Start branches on the objective but no case
/// does anything yet.
/// </summary>
public class PickableItems : MonoBehaviour
{
    public static PickableItems instance;
    public ObjectiveItems objective;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        switch (objective)
        {
            case ObjectiveItems.FindAmmo1:
                break;
            case ObjectiveItems.FindMap2:
                break;
            case ObjectiveItems.GoToCar3:
                break;
            case ObjectiveItems.FindKey4:
                break;
            case ObjectiveItems.GoToAirport5:
                break;
            case ObjectiveItems.RescueDaughter6:
                break;
            case ObjectiveItems.GoToStartPoint7:
                break;
        }
    }
}
