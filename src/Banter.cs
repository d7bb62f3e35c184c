/*
 * Shows a speech animation with a sound whenever this object's trigger is entered by tagged
 * colliders, plus a one-off intro message. Trigger entries enable the Animator and jump to a named
 * state. Update keeps the SpriteRenderer visible while the Animator is enabled, and switches both
 * off once m_speechTimer passes m_speechTime. Each entry resets that timer, so a fresh line gets
 * the full three seconds. Dead ends step through seven taunts in a fixed cycle, while broken
 * ladders and the exit have one line each.
 */
using UnityEngine;
using System.Collections.Generic;

public class Banter : MonoBehaviour {

    /// <summary>
    /// Index 0 holds the intro sprite shown after the start delay, so the list needs at least one
    /// entry.
    /// </summary>
    public List<Sprite> m_eventText = new List<Sprite>();

    /// <summary>
    /// Cycles from 0 to 6 and picks which dead-end line plays. After the seventh line it wraps back
    /// to 0.
    /// </summary>
    private int m_tauntCount; // Amount of times the player has hit a dead end

    /// <summary>
    /// Time the current line has been visible. It only advances while the Animator is enabled.
    /// </summary>
    private float m_speechTimer;
    private float m_speechTime = 3.0f; // In seconds

    private Animator m_animator;
    private SpriteRenderer m_renderer;

    private bool m_started;

    /// <summary>
    /// Intro state: m_textTimer1 counts up to the 10 s delay, then m_textTimer1_1 counts the 2.5 s
    /// that the intro sprite stays up.
    /// </summary>
    private bool m_displayText1;
    private float m_textTimer1;
    private float m_textTime1 = 10.0f; // In seconds
    private float m_textTimer1_1;
    private float m_textTime1_1 = 2.5f; // In seconds
    
    private int m_chooseSound;
    /// <summary>
    /// Filled in Awake from the first twelve children, so the object needs at least twelve
    /// children, each with an AudioSource.
    /// </summary>
    private AudioSource[] m_sounds = new AudioSource[12];

    void Awake()
    {
        m_animator = GetComponent<Animator>();
        m_renderer = GetComponent<SpriteRenderer>();

        for (int i = 0; i < m_sounds.Length; ++i )
        {
            m_sounds[i] = transform.GetChild(i).GetComponent<AudioSource>();
        }
    }

	// Use this for initialization
	void Start ()
    {
        // Both start off. An enabled Animator is the signal that a line is playing, and Update
        // derives the renderer's visibility from it.
        m_animator.enabled = false;
        m_renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (m_animator.enabled)
        {
            m_renderer.enabled = true;

            m_speechTimer += Time.deltaTime;
        }
        else
        {
             m_renderer.enabled = false;
        }

        // Example: with the default 3 s, a line started at t=5 s hides on the first frame after
        // t=8 s. The timer is zeroed so the next line starts clean.
        if (m_speechTimer > m_speechTime)
        {
            m_animator.enabled = false;
            m_speechTimer = 0.0f;
        }

        // The intro runs after the speech block, so in these frames its renderer.enabled = true
        // wins over the disable above. Example: sound 0 plays and the sprite appears once 10 s
        // have passed, then it hides about 2.5 s later, and m_started shuts this block off for
        // good.
        if (!m_started)
        {
            if (m_textTimer1 < m_textTime1)
            {
                m_textTimer1 += Time.deltaTime;
            }
            else if (!m_displayText1)
            {
                // The m_displayText1 guard makes this run once, so the sound is not restarted
                // every frame.
                if (!m_sounds[0].isPlaying)
                {
                    m_sounds[0].Play();
                }
                m_displayText1 = true;
            }

            if (m_displayText1)
            {
                m_renderer.enabled = true;
                m_renderer.sprite = m_eventText[0];

                if (m_textTimer1_1 < m_textTime1_1)
                {
                    m_textTimer1_1 += Time.deltaTime;
                }
                else
                {
                    m_renderer.enabled = false;
                    m_displayText1 = false;
                    m_started = true;
                }
            }
        }
	}

    void OnTriggerEnter2D(Collider2D a_object)
    {
        // Random.Range with int arguments excludes the upper bound, so this picks 0 to 11. One
        // pick serves whichever tag matches below.
        m_chooseSound = Random.Range(0, m_sounds.Length);

        if (a_object.CompareTag("DeadEnd"))
        {
            m_animator.enabled = true;

            // Each branch plays the next taunt, advances the count and restarts the speech timer.
            // Example: the third dead end hit finds count 2, plays "Nope" and leaves the count at
            // 3.
            if (m_tauntCount == 0)
            {
                m_animator.Play("Rest");
                // A source that is already playing is left to play on rather than being restarted.
                if (!m_sounds[m_chooseSound].isPlaying)
                {
                    m_sounds[m_chooseSound].Play();
                }
                ++m_tauntCount;
                m_speechTimer = 0.0f;
            }
            else if (m_tauntCount == 1)
            {
                m_animator.Play("HurryUp");
                if (!m_sounds[m_chooseSound].isPlaying)
                {
                    m_sounds[m_chooseSound].Play();
                }
                ++m_tauntCount;
                m_speechTimer = 0.0f;
            }
            else if (m_tauntCount == 2)
            {
                m_animator.Play("Nope");
                if (!m_sounds[m_chooseSound].isPlaying)
                {
                    m_sounds[m_chooseSound].Play();
                }
                ++m_tauntCount;
                m_speechTimer = 0.0f;
            }
            else if (m_tauntCount == 3)
            {
                m_animator.Play("Really");
                if (!m_sounds[m_chooseSound].isPlaying)
                {
                    m_sounds[m_chooseSound].Play();
                }
                ++m_tauntCount;
                m_speechTimer = 0.0f;
            }
            else if (m_tauntCount == 4)
            {
                m_animator.Play("Excruciating");
                if (!m_sounds[m_chooseSound].isPlaying)
                {
                    m_sounds[m_chooseSound].Play();
                }
                ++m_tauntCount;
                m_speechTimer = 0.0f;
            }
            else if (m_tauntCount == 5)
            {
                m_animator.Play("Off");
                if (!m_sounds[m_chooseSound].isPlaying)
                {
                    m_sounds[m_chooseSound].Play();
                }
                ++m_tauntCount;
                m_speechTimer = 0.0f;
            }
            else if (m_tauntCount == 6)
            {
                m_animator.Play("WrongWay");
                if (!m_sounds[m_chooseSound].isPlaying)
                {
                    m_sounds[m_chooseSound].Play();
                }
                // Wrapping here makes the eighth dead end play "Rest" again.
                m_tauntCount = 0;
                m_speechTimer = 0.0f;
            }
            else
            {
                m_animator.enabled = false;
            }
        }

        // These are separate ifs rather than else-ifs, but a collider carries one tag, so at most
        // one branch runs per entry.
        if (a_object.CompareTag("BrokenLadder"))
        {
            m_animator.enabled = true;
            m_animator.Play("Broken");
            if (!m_sounds[m_chooseSound].isPlaying)
            {
                m_sounds[m_chooseSound].Play();
            }
            m_speechTimer = 0.0f;
        }

        if (a_object.CompareTag("Exit"))
        {
            m_animator.enabled = true;
            m_animator.Play("Free");
            if (!m_sounds[m_chooseSound].isPlaying)
            {
                m_sounds[m_chooseSound].Play();
            }
            m_speechTimer = 0.0f;
        }
    }

    void OnTriggerExit2D(Collider2D a_object)
    {
        if (a_object.CompareTag("DeadEnd"))
        {
        }
    }
}
