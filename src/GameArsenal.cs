using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Holds the text fields for the weapon stats panel. No values are assigned yet.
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
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
