/*
 * Fills the dialog for one equipment, keeps up to two button callbacks and a close callback, and
 * plays an expand animation. Closing plays a collapse animation and destroys the object 0.2
 * seconds later. A function button closes the dialog only when its callback returns true, so a
 * callback can keep it open. The close button calls its callback and then always collapses. This
 * needs an Animation component on the object with ExpandDialog and CollapseDialog clips.
 */
using UnityEngine;

// shows one equipment (icon, name, type, required level, description, price) with up to two function buttons
public class UIItemDialog : MonoBehaviour
{
    // returns true when the work is done and the dialog can close
    public delegate bool OnFunctionButtonDelegate(Equipment eq);

    /// <summary>
    /// Callback for the first function button.
    /// </summary>
    OnFunctionButtonDelegate    m_onFunctionButtonDelegate = null;
    /// <summary>
    /// Callback for the second function button; the shorter overload leaves it null.
    /// </summary>
    OnFunctionButtonDelegate    m_onFunctionButton1Delegate = null;
    Camp.OnUICloseDelegate      m_onCloseDelegate = null;
    Equipment                   m_displayingEquipment = null;

    public  tk2dSprite      m_iconSprite;
    public  UILabel        m_nameText;
    public  UILabel        m_typeText;
    public  UILabel        m_descText;
    public  GameObject      m_priceObject;
    public  UILabel        m_priceText;
    public  GameObject      m_functionButton;
    public  UILabel        m_functionButtonText;
    public  GameObject      m_functionButton1;
    public  UILabel        m_functionButton1Text;

    public void ShowEquipment(Equipment eq, OnFunctionButtonDelegate onFunctionButtonDelegate, Camp.OnUICloseDelegate onCloseDelegate, string functionButtonText, bool showPrice, bool isBuying)
    {
        // Passes a null second callback and an empty second text, so the second button stays
        // hidden.
        ShowEquipment(eq, onFunctionButtonDelegate, null, onCloseDelegate, functionButtonText, string.Empty, showPrice, isBuying);
    }

    // a function button shows only when it has a text; the price is the buy value when buying, else the sell value
    public void ShowEquipment(Equipment eq, OnFunctionButtonDelegate onFunctionButtonDelegate, OnFunctionButtonDelegate onFunctionButton1Delegate, Camp.OnUICloseDelegate onCloseDelegate,
                              string functionButtonText, string functionButton1Text, bool showPrice, bool isBuying)
    {
        // Localized fonts are reapplied to the labels under this dialog each time it is shown,
        // before its texts are set.
        LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInGameObjectByUsingLanguage(gameObject);

        m_displayingEquipment = eq;
        m_onFunctionButtonDelegate = onFunctionButtonDelegate;
        m_onFunctionButton1Delegate = onFunctionButton1Delegate;
        m_onCloseDelegate = onCloseDelegate;

        // The level limit comes from whichever of Weapon, Armor or Trinket eq is; anything that is
        // not a Weapon or an Armor is taken as a Trinket.
        int levelLimit = (eq is Weapon) ? (eq as Weapon).LevelLimit() : (eq is Armor) ? (eq as Armor).LevelLimit() : (eq as Trinket).LevelLimit();

        m_iconSprite.SetSprite(eq.SpriteName());
        m_nameText.text = eq.LocalizedName(GameDef.UsingLanguage);
        // For example, the type string followed by " | ", the localized "level" text and 5.
        m_typeText.text = eq.TypeString(GameDef.UsingLanguage) + " | " + Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level") + levelLimit.ToString();
        m_descText.text = eq.LocalizedDesc(GameDef.UsingLanguage);
        m_priceObject.SetActive(showPrice);
        // The price text is written even when showPrice hides its object.
        m_priceText.text = (isBuying ? eq.BuyValue() : eq.SellValue()).ToString();

        SetFunctionButtonDisplayText(functionButtonText);
        // A null or empty text hides the button.
        SetFunctionButtonActive(!string.IsNullOrEmpty(functionButtonText));
        SetFunctionButton1DisplayText(functionButton1Text);
        SetFunctionButton1Active(!string.IsNullOrEmpty(functionButton1Text));

        animation.Play("ExpandDialog");
    }

    public Equipment DisplayingEquipment()
    {
        return m_displayingEquipment;
    }

    public void SetFunctionButtonDisplayText(string text)
    {
        m_functionButtonText.text = text;
    }

    public void SetFunctionButtonActive(bool active)
    {
        m_functionButton.SetActive(active);
    }

    public void SetFunctionButton1DisplayText(string text)
    {
        m_functionButton1Text.text = text;
    }

    public void SetFunctionButton1Active(bool active)
    {
        m_functionButton1.SetActive(active);
    }

    void OnFunctionButton()
    {
        // The && stops a null callback from being called; with a null callback the press does
        // nothing.
        if (m_onFunctionButtonDelegate != null && m_onFunctionButtonDelegate(m_displayingEquipment))
            Collapse();
    }

    void OnFunctionButton1()
    {
        if (m_onFunctionButton1Delegate != null && m_onFunctionButton1Delegate(m_displayingEquipment))
            Collapse();
    }

    void OnCloseButton()
    {
        if (m_onCloseDelegate != null)
            m_onCloseDelegate();

        // Collapses whether or not there is a close callback.
        Collapse();
    }

    void Collapse()
    {
        animation.Play("CollapseDialog");
        // The 0.2-second delay lets the collapse animation play before the object is destroyed.
        Invoke("Sucide", 0.2f);
    }

    void Sucide()
    {
        GameObject.Destroy(this.gameObject);
    }
}
