using UnityEngine;

// The shop button of the camp: tapping it opens the shop (see Camp.Update).
public class ShopButton : MonoBehaviour
{
}
