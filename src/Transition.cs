/*
 * Fades an Image's material colour toward a target, moving 4% of the remaining gap each frame.
 * Start sets it to black and fades toward clear. FadeTo retargets from the current colour, and
 * GetColour lets callers wait for a fade. Example: alpha 1 falls to about 0.09 after 60 frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class Transition : MonoBehaviour {

    private Image m_image;

    private Color m_fadeColour;
    private bool m_fadeToColour;

    void Awake()
    {
        m_image = GetComponent<Image>();
    }

	// Use this for initialization
	void Start ()
    {
        m_image.material.color = Color.black;
        FadeTo(Color.clear);
	}
	
	// Update is called once per frame
	void Update () {
        if (m_fadeToColour)
        {
            m_image.material.color = Color.Lerp(m_image.material.color, m_fadeColour, 0.04f);

            if (m_image.material.color == m_fadeColour)
            {
                m_fadeToColour = false;
            }
        }
	}

    public void FadeTo(Color a_colour)
    {
        m_fadeColour = a_colour;
        m_fadeToColour = true;
    }

    public Color GetColour()
    {
        return m_image.material.color;
    }
}
