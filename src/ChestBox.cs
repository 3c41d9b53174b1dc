using UnityEngine;

/// <summary>
/// The mystery box: the Player in its trigger can pay openPrice from the saved cash to get one of
/// its gift items at random.
/// </summary>
public class ChestBox : MonoBehaviour
{
    public GameObject[] giftItems;
    public int openPrice;

    /// <summary>
    /// Any collider entering reveals the first child and writes the price on the child TextMesh.
    /// The Player entering also registers the box with GameController, and leaving unregisters it.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        transform.GetChild(0).gameObject.SetActive(true);
        gameObject.GetComponentInChildren<TextMesh>().text = openPrice.ToString();
        if (col.gameObject.tag == "Player")
        {
            GameController.instance.RegisterChestBox(this);
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            GameController.instance.UnRegisterChestBox(this);
        }
    }
    /// <summary>
    /// With enough saved cash, pays openPrice, shows a gift and calls onOpened. Without, it shows
    /// the not-enough-cash notice and pays nothing.
    /// </summary>
    public void OpenBox(System.Action onOpened)
    {
        int cash = GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameCashKey);
        if (cash >= openPrice)
        {
            PlayerPrefs.SetInt(GameConfiguration.gameCashKey, cash - openPrice);
            GameController.instance.InitCashInHand();
            OnOpen();
            onOpened();
        }
        else
        {
            GameController.instance.NotEnoughCash();
        }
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
