/*
 * Switch that, on first activation, drops three named ladder pieces under physics, swaps its own
 * texture and plays a sound. Three seconds later it freezes the pieces where they are and turns
 * their colliders back into triggers. Activate may be called repeatedly, but m_active lets only
 * the first call count, and the timer then keeps running.
 */
using UnityEngine;

public class LadderTrigger : MonoBehaviour {

    /// <summary>
    /// Index 0 is the idle texture set in Start and index 1 the activated one, so at least two
    /// entries are needed.
    /// </summary>
    public Texture[] m_texture;

    private GameObject m_ladder1;
    private GameObject m_ladder2;
    private GameObject m_ladder3;

    private bool m_active;
    private float m_ladderTime = 3.0f;
    private float m_ladderTimer;

    private AudioSource m_sound;

    void Awake()
    {
        m_ladder1 = GameObject.Find("LadderDrop1");
        m_ladder2 = GameObject.Find("LadderDrop2");
        m_ladder3 = GameObject.Find("LadderDrop3");
        m_sound = transform.GetChild(0).GetComponent<AudioSource>();
    }

	// Use this for initialization
	void Start ()
    {
        GetComponent<MeshRenderer>().material.mainTexture = m_texture[0];
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (m_active)
        {
            m_ladderTimer += Time.deltaTime;
        }

        // Once past 3 s this stays true, so these settings are reapplied on every later frame.
        if (m_ladderTimer > m_ladderTime)
        {
            m_ladder3.rigidbody2D.isKinematic = true;
            m_ladder2.rigidbody2D.isKinematic = true;
            m_ladder1.rigidbody2D.isKinematic = true;

            m_ladder3.GetComponent<BoxCollider2D>().isTrigger = true;
            m_ladder2.GetComponent<BoxCollider2D>().isTrigger = true;
            m_ladder1.GetComponent<BoxCollider2D>().isTrigger = true;
        }
	}

    public void Activate()
    {
        if (!m_active)
        {
            m_active = true;

            m_ladder3.rigidbody2D.isKinematic = false;
            m_ladder2.rigidbody2D.isKinematic = false;
            m_ladder1.rigidbody2D.isKinematic = false;

            m_ladder3.GetComponent<BoxCollider2D>().isTrigger = false;
            m_ladder2.GetComponent<BoxCollider2D>().isTrigger = false;
            m_ladder1.GetComponent<BoxCollider2D>().isTrigger = false;

            GetComponent<MeshRenderer>().material.mainTexture = m_texture[1];
            m_sound.Play();
        }
    }
}
