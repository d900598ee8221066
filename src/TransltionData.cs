/*
 * Loads the Translations text resource into a table indexed by text code and column.
 * TextController111 reads it with the language id as the column.
 */
using UnityEngine;

public class TransltionData : MonoBehaviour 
{
	public string[,] translationsArray;
	void Awake()
	{
		TextAsset file = Resources.Load<TextAsset>("Translations/Translations");
		string fileString = file.ToString();
		string[] lineByLine = fileString.Split(new[] {"\r\n", "\n"}, System.StringSplitOptions.None);
		translationsArray = new string[1999, 30];
		foreach (string line in lineByLine)
		{
			if (line != null && line != string.Empty && line.Length > 3)
			{
				string[] partsByWords = line.Split(new []{"##"}, System.StringSplitOptions.None);
				int number;
				int.TryParse(partsByWords[0], out number);
				int wordCounter = 0;
				// Each line is an id followed by fields split by ##. Only ids 101 to 1998 are
				// kept; an unparsable id becomes 0 and is skipped. Field k goes to column k plus
				// 7, so the first field lands in column 8 and at most 22 fields fit within the 30
				// columns. A literal backslash-n in a field becomes a newline.
				if (number > 100 && number <1999)
				{
					foreach (string word in partsByWords)
					{
						if (wordCounter > 0)
						{
							int realWordColoumn = wordCounter + 7;
							string realWord = word;
							realWord = realWord.Replace("\\n", "\n");
							translationsArray[number, realWordColoumn] = realWord;
						}
						wordCounter ++;
					}
				}
			}
		}
	}

	/// <summary>
	/// Searches column 8 across every id and returns the last match, or 1160 when nothing matches.
	/// </summary>
	public int GetIDBasedOnThisName(string name)
	{
		int IDBasedOnThisName = 1160;
		for (int i = 0; i<1999; i++)
		{
			if (translationsArray[i,8] == name)
			{
				IDBasedOnThisName = i;
			}
		}
		return IDBasedOnThisName;
	}

}
