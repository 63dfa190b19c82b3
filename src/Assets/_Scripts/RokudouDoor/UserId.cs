/*
 * Holds login state as static members. GetAuthId builds a device ID from a stored GUID, then
 * DownLoadUserData sends it to the getUserData API and keeps the returned user ID encrypted in an
 * Estring. AfterLogin runs the two in that order, and isLogin becomes true once a user ID is
 * stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserId
{
    /// <summary>
    /// When not empty, GetUUID returns this instead of the stored GUID.
    /// </summary>
    public static string testUUID = string.Empty;

    public static string uniqueId
    {
        get { return _uniqueId; }
    }

    private static string _uniqueId = string.Empty;

    public static string userName
    {
        get { return _userName; }
    }

    private static string _userName = string.Empty;

    private static Estring _id = new Estring(string.Empty);

    public static string id
    {
        get { return _id.Value; }
    }

    public static bool isLogin
    {
        get { return _id.Value != string.Empty; }
    }

    private static Elong _apiCallCount = new Elong(0);

    public static long apiCallCount
    {
        private set { _apiCallCount.Value = value; }
        get { return _apiCallCount.Value; }
    }

    public static void DownLoadUserData(string uniqueKey, System.Action successAction)
    {
        // An existing user ID skips the request and calls successAction at once.
        if (_id.Value != string.Empty)
        {
            successAction();
            return;
        }
        // Quotes are backslash-escaped in the text itself, e.g. key k gives {\"uniqueKey\":\"k\"}.
        string param = "{\\\"uniqueKey\\\":\\\"" + uniqueKey + "\\\"}";
        // The failure callback is empty, so successAction never runs when the request fails.
        API.APIRequest("getUserData", param,
            delegate (System.Object o)
            {
                L3_Debug.Log(o);
                try
                {
                    Dictionary<string, object> data = MiniJSON.Json.Deserialize((string)o) as Dictionary<string, object>;
                    _id.Value = (string)data["userId"];
                    GentlmanStone.stoneCount = Int32.Parse((string)data["gentlemanStoneCount"]);
                }
                catch (System.Exception e)
                {
                    // A missing field or a failed parse clears the ID, so isLogin stays false. It
                    // then shows the server error popup and returns before successAction.
                    _id.Value = string.Empty;
                    Popup_ServerError.View();
                    return;
                }
                GentlmanStone.RetryConsumeAndPointUp(delegate { });
                successAction();
            },
            delegate
            {
            });
    }

    public static void GetAuthId(System.Action successAction)
    {
        if (_uniqueId != string.Empty)
        {
            successAction();
            return;
        }
        // Set once per run, and the Android_ prefix is added on any platform.
        _uniqueId = "Android_" + GetUUID();
        L3_Debug.Log("AuthUniqueId Editor " + _uniqueId);
        successAction();
    }

    private static string GetUUID()
    {
        if (testUUID != string.Empty)
        {
            return testUUID;
        }
        // The GUID is created on first run and kept in PlayerPrefs under AuthUniqueId, so the ID
        // survives restarts.
        string uuid = PlayerPrefs.GetString("AuthUniqueId", string.Empty);
        if (uuid == string.Empty)
        {
            uuid = System.Guid.NewGuid().ToString();
            PlayerPrefs.SetString("AuthUniqueId", uuid);
        }
        L3_Debug.Log("UUID_____" + uuid);
        return uuid;
    }

    public static void AfterLogin(System.Action successAction)
    {
        GetAuthId(
            delegate ()
            {
                DownLoadUserData(_uniqueId,
                    delegate ()
                    {
                        successAction();
                    });
            });
    }

    private static System.Action gh;
}
