/*
 * Popup panel shown and hidden by toggling its GameObject; show stores a close callback, and
 * oncloseclick hides the panel and then runs that callback if one was given.
 */
using UnityEngine;

public class UISouvenirPush : MonoBehaviour
{
    public delegate void OnPushCloseDelegate();
    OnPushCloseDelegate m_onPushCloseDelegate;
    void Start()
    {
    }

    void Update()
    {

    }

    public void show(OnPushCloseDelegate onPushCloseDelegate)
    {
        m_onPushCloseDelegate = onPushCloseDelegate;
        gameObject.SetActive(true);
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }

    void oncloseclick()
    {

        gameObject.SetActive(false);

        if (m_onPushCloseDelegate != null)
            m_onPushCloseDelegate();
    }

    void buySouvenirPush()
    {

        // Hands oncloseclick to the purchase call as its callback.
        PersistentManager<AriesGame>.Instance.buySouvenirPush("product_SouvenireqPackage", oncloseclick);

    }
}
