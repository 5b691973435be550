using UnityEngine;

// Collider in front of the camp while an NPC speaks: tapping it goes on to the next line (see Camp.Update).
public class NPCLineTrigger : MonoBehaviour
{
}
