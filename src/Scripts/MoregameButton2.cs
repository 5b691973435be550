using UnityEngine;

// The second more-games button of the camp: tapping it opens the publisher's "gdyx" page (see Camp.Update).
public class MoregameButton2 : MonoBehaviour
{
}
