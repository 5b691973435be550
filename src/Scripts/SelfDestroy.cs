/*
 * Destroys its own GameObject m_time seconds after Start; calling Destroy() does it without the
 * wait.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour
{
    public float m_time = 2.0f;

	// Use this for initialization
	void Start ()
    {
        Invoke("Suicide", m_time);
	}

    void Suicide()
    {
        Destroy(gameObject);
    }
    void Destroy()
    {
        Suicide();
    }
	
}
