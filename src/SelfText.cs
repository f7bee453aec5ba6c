/*
 * Updates a Text's content and chooses its font size from the first checkFont entry whose maxSize
 * covers the text length.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


[RequireComponent(typeof(Text))]
public class SelfText : MonoBehaviour {
    public List<FontSizeClass> checkFont;
    Text m_Component;
    
    public void Awake()
    {
        m_Component = GetComponent<Text>();
    }

    public void OnTextChanged(System.String t)
    {
        m_Component.text = t;
        foreach (FontSizeClass o in checkFont)
        {
            // Example: entries {10, 40} and {20, 30} give size 30 for 13 characters; text longer
            // than every maxSize leaves the size unchanged.
            if (o.maxSize >= t.Length)
            {
                m_Component.fontSize = o.font;
                break;
            }
        }
    }
}

[System.Serializable]
public class FontSizeClass
{
    public int maxSize;
    public int font;
}
