using UnityEngine;

public class WeaponStats : MonoBehaviour 
{
	public float weaponDamage;
	public float upgradeRate;
	public float fireRate;
	
	void Start()
	{
		// An unset "fireRate" reads as 0, so damage is seeded only while no fire rate is saved.
		if(PlayerPrefs.GetFloat("fireRate") == 0)
		{
			SetWeaponPreferences();
		}
	}

	public void SetWeaponPreferences()
	{
		PlayerPrefs.SetFloat("WeaponDamage" + transform.name, weaponDamage);
		PlayerPrefs.Save();
		GetWeaponDetails();
	}

	public void GetWeaponDetails()
	{
		weaponDamage=PlayerPrefs.GetFloat("WeaponDamage" + transform.name);
	}
	
	
}
