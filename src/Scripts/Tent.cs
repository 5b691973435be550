using UnityEngine;

// The tent of the camp: tapping it asks whether to go back to the title (see Camp.Update).
public class Tent : MonoBehaviour
{
}
