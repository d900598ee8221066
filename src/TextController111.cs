/*
 * Shows the translation of textCode in the player's language on this TextMesh, then rewraps it if
 * a Wrapping component is present. Both the translation table and the game data are found through
 * the object named GameManager.
 */
using UnityEngine;

public class TextController111 : MonoBehaviour 
{
	TransltionData translationData;
	private TextMesh thisTextMesh;
	public int textCode;
	GameAndCharacterData gameAndCharacterData = null;
	void Awake()
	{	
		translationData = GameObject.Find("GameManager").GetComponent<TransltionData>();
		thisTextMesh = GetComponent<TextMesh>();
	}
	
	void Start()
	{
		gameAndCharacterData = GameObject.Find("GameManager").GetComponent<MenuManager>().gameAndCharacterData;
		ShowTranslatedText();
		
	}

	/// <summary>
	/// On first enable this runs before Start, while gameAndCharacterData is still null, so only
	/// the wrap happens. Later enables refresh the text for the current language.
	/// </summary>
	void OnEnable()
	{
		ShowTranslatedText();
	}
	void ShowTranslatedText()
	{
		if 
		(
			gameAndCharacterData != null 
			&& 
			translationData != null 
			&& 
			translationData.translationsArray != null
		)
		{
		
			int languageID = gameAndCharacterData.languageID;

			string translationForText = translationData.translationsArray[textCode, languageID];
			thisTextMesh.text = translationForText;
		}
		if (GetComponent<Wrapping>() != null)
		{
			GetComponent<Wrapping>().WrapText();
		}
	}
}
