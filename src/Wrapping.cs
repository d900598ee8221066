using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// TextMesh has no automatic line breaks, so a text object that may get a long translation carries
/// this and TextController111 re-flows the text after writing it.
/// </summary>
public class Wrapping : MonoBehaviour
{
    public int maxCharactersInLine = 24;

    /// <summary>
    /// Breaks between words so no line is longer than maxCharactersInLine. Existing line breaks
    /// stay. A word longer than a line is cut, which is also how text without spaces (Chinese,
    /// Japanese) is broken.
    /// </summary>
    public void WrapText()
    {
        TextMesh textMesh = GetComponent<TextMesh>();
        if (textMesh == null || string.IsNullOrEmpty(textMesh.text))
        {
            return;
        }
        List<string> lines = new List<string>();
        foreach (string paragraph in textMesh.text.Split('\n'))
        {
            string currentLine = string.Empty;
            foreach (string wordInText in paragraph.Split(' '))
            {
                string word = wordInText;
                while (word.Length > maxCharactersInLine)
                {
                    if (currentLine.Length > 0)
                    {
                        lines.Add(currentLine);
                        currentLine = string.Empty;
                    }
                    lines.Add(word.Substring(0, maxCharactersInLine));
                    word = word.Substring(maxCharactersInLine);
                }
                if (currentLine.Length == 0)
                {
                    currentLine = word;
                }
                else if (currentLine.Length + 1 + word.Length <= maxCharactersInLine)
                {
                    currentLine += " " + word;
                }
                else
                {
                    lines.Add(currentLine);
                    currentLine = word;
                }
            }
            lines.Add(currentLine);
        }
        textMesh.text = string.Join("\n", lines);
    }
}
