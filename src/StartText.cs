/*
 * Shows two timed intro sprites on this object's SpriteRenderer and then removes itself. Sprite 0
 * appears from 1.5 s to 4.5 s and sprite 1 from 5 s to 8 s, with the renderer hidden in between.
 * Each message has a delay timer and a display timer, and all of them advance from Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartText : MonoBehaviour {

    /// <summary>
    /// Needs at least two entries: index 0 is set in Start, and index 1 is set from the second
    /// message onwards.
    /// </summary>
    public List<Sprite> m_textSprites = new List<Sprite>();
    SpriteRenderer m_spriteRenderer;

    // Text for text 1.
    bool m_displayText1;
    float m_textTimer1;
    float m_textTime1 = 1.5f; // In seconds
    float m_textTimer1_1;
    float m_textTime1_1 = 3.0f; // In seconds

    // Text for text 2.
    bool m_displayText2;
    float m_textTimer2;
    float m_textTime2 = 5.0f; // In seconds
    float m_textTimer2_2;
    float m_textTime2_2 = 3.0f; // In seconds

    void Awake()
    {
        m_spriteRenderer = GetComponent<SpriteRenderer>();
    }

	// Use this for initialization
	void Start ()
    {
        m_spriteRenderer.sprite = m_textSprites[0];
        m_spriteRenderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (m_textTimer1 < m_textTime1)
        {
            m_textTimer1 += Time.deltaTime;
        }
        else
        {
            m_displayText1 = true;
        }

        if (m_displayText1)
        {
            m_spriteRenderer.enabled = true;

            if (m_textTimer1_1 < m_textTime1_1)
            {
                m_textTimer1_1 += Time.deltaTime;
            }
            else
            {
                m_spriteRenderer.enabled = false;
            }
        }

        if (m_textTimer2 < m_textTime2)
        {
            m_textTimer2 += Time.deltaTime;
        }
        else
        {
            m_displayText2 = true;
        }

        // This block runs after the first, whose finished state disables the renderer every frame,
        // so the enable here is what keeps the second sprite visible.
        if (m_displayText2)
        {
            m_spriteRenderer.enabled = true;
            m_spriteRenderer.sprite = m_textSprites[1];

            if (m_textTimer2_2 < m_textTime2_2)
            {
                m_textTimer2_2 += Time.deltaTime;
            }
            else
            {
                m_spriteRenderer.enabled = false;
                // Destroys only this component, leaving the GameObject and its now-disabled
                // renderer in place.
                Destroy(this);
            }
        }
	}
}
