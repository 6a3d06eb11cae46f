/*
 * Colours one achievement tile on start. The icon sprite's lower-cased name picks a green, orange
 * or red tint. A PlayerPrefs flag made of "PowerUp_" plus that name then decides the look: either
 * the tile shows that tint with its lock hidden, or tile and icon turn grey with the lock shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lev5AchievementScript : MonoBehaviour {
	
	public GameObject LockSprite;
	public GameObject IconSprite;
	
	private Color GreenColor;
	private Color OrangeColor;
	private Color RedColor;
	private Color LockedColor;
	
	// Use this for initialization
	void Start () {
		
		// These four flags are written as "Y" before the lookup below, so the shield, clock,
		// shuttle and nopoints tiles always show as unlocked.
		PlayerPrefs.SetString("PowerUp_lev5icons_shield","Y");
		PlayerPrefs.SetString("PowerUp_lev5icons_clock","Y");
		PlayerPrefs.SetString("PowerUp_lev5icons_shuttle","Y");
		PlayerPrefs.SetString("PowerUp_lev5icons_nopoints","Y");
		
		GreenColor = Lev5UtilityScript.ConvertColor(124,201,124,255);
		OrangeColor = Lev5UtilityScript.ConvertColor(253,191,128,255);
		RedColor = Lev5UtilityScript.ConvertColor(238,68,68,255);
		LockedColor = Lev5UtilityScript.ConvertColor(148,148,148,255);
		
		
		Color IconColor;
		string IconSpriteName = IconSprite.gameObject.GetComponent<Image>().sprite.name.ToLower();
		
		// Green is the default, so unlisted names and the cases that only break stay green.
		IconColor = GreenColor;
		switch(IconSpriteName)
		{
		case "lev5icons_shield":
			break;
		case "lev5icons_shuttle":
			IconColor = OrangeColor;
			break;
		
		case "lev5icons_clock":
			break;
		
		case "lev5icons_lock":
			IconColor = OrangeColor;
			break;
		
		case "lev5icons_point":
			break;
		
		case "lev5icons_trafficlight":
			break;
		
		case "lev5icons_cloud":
			IconColor = OrangeColor;
			break;
		
		case "lev5icons_flag":
			break;
		
		case "lev5icons_signs":
			IconColor = RedColor;
			break;
			
		case "lev5icons_bolt":
			break;
			
		case "lev5icons_nopoints":
			IconColor = RedColor;
			break;
			
		case "lev5icons_dead":
			IconColor = RedColor;
			break;
			
		case "lev5icons_nopoints10":
			IconColor = RedColor;
			break;
		}
		
		// A missing key reads as "N", which leaves the tile locked.
		string PlayerPref_value = PlayerPrefs.GetString("PowerUp_" + IconSpriteName,"N");
		if(PlayerPref_value == "Y")
		{
			LockSprite.SetActive(false);
			gameObject.GetComponent<Image>().color = IconColor;
		}
		else
		{
			gameObject.GetComponent<Image>().color = LockedColor;
			
			IconSprite.gameObject.GetComponent<Image>().color = LockedColor;
			LockSprite.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
