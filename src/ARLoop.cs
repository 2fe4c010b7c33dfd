/*
 * Builds the app's core managers at startup, drives their lifecycle from one persistent object,
 * and logs social-sharing results to the console. Awake creates the AR facade and the request,
 * module, UI and target managers. The first three get JSON text loaded from Resources/Configs.
 * Awake then adds a Controller component whose Awake reads those managers back through
 * ARLoop.Instance's getters, so they must exist before that AddComponent. Start, Update and
 * OnDestroy pass each Unity callback on to the same managers. The ShareSDK component found in the
 * scene gets one handler per result kind, and each handler logs success, failure or cancel.
 */
using cn.sharesdk.unity3d;
using LitJson;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ARLoop : DDOLSingleton<ARLoop>
{
    public RawImage tex;
    /// <summary>
    /// ar核心引擎
    /// </summary>
    private EasyARFacade EasyAR;
    private UIManager uiManager;
    private MoudleManager moudleManager;
    private RequestManager requestManager;
    private TargetManager targetManager;
    private Controller controller;
    /// <summary>
    /// 第三方SDK引用
    /// </summary>
    private ShareSDK ssdk;

    private void Awake()
    {
        // The facade is set up first; its OnInit looks up the scene's EasyAR behaviours and
        // subscribes to the ARInit event.
        EasyAR = new EasyARFacade();
        EasyAR.OnInit();

        requestManager = new RequestManager();
        // Each OnInit takes the raw text of its config asset; if the asset is missing,
        // Resources.Load returns null and the .text access throws, which ends the rest of Awake.
        requestManager.OnInit(Resources.Load<TextAsset>("Configs/request_config").text);
        moudleManager = new MoudleManager();
        moudleManager.OnInit(Resources.Load<TextAsset>("Configs/moudle_config").text);
        uiManager = new UIManager();
        uiManager.OnInit(Resources.Load<TextAsset>("Configs/ui_config").text);
        targetManager = new TargetManager();
        targetManager.OnInit();
        // Added last because Unity runs Controller's Awake inside AddComponent, and that Awake
        // fetches the three managers created above.
        controller = gameObject.AddComponent<Controller>();

        // The handlers assigned below receive the results of every auth, share, user-info,
        // friend-list and follow call made through this ShareSDK instance.
        ssdk = FindObjectOfType<ShareSDK>();
        ssdk.authHandler = OnAuthResultHandler;
        ssdk.shareHandler = OnShareResultHandler;
        ssdk.showUserHandler = OnGetUserInfoResultHandler;
        ssdk.getFriendsHandler = OnGetFriendsResultHandler;
        ssdk.followFriendHandler = OnFollowFriendResultHandler;

    }
    void Start()
    {
        // Start runs after every Awake, so the Controller and all managers already exist when
        // these OnStart calls happen.
        EasyAR.OnStart();
        requestManager.OnStart();
        moudleManager.OnStart();
        uiManager.OnStart();
        targetManager.OnStart();
    }

    private void Update()
    {
        EasyAR.OnUpdate();
        requestManager.OnUpdate();
        moudleManager.OnUpdate();
        uiManager.OnUpdate();
        targetManager.OnUpdate();

        // Escape, which is also the Android back key in Unity, quits the app; Application.Quit
        // does nothing in the editor.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    private void OnDestroy()
    {
        // Teardown runs in a different order from setup: UI first, then requests, modules, the AR
        // facade and targets.
        uiManager.OnDestroy();
        requestManager.OnDestroy();
        moudleManager.OnDestroy();
        EasyAR.OnDestroy();
        targetManager.OnDestroy();
    }
    /// <summary>
    /// 获取MoudleManager类
    /// </summary>
    /// <returns></returns>
    public MoudleManager GetMoudleManager()
    {
        // Returns null with an error log if Awake has not created the manager yet, so callers that
        // may run early must check for null.
        if (moudleManager != null)
        {
            return moudleManager;
        }
        else
        {
            Debuger.LogError("moudleMangaer 未初始化");
            return null;
        }
    }

    /// <summary>
    /// Uses the same null guard as GetMoudleManager and logs the same message.
    /// </summary>
    public RequestManager GetRequestManager()
    {
        if (requestManager != null)
        {
            return requestManager;
        }
        else
        {
            Debuger.LogError("moudleMangaer 未初始化");
            return null;
        }
    }

    public TargetManager GetTargetManager()
    {
        if (targetManager == null)
        {
            Debuger.LogError("");
            return null;
        }
        return targetManager;
    }

    # region SDK
    /// <summary>
    /// reqID is ignored and only the state decides what is logged; on failure the result table's
    /// stack and msg entries are printed.
    /// </summary>
    void OnAuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("authorize success !" + "Platform :" + type);
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    void OnGetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("get user info result :");
            print(MiniJSON.jsonEncode(result));
            // Also prints the stored auth info for the SinaWeibo platform, whichever platform this
            // result came from.
            print("AuthInfo:" + MiniJSON.jsonEncode(ssdk.GetAuthInfo(PlatformType.SinaWeibo)));
            print("Get userInfo success !" + "Platform :" + type);
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    /// <summary>
    /// On success the whole result table is serialized with MiniJSON and printed.
    /// </summary>
    void OnShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("share successfully - share result :");
            print(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    void OnGetFriendsResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("get friend list result :");
            print(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    /// <summary>
    /// Success logs only a fixed message; the result table is read only on failure.
    /// </summary>
    void OnFollowFriendResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("Follow friend successfully !");
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }
    /// <summary>
    /// 分享图片
    /// </summary>
    /// <param name="path">图片地址</param>
    /// <param name="platform">平台</param>
    public void ShareImage(string path, PlatformType platform)
    {
        // Title and text are fixed, and only the image path and platform vary; the outcome is
        // reported through OnShareResultHandler.
        ShareContent content = new ShareContent();
        content.SetTitle("Test");
        content.SetText("Oh!");
        content.SetImagePath(path);
        content.SetShareType(ContentType.Image);
        ssdk.ShareContent(platform, content);
    }
    /// <summary>
    /// 分享视频
    /// </summary>
    /// <param name="videourl">视频地址</param>
    /// <param name="platform">平台</param>
    public void ShareVideo(string videourl, PlatformType platform)
    {
        // The video is shared as a link: videourl goes in SetUrl, and a fixed preview image URL is
        // attached.
        ShareContent content = new ShareContent();
        content.SetTitle("test title");
        content.SetText("this is test string");
        content.SetImageUrl("https://cdn.example/app-api/9.png");
        content.SetUrl(videourl);
        content.SetShareType(ContentType.Video);
        ssdk.ShareContent(platform, content);
    }
    # endregion

    /// <summary>
    /// 创建Tracker
    /// </summary>
    /// <returns></returns>
    public global::EasyAR.ImageTrackerBehaviour CreateTracker()
    {
        // global:: is needed because the field named EasyAR hides the EasyAR namespace inside this
        // class; the facade returns null until it has found a camera device.
        return EasyAR.CreateTracker();
    }
}
