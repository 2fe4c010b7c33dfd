/*
 * Connects request events to HTTP requests. Awake fetches the shared managers from ARLoop, and
 * Start registers one handler per request event with EventDispatcher. Each handler gets the
 * matching request object by RequestType and runs its POST as a coroutine on this component. A
 * request therefore stops if this object is destroyed or its GameObject is deactivated.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;

/// <summary>
/// 总控制器
/// </summary>
public class Controller : DDOLSingleton<Controller>
{

    private MoudleManager moudleManager;
    private RequestManager requestManager;
    private TargetManager targetManager;
    private string user_name = string.Empty;
    /// <summary>
    /// 是否是用户手动更换账号
    /// </summary>
    private bool isChangeAcount;
    /// <summary>
    /// Runs inside ARLoop.Awake's AddComponent call, after the managers are built there, so these
    /// getters find them.
    /// </summary>
    public void Awake()
    {
        moudleManager = ARLoop.Instance.GetMoudleManager();
        requestManager = ARLoop.Instance.GetRequestManager();
        targetManager = ARLoop.Instance.GetTargetManager();
    }

    public void Start()
    {
        // Listeners are added in Start, not Awake, so these events reach no handler here if they
        // are triggered before this component's Start.
        EventDispatcher.AddListener<WWWForm, OnProgress, OnSuccess>(E_eventType.VerificationCodeRequest, RequestVerificationCode);
        EventDispatcher.AddListener<WWWForm, OnProgress, OnSuccess>(E_eventType.UserRequest, RequestUser);
        EventDispatcher.AddListener<WWWForm, OnProgress, OnSuccess>(E_eventType.VideoRequest, RequestVideo);
    }

    public string GetUserName()
    {
        return user_name;
    }

    private void RequestVerificationCode(WWWForm _params, OnProgress onProgress, OnSuccess onSuccess)
    {
        // RequestByPost calls onSuccess only for a response without an error, and it disposes the
        // request object when finished.
        StartCoroutine(requestManager.GetRequest<VerificationCodeRequest>(RequestType.VerificationCodeRequest).RequestByPost(_params, onProgress, onSuccess));
    }

    private void RequestUser(WWWForm _params, OnProgress onProgress, OnSuccess onSuccess)
    {
        StartCoroutine(requestManager.GetRequest<UserRequest>(RequestType.UserRequest).RequestByPost(_params, onProgress, onSuccess));
    }

    private void RequestVideo(WWWForm form, OnProgress onProgress, OnSuccess onSuccess)
    {
        StartCoroutine(requestManager.GetRequest<VideoRequest>(RequestType.VideoRequest).RequestByPost(form, onProgress, onSuccess));
    }
    /// <summary>
    /// 创建完所有的Target
    /// </summary>
    private void CreateAllTarget()
    {

    }



}
