/*
 * After a two-second wait, moves the Text colour 0.5% toward transparent black each frame. At 60
 * fps the alpha is about 0.74 after one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextFade : MonoBehaviour {

    private float m_timer;
    private float m_timeToFade = 2.0f;

	// Update is called once per frame
	void Update ()
    {
        if (m_timer < m_timeToFade)
        {
            m_timer += Time.deltaTime;
        }
        else
        {
            GetComponent<Text>().color = Color.Lerp(GetComponent<Text>().color, Color.clear, 0.005f);
        }
	}
}
