using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Holds the text fields for the weapon stats panel, which show the current weapon.
/// </summary>
public class GameArsenal : MonoBehaviour
{
    [SerializeField]
    private Text txt_WeaponName;
    [SerializeField]
    private Text txt_TotalWeponUpgradeCount;
    [SerializeField]
    private Text txt_CurrentWeaponUpgradeCount;
    [SerializeField]
    private Text txt_CurrentWeaponDamage;
    [SerializeField]
    private Text txt_MaxWeaponDamage;
    [SerializeField]
    private Text txt_WeaponAccuracy;
    [SerializeField]
    private Text txt_WeaponRange;
    [SerializeField]
    private Text txt_WeaponMagazine;

    private GameWeaponItem currentWeapon;
    /// <summary>
    /// Makes the weapon current and shows its stats. Nothing records upgrades bought, so the current
    /// upgrade count is 0 and the current damage is the default damage.
    /// </summary>
    public void ShowWeapon(GameWeaponItem weapon, string weaponName, int upgradesCount, int defaultDamage, int maxDamage, int accuracy, int range, int magazine)
    {
        currentWeapon = weapon;
        txt_WeaponName.text = weaponName;
        txt_TotalWeponUpgradeCount.text = upgradesCount.ToString();
        txt_CurrentWeaponUpgradeCount.text = "0";
        txt_CurrentWeaponDamage.text = defaultDamage.ToString();
        txt_MaxWeaponDamage.text = maxDamage.ToString();
        txt_WeaponAccuracy.text = accuracy.ToString();
        txt_WeaponRange.text = range.ToString();
        txt_WeaponMagazine.text = magazine.ToString();
    }
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
