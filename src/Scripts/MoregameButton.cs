using UnityEngine;
using System;

// The more-games button of the camp: its flag shows until the page has been opened on that day of the year
// (Camp.Update opens the page, hides the flag and keeps the day in "dayofyear").
public class MoregameButton : MonoBehaviour
{
    public GameObject flagobj;

    void Awake()
    {
        flagobj.SetActive(PlayerPrefs.GetInt("dayofyear", 0) != DateTime.Now.DayOfYear);
    }

    public void hideFlag()
    {
        flagobj.SetActive(false);
    }
}
