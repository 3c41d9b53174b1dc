/// <summary>
/// The story's seven objectives, in order.
/// </summary>
public enum ObjectiveItems
{
    FindAmmo1,
    FindMap2,
    GoToCar3,
    FindKey4,
    GoToAirport5,
    RescueDaughter6,
    GoToStartPoint7
}
