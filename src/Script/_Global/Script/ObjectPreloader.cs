/*
 * Only holds references to objects and audio clips set in the inspector. Being referenced keeps
 * those assets loaded along with the scene.
 */
using UnityEngine;

public class ObjectPreloader : MonoBehaviour
{
    public Object[] m_preloadObjects;
    public AudioClip[] m_preloadAudios;
}
