using UnityEngine;

/// <summary>
/// Follows the target on x and y while keeping this object's own z, so a camera keeps its depth.
/// </summary>
public class SimpleFollow : MonoBehaviour {

    public Transform m_target;
    public Vector3 m_offset;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // m_target must be set in the inspector; with none this fails every frame.
        transform.position = new Vector3(m_target.position.x + m_offset.x,
                                         m_target.position.y + m_offset.y,
                                         transform.position.z);
	}
}
