/*
 * Runs a 180-second level countdown shown in a UI Text, and shows the pause panel while the player
 * reports paused. When time runs out it fades the screen to black through Transition and loads
 * scene 1 once the fade has reached black. The countdown runs only while the game is unpaused and
 * ContinueTimer has not switched it off.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {

    private Transition m_transition;

    PlayerMove m_player;
    private GameObject m_pauseMenuPanel;

    private float m_levelTimer = 180.0f;
    private Text m_timeLeftUI;
    private bool m_continueTime = true;

    void Awake()
    {
        m_transition = GameObject.Find("FadeObject").GetComponent<Transition>();
        m_player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMove>();
        m_pauseMenuPanel = GameObject.Find("PauseMenuPanel");
        m_timeLeftUI = GameObject.Find("TimeLeft").GetComponent<Text>();
    }

	// Use this for initialization
	void Start ()
    {
        m_pauseMenuPanel.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (m_player.GetPaused())
        {
            m_pauseMenuPanel.SetActive(true);
        }
        else
        {
            if (m_pauseMenuPanel.activeSelf)
            {
                m_pauseMenuPanel.SetActive(false);
            }

            if (m_levelTimer > 0.0f && m_continueTime)
            {
                m_levelTimer -= Time.deltaTime;
            }

            // At zero the timer is clamped and counting stops. FadeTo is then re-issued every
            // frame, which only sets the same target again, and the load waits until the fade
            // colour equals black.
            if (m_levelTimer <= 0.0f)
            {
                m_continueTime = false;
                m_levelTimer = 0.0f;

                m_transition.FadeTo(Color.black);
                if (m_transition.GetColour() == Color.black)
                {
                    Application.LoadLevel(1);
                }
            }
        }

        // Written even while paused. "f0" rounds to whole seconds, so 179.6 shows as 180.
        m_timeLeftUI.text = "Time left:\n" + m_levelTimer.ToString("f0");
	}

    public void ContinueTimer(bool a_continueTime)
    {
        m_continueTime = a_continueTime;
    }

    public void Continue()
    {
        m_player.SetPaused(false);
    }

    public void BackToMenu()
    {
        Application.LoadLevel(0);
    }
}
