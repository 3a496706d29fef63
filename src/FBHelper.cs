/*
 * Keeps a lazily created Facebook helper on a GameObject that survives scene loads. Awake
 * initialises the SDK and, if a session exists, fetches the user's name and picture. LoginFB asks
 * for permissions, fetches the same profile data, posts a score of 1 and then calls the callback.
 * Setting FBPicture fires a data update event.
 */
using UnityEngine;
using JsonObject = SimpleJson.JsonObject;
using SyreVik.Framework;
using Assets.Scripts.User;
using System.Collections.Generic;
using System;

public class FBHelper : MonoBehaviour
{
    private Texture2D mFBPicture;
       
    public string UserName { get; private set; }   
    public Texture2D FBPicture
    {
        get
        {
            return mFBPicture;
        }
        set
        {
            mFBPicture = value;
            ObjectEventControl.Instance.FireDataUpdateEvent(this, this);
        }
    }

    private static FBHelper sInstance;
    public static FBHelper Instance
    {
        get
        {
            if (sInstance == null)
            {
                GameObject theGameObject = new GameObject("FBHelper");
                sInstance = theGameObject.AddComponent<FBHelper>();
            }
            return sInstance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Init();
    }

    private void Init()
    {
        FB.Init(() =>
        {
            if (FB.IsLoggedIn)
            {         
                LoadFbUserName();
                LoadFbPicture();
            }
        });
    }

    public void LoginFB(Action inCallback)
    {
        FB.Login("publish_actions,user_friends", (FBResult inResult) =>
        {
            if(!string.IsNullOrEmpty(inResult.Error))
            {
                // On a login error the callback is never called.
                return;
            }
            LoadFbUserName();
            LoadFbPicture();
               
            Dictionary<string, string> query = new Dictionary<string, string>();   
            query["score"] = "1";
               
            FB.API("/me/Scores", HttpMethod.POST, delegate (FBResult inFBResult)
            {
                // Runs whether or not the score post succeeded.
                if (inCallback != null)
                {
                    inCallback();
                }
            }, query);
        });
    }

    private void LoadFbUserName()
    {
        FB.API("/me", HttpMethod.GET, delegate (FBResult inUserInfoResult)
        {        
            if (!string.IsNullOrEmpty(inUserInfoResult.Error))
            {
                return;
            }
            JsonObject nameJson = SimpleJson.SimpleJson.DeserializeObject(inUserInfoResult.Text) as JsonObject;
            UserName = nameJson["name"].ToString();

            // The profile name only fills an empty user name, so a name already set is kept.
            if(string.IsNullOrEmpty(GameManager.GetFramework<UserManager>().GetName()))
            {
                GameManager.GetFramework<UserManager>().SetName(UserName);
            }
        });
    }

    private void LoadFbPicture()
    {
        FB.API("/me/picture", HttpMethod.GET, delegate (FBResult inPictureResult)
        {
            if (!string.IsNullOrEmpty(inPictureResult.Error))
            {
                return;
            }
            // The setter already fires the update event, so listeners receive it twice.
            FBPicture = inPictureResult.Texture;
            ObjectEventControl.Instance.FireDataUpdateEvent(this, this);
        });
    }   
}
