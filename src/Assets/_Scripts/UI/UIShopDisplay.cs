/*
 * Starts hidden because Awake deactivates it; Show and Hide only toggle the GameObject's active
 * state.
 */
using UnityEngine;

public class UIShopDisplay : MonoBehaviour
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
