using UnityEngine;

/// <summary>
/// Holds a light field but no per-frame behaviour yet.
/// </summary>
public class FireFlicker : MonoBehaviour {

    private Light m_firePointLight;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
