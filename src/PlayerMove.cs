/*
 * Drives the player each frame from keyboard and axis input by writing the Rigidbody2D velocity
 * directly. It covers jumping from two ground probes, climbing while m_isOnLadder is set, facing
 * flips, and matching animation, particles and sounds. Ladder scripts write the climbing flag
 * through OnLadderSet, and LevelManager reads and clears pause through GetPaused and SetPaused.
 * Touching the exit stops the level timer and starts a fade to black, after which Update quits the
 * game. Overlapping a switch activates it from OnTriggerStay2D.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour {

    private float m_moveSpeedMax = 10.0f;

    private bool m_jump;

    private float m_horizontalSpeedModifier = 500.0f;
    private float m_verticalSpeedModifier = 300.0f;
    // The modifiers were tuned at 60 fps, so they are scaled by that frame time at any frame rate.
    private float m_tunedFrameTime = 1.0f / 60.0f;
    
    private bool m_facingRight = true;

    private bool m_groundedLeft;
    private bool m_groundedRight;

    /// <summary>
    /// Child objects whose positions end the ground linecasts. If either probe hits, the player
    /// counts as grounded.
    /// </summary>
    private GameObject m_groundCheckLeft;
    private GameObject m_groundCheckRight;

    // Attack stuff.
    private bool m_attack;
    private GameObject m_attackObject;
    private float m_attackTime = 0.1f;
    private float m_attackTimer;

    private bool m_isOnLadder;

    private bool m_paused;

    private Animator m_animator;

    private ParticleSystem m_particles;

    private AudioSource m_ladderSound;
    private AudioSource m_footstepSound;

    private Transition m_fadeObject;
    private LevelManager m_levelManager;
    
    private bool m_finished;

    void Awake()
    {
        // Children are read by index, so the hierarchy order must be: animator, left probe, right
        // probe, attack object, particles, ladder sound, footstep sound.
        m_animator = transform.GetChild(0).GetComponent<Animator>();

        m_groundCheckLeft = transform.GetChild(1).gameObject;
        m_groundCheckRight = transform.GetChild(2).gameObject;

        m_attackObject = transform.GetChild(3).gameObject;

        m_particles = transform.GetChild(4).GetComponent<ParticleSystem>();

        m_ladderSound = transform.GetChild(5).GetComponent<AudioSource>();
        m_footstepSound = transform.GetChild(6).GetComponent<AudioSource>();

        // Both lookups go by scene object name, so a missing or renamed object makes GetComponent
        // fail here.
        m_fadeObject = GameObject.Find("FadeObject").GetComponent<Transition>();
        m_levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
    }

    void Start ()
    {
        m_particles.enableEmission = false;
        m_ladderSound.Stop();
        
	}

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        // Once the exit is reached, quitting waits for the fade started in OnTriggerEnter2D to
        // reach black.
        if (m_finished && m_fadeObject.GetColour() == Color.black)
        {
            Application.Quit();
        }

        // Paused or finished frames skip all movement code, so velocity is no longer overwritten
        // and the body is left to the physics engine.
        if (m_paused || m_finished)
        {
            return;
        }

        // A linecast from the player's position to each probe that hits anything on the Ground
        // layer marks that side as grounded.
        m_groundedLeft = Physics2D.Linecast(transform.position, m_groundCheckLeft.transform.position,
                                            1 << LayerMask.NameToLayer("Ground"));
        m_groundedRight = Physics2D.Linecast(transform.position, m_groundCheckRight.transform.position,
                                            1 << LayerMask.NameToLayer("Ground"));

        float horizontalAxisInput = Input.GetAxis("Horizontal");
        float verticalAxisInput = Input.GetAxis("Vertical");

        m_animator.SetFloat("Speed", horizontalAxisInput);

        Vector2 speed;

        if (Input.GetKey(KeyCode.LeftShift))
        {
            // Holding Shift adds 300 to the 500 multiplier: at full input that is 800/60, about
            // 13.3 units per second instead of about 8.3.
            speed = new Vector2(horizontalAxisInput * (m_horizontalSpeedModifier + 300.0f) * m_tunedFrameTime, rigidbody2D.velocity.y);
        }
        else
        {
            // Horizontal speed is set directly each frame, scaled by the tuned frame time, while
            // vertical speed keeps whatever gravity gives.
            speed = new Vector2(horizontalAxisInput * m_horizontalSpeedModifier * m_tunedFrameTime, rigidbody2D.velocity.y);
        }

        if (speed.x != 0.0f && !m_footstepSound.isPlaying)
        {
            m_footstepSound.Play();
        }
        else if (speed.x == 0.0f && m_footstepSound.isPlaying)
        {
            m_footstepSound.Stop();
        }
        
        if (horizontalAxisInput > 0 && !m_facingRight)
        {
            Flip();
        }

        if (horizontalAxisInput < 0 && m_facingRight)
        {
            Flip();
        }

        // This uses GetKey rather than GetKeyDown, so holding Space jumps again on any frame where
        // a probe touches ground.
        if (Input.GetKey(KeyCode.Space))
        {
            if (m_groundedLeft || m_groundedRight)
            {
                m_jump = true;
            }
        }

        if (m_jump)
        {
            m_jump = false;
            // Replaces gravity's vertical speed with a fixed 10 units per second upward for this
            // frame's velocity.
            speed = new Vector2(speed.x, 10.0f);
        }

        // Creating code for elements on the map.
        if (m_isOnLadder)
        {
            // On a ladder both axes come from input, Shift is ignored and any jump set above is
            // discarded. Example: full up input gives 300/60 = 5 units per second, and full
            // sideways input 500/60, about 8.3. Gravity is zeroed, so releasing input holds the
            // player still.
            speed = new Vector2(horizontalAxisInput * m_horizontalSpeedModifier * m_tunedFrameTime,
                                verticalAxisInput * m_verticalSpeedModifier * m_tunedFrameTime);
            rigidbody2D.gravityScale = 0.0f;

            if (speed.y != 0.0f && !m_ladderSound.isPlaying)
            {
                m_ladderSound.Play();

                if (m_footstepSound.isPlaying)
                {
                    m_footstepSound.Stop();
                }
            }

            if (speed.y == 0.0f && m_ladderSound.isPlaying)
            {
                m_ladderSound.Stop();
            }

            m_animator.SetBool("Ladder", true);
            m_animator.SetFloat("Speed", verticalAxisInput);
        }
        else if (!m_isOnLadder)
        {
            // Gravity scale 5 is restored on every frame off the ladder, which undoes the zero set
            // while climbing.
            rigidbody2D.gravityScale = 5.0f;
            m_ladderSound.Stop();

            m_animator.SetBool("Ladder", false);
        }

        // A single velocity write per frame, made after every case has shaped speed.
        rigidbody2D.velocity = speed;

        // Particle emission follows horizontal motion only.
        if (speed.x != 0.0f)
        {
            m_particles.enableEmission = true;
        }
        else
        {
            m_particles.enableEmission = false;
        }
    }

    void Flip()
    {
        // Negating the x scale mirrors the player and its children. The particle system's rotation
        // is also turned 180 degrees about Y.
        m_facingRight = !m_facingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1.0f;
        transform.localScale = theScale;

         Vector3 theRotation = m_particles.transform.rotation.eulerAngles;
         theRotation = new Vector3(theRotation.x, theRotation.y + 180.0f, theRotation.z);
         m_particles.transform.rotation = Quaternion.Euler(theRotation);
    }

    public void OnLadderSet(bool a_onLadder)
    {
        m_isOnLadder = a_onLadder;
    }

    public bool GetPaused()
    {
        return m_paused;
    }

    public void SetPaused(bool a_paused)
    {
        m_paused = a_paused;
    }

    void OnTriggerEnter2D(Collider2D a_object)
    {
        // The timer is stopped first so the level cannot time out and load another scene during
        // the exit fade.
        if (a_object.CompareTag("Exit"))
        {
            m_levelManager.ContinueTimer(false);
            m_fadeObject.FadeTo(Color.black);
            m_finished = true;
        }
    }
    
    void OnTriggerStay2D(Collider2D a_object)
    {
        // Called every physics step while overlapping a switch. LadderTrigger.Activate ignores
        // every call after the first.
        if (a_object.CompareTag("Switch"))
        {
            a_object.GetComponent<LadderTrigger>().Activate();
        }
    }
}
