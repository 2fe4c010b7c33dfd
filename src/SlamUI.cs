/*
 * Drives an AR capture screen with one shot button: a quick tap saves a screenshot, while holding
 * it past half a second records the screen with ShareREC, with the circle image filling as
 * progress. OnDown arms a hold timer that OnUpdate advances; once the timer passes 0.5 s, OnUpdate
 * starts the recorder and grows circle.fillAmount. OnUp then reads the timer and the fill to treat
 * the press as a photo, a finished video or a cancelled recording. After a capture, the shot
 * controls give way to back and share buttons, and the WeChat buttons pass either the PNG path in
 * fileName or videoPlayer.url to ARLoop, depending on shareType. The share panel slides in and out
 * with one reusable tween built in OnInit, which must run before OnStart wires the listeners to
 * the fields it fills.
 */
using System.Collections;
using System.IO;
using cn.sharerec;
using cn.sharesdk.unity3d;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class SlamUI : BaseUI
{
    Text debugTxt;
    Button shot;
    Image circle;
    Transform tips;

    Button back_btn;
    Button share_btn;
    RawImage sharBG;
    /// <summary>
    /// Screenshot from the last photo; it is shown on sharBG and destroyed by DisposeTmpTex when
    /// the user goes back.
    /// </summary>
    Texture2D tmp_tex;

    VideoPlayer videoPlayer;

    private bool isCountdown;//是否在倒数

    /// <summary>
    /// Seconds the shot button has been held, counted up to the 0.5 s threshold that separates a
    /// tap from a hold.
    /// </summary>
    private float countdown;

    private bool isVideotape;//是否录屏

    private float videoCountdown;//录屏倒计时

    /// <summary>
    /// 分享的数据类型
    /// </summary>
    ShareType shareType;

    RectTransform share_root;
    Button weixin_btn;
    Button CircleOfFriends;
    Button hide_btn;
    /// <summary>
    /// Slide tween for share_root, replayed forward by the share button and backward by the hide
    /// button.
    /// </summary>
    Tween tw;

    /// <summary>
    /// 平台类型
    /// </summary>
    PlatformType platformType;

    /// <summary>
    /// 分享图片的路径
    /// </summary>
    string fileName;

    public enum ShareType : byte
    {
        None = 0,
        Video,
        Photo
    }

    public override void OnInit(Transform root, UIFSM uifsm)
    {
        base.OnInit(root, uifsm);
        debugTxt = root.Find("Text").GetComponent<Text>();
        uiType = UIType.SlamUI;
        shot = root.Find("shot_root/Shot_btn").GetComponent<Button>();
        circle = root.Find("shot_root/circle").GetComponent<Image>();
        tips = root.Find("shot_root/Tips");

        back_btn = root.Find("back_btn").GetComponent<Button>();
        share_btn = root.Find("share_btn").GetComponent<Button>();
        sharBG = root.Find("shareBG").GetComponent<RawImage>();

        videoPlayer = GameObject.FindObjectOfType<VideoPlayer>();

        share_root = root.Find("shareRoot") as RectTransform;
        weixin_btn = root.Find("shareRoot/weixin_share").GetComponent<Button>();
        CircleOfFriends = root.Find("shareRoot/CircleOfFriends_share").GetComponent<Button>();
        hide_btn = root.Find("shareRoot/hide_btn").GetComponent<Button>();

        tmp_tex = null;
        isCountdown = false;
        countdown = 0;
        isVideotape = false;
        videoCountdown = 0;
        fileName = string.Empty;
        shareType = ShareType.None;

        // The target Y is the panel's own height above its start, e.g. a 300-unit-tall panel at y
        // = -450 slides to y = -150.
        float downY = share_root.transform.localPosition.y + share_root.rect.height;

        tw = share_root.DOLocalMoveY(downY, 0.5f).SetEase(Ease.Linear);
        // Once the panel has slid in, the share and back buttons are hidden so the panel takes
        // their place; OnHideClick shows them again.
        tw.OnComplete(() =>
        {
            share_btn.gameObject.SetActive(false);
            back_btn.gameObject.SetActive(false);
        });
        // Paused and not auto-killed, so it doesn't play on creation and isn't discarded after its
        // first run, which lets PlayForward and PlayBackwards reuse it.
        tw.Pause();
        tw.SetAutoKill(false);

        // ShareREC calls this when recording stops; it points the video player at the newest local
        // recording and plays it.
        ShareREC.OnRecorderStoppedHandler = GetVideoUrl;
    }

    public override void CloseUI()
    {
        root.gameObject.SetActive(false);
    }
    public override void OnDestroy() { }
    public override void OnStart()
    {
        EventListener.Get(shot.gameObject).SetEventListener(E_TouchType.OnDown, OnDown, null);//按下时开倒计时判定是长按还是短按
        EventListener.Get(shot.gameObject).SetEventListener(E_TouchType.OnUp, OnUp, null);
        EventListener.Get(back_btn.gameObject).SetEventListener(E_TouchType.OnClick, OnBackClick, null);
        EventListener.Get(share_btn.gameObject).SetEventListener(E_TouchType.OnClick, OnShareClick, null);

        EventListener.Get(weixin_btn.gameObject).SetEventListener(E_TouchType.OnClick, OnWeiXinClick, null);
        EventListener.Get(CircleOfFriends.gameObject).SetEventListener(E_TouchType.OnClick, OnCircleOfFriendsClick, null);
        EventListener.Get(hide_btn.gameObject).SetEventListener(E_TouchType.OnClick, OnHideClick, null);
    }
    public override void OnUpdate()
    {
        // While the button is held, countdown grows by frame time. On the first frame it passes
        // 0.5 s, the code switches from the hold timer to recording and resets countdown to 0.
        if (isCountdown && countdown <= 0.5f)
        {
            countdown += Time.deltaTime;
        }
        if (isCountdown && countdown > 0.5f)
        {
            isCountdown = false;
            isVideotape = true;
            countdown = 0;
            if (!ShareREC.IsAvailable())
            {
                debugTxt.text = "设备不支持";
            }
            ShareREC.StartRecorder();
        }

        // At 0.125 per second the circle fills in 8 s, e.g. about 0.0021 per frame at 60 fps. When
        // full, the recorder stops and the fill stays at 1 until OnUp reads it.
        if (isVideotape && circle.fillAmount < 1)
        {
            circle.fillAmount += 0.125f * Time.deltaTime;
        }
        else if (isVideotape && circle.fillAmount >= 1)
        {
            ShareREC.StopRecorder();

            isVideotape = false;
        }
    }
    public override void CheckChange() { }
    public override void OpenUI()
    {
        root.gameObject.SetActive(true);

        // Recording progress is drawn through fillAmount, which only takes effect on a Filled
        // image.
        if (circle.type != Image.Type.Filled)
        {
            circle.type = Image.Type.Filled;
        }
        circle.fillAmount = 0;

        EventDispatcher.TriggerEvent(E_eventType.ARInit);
    }

    private void OnDown(GameObject _listener, object _args, params object[] _params)
    {
        if (tips.gameObject.activeSelf)
        {
            tips.gameObject.SetActive(false);
        }

        // Only arms the timer; OnUpdate decides whether the press becomes a recording.
        isCountdown = true;
    }
    private void OnUp(GameObject _listener, object _args, params object[] _params)
    {
        // The fill is checked too, because countdown is reset to 0 once recording starts, so a
        // long hold also reads 0 at release. The fill, grown in that same update, tells the two
        // cases apart.
        if (countdown <= 0.5f && circle.fillAmount == 0)
        {
            sharBG.gameObject.SetActive(true);
            tmp_tex = CaptureCamera(Camera.main, new Rect(0, 0, Screen.width, Screen.height));
            sharBG.texture = tmp_tex;
            // Hides the shot button's parent, so the circle and the tips go with it.
            _listener.transform.parent.gameObject.SetActive(false);
            share_btn.gameObject.SetActive(true);
            back_btn.gameObject.SetActive(true);

            shareType = ShareType.Photo;
        }

        // Only a full 8 s fill counts as a finished video. An earlier release, or a photo, pauses
        // the recorder and ends in ClearCache, which drops the unfinished recording.
        if (circle.fillAmount >= 1)
        {
            Debuger.Log("录屏完成");
            _listener.transform.parent.gameObject.SetActive(false);
            share_btn.gameObject.SetActive(true);
            back_btn.gameObject.SetActive(true);
            shareType = ShareType.Video;

            // Plays the recording over the camera view at half opacity.
            videoPlayer.renderMode = VideoRenderMode.CameraNearPlane;
            videoPlayer.targetCameraAlpha = 0.5f;
            // Takes the newest recording as the last list entry; with none, the previous url stays.
            long[] items = ShareREC.ListLocalVideos();
            if (items.Length > 0)
            {
                videoPlayer.url = ShareREC.GetLocalVideoPath(items[items.Length - 1]);
            }
            debugTxt.text = videoPlayer.url;
            videoPlayer.frame = 100;
            videoPlayer.isLooping = true;

            videoPlayer.Play();
        }
        else
        {
            ShareREC.PauseRecorder();
            ShareREC.ClearCache();
        }

        // Reset so the next press starts again from tap detection with an empty circle.
        circle.fillAmount = 0;
        isCountdown = false;
        videoCountdown = 0;
        countdown = 0;
        isVideotape = false;
    }

    void GetVideoUrl()
    {
        // Uses the same newest-recording lookup as OnUp. If the list is empty, the player keeps
        // its previous url.
        long[] items = ShareREC.ListLocalVideos();
        if (items.Length > 0)
        {
            videoPlayer.url = ShareREC.GetLocalVideoPath(items[items.Length - 1]);
        }
        Debuger.Log("视频路径：" + videoPlayer.url);
        videoPlayer.Play();
    }

    Texture2D CaptureCamera(Camera camera, Rect rect)
    {
        // Render target sized to the capture rect, with no depth buffer.
        RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 0);

        camera.targetTexture = rt;
        camera.Render();
        // ReadPixels copies from the active render target, so rt has to be made active before the
        // read.
        RenderTexture.active = rt;

        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();

        // Puts the camera back to rendering on screen and clears the active target before rt is
        // freed.
        camera.targetTexture = null;
        RenderTexture.active = null;
        GameObject.Destroy(rt);

        System.DateTime timeNow = System.DateTime.Now;
        // Parts are zero-padded, so each second has its own name. Two captures in one second write
        // to one file.
        string fn = timeNow.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        byte[] bytes = screenShot.EncodeToPNG();
        fn = Application.persistentDataPath + "/" + fn + ".png";
        File.WriteAllBytes(fn, bytes);

        // Kept for OnWeiXinClick and OnCircleOfFriendsClick, which share the photo through this
        // path.
        fileName = fn;

        return screenShot;
    }

    /// <summary>
    /// Coroutine form of the hold recording. Each frame while isVideotape stays true, it adds frame
    /// time to videoCountdown and fills the circle at the same 0.125 per second, so 8 s fills it. A
    /// full run stops the recorder; ending earlier pauses it and clears the cache.
    /// </summary>
    IEnumerator Videotape()
    {
        Debuger.Log("录屏开始");
        if (ShareREC.IsAvailable())
        {
            ShareREC.StartRecorder();
        }
        else
        {
            Debuger.Log("ShareRec不支持该机型");
        }

        while (isVideotape && videoCountdown < 8)
        {
            videoCountdown += Time.deltaTime;
            circle.fillAmount += 0.125f * Time.deltaTime;
            yield return null;
        }
        if (videoCountdown >= 8)
        {
            ShareREC.StopRecorder();
        }
        else
        {
            Debuger.Log("取消录屏");
            ShareREC.PauseRecorder();
            ShareREC.ClearCache();
        }
    }

    /// <summary>
    /// 分享按钮点击事件
    /// </summary>
    /// <param name="_listener"></param>
    /// <param name="_args"></param>
    /// <param name="_params"></param>
    void OnShareClick(GameObject _listener, object _args, params object[] _params)
    {
        // Slides the share panel in; the tween's completion then hides the share and back buttons.
        tw.PlayForward();
    }

    /// <summary>
    /// 返回按钮点击事件
    /// </summary>
    /// <param name="_listener"></param>
    /// <param name="_args"></param>
    /// <param name="_params"></param>
    void OnBackClick(GameObject _listener, object _args, params object[] _params)
    {
        // Returns to the shot controls; _listener is back_btn itself, hidden here until the next
        // capture shows it.
        sharBG.gameObject.SetActive(false);
        shot.transform.parent.gameObject.SetActive(true);
        share_btn.gameObject.SetActive(false);
        _listener.SetActive(false);
        switch (shareType)
        {
            case ShareType.None:
                break;
            case ShareType.Video:
                videoPlayer.Stop();
                break;
            case ShareType.Photo:
                DisposeTmpTex();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 点击分享到微信好友
    /// </summary>
    /// <param name="_listener"></param>
    /// <param name="_args"></param>
    /// <param name="_params"></param>
    void OnWeiXinClick(GameObject _listener, object _args, params object[] _params)
    {
        // A video shares the local file path held in videoPlayer.url, and a photo shares the PNG
        // path saved by CaptureCamera; with None, nothing is sent.
        switch (shareType)
        {
            case ShareType.None:
                break;
            case ShareType.Video:
                ARLoop.Instance.ShareVideo(videoPlayer.url, PlatformType.WeChat);
                break;
            case ShareType.Photo:
                ARLoop.Instance.ShareImage(fileName, PlatformType.WeChat);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 分享到微信朋友圈
    /// </summary>
    /// <param name="_listener"></param>
    /// <param name="_args"></param>
    /// <param name="_params"></param>
    void OnCircleOfFriendsClick(GameObject _listener, object _args, params object[] _params)
    {
        // Same routing as OnWeiXinClick, sent to the Moments platform instead.
        switch (shareType)
        {
            case ShareType.None:
                break;
            case ShareType.Video:
                ARLoop.Instance.ShareVideo(videoPlayer.url, PlatformType.WeChatMoments);
                break;
            case ShareType.Photo:
                ARLoop.Instance.ShareImage(fileName, PlatformType.WeChatMoments);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 收起分享界面
    /// </summary>
    /// <param name="_listener"></param>
    /// <param name="_args"></param>
    /// <param name="_params"></param>
    void OnHideClick(GameObject _listener, object _args, params object[] _params)
    {
        // Share and back are shown again because the completion of the forward slide hid them.
        tw.PlayBackwards();
        share_btn.gameObject.SetActive(true);
        back_btn.gameObject.SetActive(true);
    }

    void DisposeTmpTex()
    {
        // The texture is unhooked from sharBG first, so the image no longer points at the texture
        // being destroyed.
        sharBG.texture = null;
        GameObject.Destroy(tmp_tex);
    }

    void ShareVideo()
    {
        long[] items = ShareREC.ListLocalVideos();
        byte[] data = File.ReadAllBytes(Application.streamingAssetsPath + "/4-3_2.mp4");
    }

    void OnVideoRequestSuccess(WWW www)
    {
        // Treats the response body as a video URL and shares it on WeChat.
        Debug.Log(www.text);

        ARLoop.Instance.ShareVideo(www.text, PlatformType.WeChat);
    }
}
