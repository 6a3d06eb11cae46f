/*
 * Writes a fixed version into the assigned Text when the object starts, displayed as "ver. 1.7".
 */
using UnityEngine;

using UnityEngine.UI;

public class Lev5VersionScript : MonoBehaviour {

	private const string CurrentVersion = "1.7";
	
	// public
	public Text VersionTextUI;

	// Use this for initialization
	void Start () {
	
		VersionTextUI.text = string.Format("ver. {0}", GetVersion());
		
	}

	public string GetVersion()
	{
		return CurrentVersion;
	}

}
