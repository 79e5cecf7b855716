using UnityEngine;

public class WeaponStats : MonoBehaviour 
{
	public float weaponDamage;
	public float upgradeRate;
	public float fireRate;
	
	void Awake()
	{
		// An unset damage reads as 0, so damage is seeded only while none is saved; else the saved
		// one is loaded. Awake runs when the weapon is first activated, before ActivateWeapon saves it.
		if(PlayerPrefs.GetFloat("WeaponDamage" + transform.name) == 0)
		{
			SetWeaponPreferences();
		}
		else
		{
			GetWeaponDetails();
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
