/*
 * A panel that hides itself on Awake and is then shown or hidden by switching its object on or
 * off.
 */
using UnityEngine;

public class UIMoregameDisplay : MonoBehaviour
{
    void Awake()
    {
        Hide();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
