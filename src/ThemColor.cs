/*
 * Holds a palette and applies the entry for a given index to listed images and texts. The colour
 * is kept in a static field that GetCurColor returns to other scripts, such as StoreItem.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ThemColor : MonoBehaviour {

    public List<Color> m_Color = new List<Color>();
    public List<Image> m_Image = new List<Image>();
    public List<Text>  m_Text = new List<Text>();

    /// <summary>
    /// Default Color is all zeros, so GetCurColor returns transparent black until SetColor has run.
    /// </summary>
    private static Color _Color;

    void Awake()
    {
    }

    public void SetColor(int index)
    {
        Color col =  new Color(1.0f, 1.0f, 1.0f);
        // With an empty palette white is used; otherwise the index wraps, so index 7 with 3
        // colours picks entry 1.
        if(m_Color.Count == 1)
        {
            col = m_Color [0];
        }
        else if(m_Color.Count > 1)
        {
            col = m_Color [index % m_Color.Count];
        }

        for (int i = 0; i < m_Image.Count; i++)
        {
            // Every image except the last gets all four channels scaled by 1.25; the last gets the
            // colour unchanged.
            if (i < (m_Image.Count - 1))
            {

                m_Image[i].color = col * 1.25f;
            }
            else
            {
                m_Image[i].color = col;
            }
        }

        _Color = col;
        SetTextColor(col);

    }

    void SetTextColor(Color col)
    {
        for(int i = 0; i < m_Text.Count; i++)
        {
            m_Text[i].color = col;
        }
    }

    public static Color GetCurColor()
    {
        return _Color;
    }
}
