// Stand-in for AriesGame, the bridge to the publisher's SDK (ads, more-games page, video rewards, purchases,
// the SDK's exit dialog). Nothing is shown here: ads and the more-games page show nothing, a video reward
// answers "not watched" and a purchase answers "unpaid". The flags are off; only a test's own call sets them.
using System.Collections.Generic;
using UnityEngine;

public class AriesGame
{
    public delegate void OnExitGameCallBackDelegate(string result);
    public delegate void OnVideoCallBackDelegate(string result);
    public delegate void OnPurchaseCallBackDelegate();

    /// <summary>The SDK's achievement ids, as indexes into the save's achievement arrays.</summary>
    public enum Achievement
    {
        EndangerUnit = 42,
        NotAlone = 43,
        MemberDead = 44,
    }

    // Switches the publisher turns on from its server; off here.
    public int AD;
    public int playTimes;
    public bool zhenfa;
    public bool huanzhuang;
    public bool chengjiu;
    public bool guanka;
    public bool isMusic;
    public bool vedioExpBuff;
    public bool productExpBuff;
    public string Shipin = string.Empty;
    public string publishChannelName = string.Empty;

    /// <summary>Every request the game made of the SDK, in order (for the log and tests).</summary>
    public readonly List<string> Requests = new List<string>();

    void Request(string what)
    {
        Requests.Add(what);
        Debug.Log("[AriesGame stand-in] " + what);
    }

    public void showAD() { Request("showAD: no ad shown"); }

    public void showMoregame(string page) { Request("showMoregame " + page + ": nothing shown"); }

    public void showShipin(OnVideoCallBackDelegate callback, string tag)
    {
        Request("showShipin " + tag + ": not watched");
        if (callback != null) callback("false");
    }

    public void buySouvenirPush(string productID, OnPurchaseCallBackDelegate onClose)
    {
        Request("buy " + productID + ": unpaid");
        if (onClose != null) onClose();
    }

    public void showSDKExitGame(OnExitGameCallBackDelegate callback)
    {
        Request("showSDKExitGame: dialog closed");
        if (callback != null) callback("false");
    }
}
