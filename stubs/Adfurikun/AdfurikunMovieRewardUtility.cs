/*
 * Stand-in for the Adfurikun SDK's reward-video component, AdfurikunMovieRewardUtility, as
 * MovieRewordMgr uses it. Not the SDK and no video: after initializeMovieReward an ad is ready from
 * the next frame; playMovieReward "plays" it and sends START, then FINISH a frame later, to the
 * registered object's MovieRewardCallback(ArrayList { status, appId, message }) through
 * SendMessage; the next ad is ready a frame after that.
 */
using System;
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
    public enum ADF_MovieStatus
    {
        PREPARE,
        PREPARE_SUCCESS,
        START,
        FINISH,
        CLOSE
    }

    [Serializable]
    public class ADFMovieRewardConfig
    {
        public string iPhoneAppID = "";
        public string androidAppID = "";
    }

    public ADFMovieRewardConfig config = new ADFMovieRewardConfig();

    private const string CallbackName = "MovieRewardCallback";

    private bool _initialized;
    private bool _prepared;
    private bool _playing;
    private GameObject _srcObject;

    /// <summary>Starts the SDK; the first ad is ready in a later frame.</summary>
    public void initializeMovieReward()
    {
        if (_initialized)
        {
            return;
        }
        _initialized = true;
        Engine.Log("[Adfurikun] initialized, app " + AppId());
        Prepare();
    }

    public bool isPreparedMovieReward()
    {
        return _prepared;
    }

    /// <summary>Plays the ready ad: START, then FINISH a frame later, to the registered object. Nothing when no ad is ready.</summary>
    public void playMovieReward()
    {
        if (!_prepared || _playing)
        {
            Engine.Log("[Adfurikun] no reward video ready");
            return;
        }
        _prepared = false;
        _playing = true;
        string appId = AppId();
        Engine.Later(() =>
        {
            Engine.Log("[Adfurikun] reward video played");
            Send(ADF_MovieStatus.START, appId);
        }, 1);
        Engine.Later(() =>
        {
            _playing = false;
            Send(ADF_MovieStatus.FINISH, appId);
            Prepare();
        }, 2);
    }

    /// <summary>The object whose MovieRewardCallback gets the status changes of the app's ads (the stand-in serves one app, so appId only names it).</summary>
    public void SetMovieRewardSrcObject(GameObject srcObject, string appId)
    {
        _srcObject = srcObject;
    }

    // The app id of this platform: the iPhone one on iOS, the Android one elsewhere.
    private string AppId()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer ? config.iPhoneAppID : config.androidAppID;
    }

    private void Prepare()
    {
        Engine.Later(() =>
        {
            _prepared = true;
            Send(ADF_MovieStatus.PREPARE_SUCCESS, AppId());
        }, 1);
    }

    private void Send(ADF_MovieStatus status, string appId)
    {
        if (_srcObject == null)
        {
            return;
        }
        _srcObject.SendMessage(CallbackName, new ArrayList { (int)status, appId, "" });
    }
}
