// Stand-in for EZ GUI's EZScreenPlacement: keeps the camera it places its object against (nothing is laid out).
using UnityEngine;

public class EZScreenPlacement : MonoBehaviour
{
    public Camera renderCamera;

    public void SetCamera(Camera cam) { renderCamera = cam; }
    public void PositionOnScreen() { }
}
