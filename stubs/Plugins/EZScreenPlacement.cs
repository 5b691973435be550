// Stand-in for EZ GUI's EZScreenPlacement: nothing is placed or laid out.
using UnityEngine;

public class EZScreenPlacement : MonoBehaviour
{
    public void SetCamera(Camera cam) { }
    public void PositionOnScreen() { }
}
