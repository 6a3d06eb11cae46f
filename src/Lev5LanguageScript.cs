/*
 * On Awake, fills a UI Text and/or a TextMesh on this object with the translation for each key
 * that is not empty.
 */
using UnityEngine;

public class Lev5LanguageScript : MonoBehaviour {
	
	public string UiTextKey = string.Empty;
	public string UiTextMeshKey = string.Empty;
	
	public void Awake()
	{
		if (UiTextKey != string.Empty)
		{
			GetComponent<UnityEngine.UI.Text>().text = Lev5UtilityScript.Get_Translation_Value(UiTextKey);
		}
		if (UiTextMeshKey != string.Empty)
			
		{
			GetComponent<TextMesh>().text = Lev5UtilityScript.Get_Translation_Value(UiTextMeshKey);
		}
	}
}
