/*
 * Fills a panel with copies of the upgrade item prefab; Start builds five.
 */
using UnityEngine;
using UnityEngine.UI;
public class WeaponUpgradesPanel : MonoBehaviour
{
    [SerializeField]
    private Transform pnl_ParentObj;
    [SerializeField]
    private GameObject upgradeItem;

    // Use this for initialization
    void Start ()
    {
        InitWeaponUpgraeScreen( 5, null);
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    public void InitWeaponUpgraeScreen(int count,Sprite weapon)
    {
        // Appends count items without removing earlier ones, so each call adds more.
        for (int i = 0; i < count; i++)
        {
            GameObject G = Instantiate(upgradeItem);
            // False keeps the prefab's local layout under the parent.
            G.transform.SetParent(pnl_ParentObj, false);
        }
    }
}
