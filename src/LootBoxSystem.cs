using UnityEngine;

public class LootBoxSystem : MonoBehaviour
{
    public GameObject[] giftItems;
    public int amountToOpen;

    /// <summary>
    /// Any collider entering reveals the first child and writes the price on the child TextMesh.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        transform.GetChild(0).gameObject.SetActive(true);
        gameObject.GetComponentInChildren<TextMesh>().text = amountToOpen.ToString();
    }
    public void UI()
    {
        
    }
    
    public void OnOpen()
    {
        // With an int range, the upper bound is excluded, so the index is 0 to Length-1. An empty
        // array throws.
        int itemNumber = Random.Range(0, giftItems.Length);
        giftItems[itemNumber].SetActive(true);
    }
}
