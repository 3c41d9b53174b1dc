/*
 * Holds one weapon's Inspector stats; clicking its upgrades button sends them, with this item, to
 * the GameArsenal panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameWeaponItem : MonoBehaviour
{
    [SerializeField]
    private string weaponName;
    [SerializeField]
    private int weaponUpgradesCount;
    [SerializeField]
    private int weaponDefaultDamage;
    [SerializeField]
    private int weaponMaxDamage;
    [SerializeField]
    private int weaponAccuracy;
    [SerializeField]
    private int weaponRange;
    [SerializeField]
    private int weaponMagazine;
    [SerializeField]
    private Sprite spr_WeaponSprite;

    [SerializeField]
    private Button btn_Upgrades;

    void Awake()
    {
        // Registered in Awake so the listener exists before any click, once per item.
        btn_Upgrades.onClick.AddListener(OnWeaponUpgrades);
    }
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    void OnWeaponUpgrades()
    {
        // The arsenal is looked up on every click, and the first one found receives the stats.
        FindObjectOfType<GameArsenal>().ShowWeapon(this, weaponName, weaponUpgradesCount, weaponDefaultDamage, weaponMaxDamage, weaponAccuracy, weaponRange, weaponMagazine);

    }
}
