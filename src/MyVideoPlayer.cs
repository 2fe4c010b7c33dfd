/*
 * A video player whose lifecycle overrides only call the base. Set configures it for one video at
 * an absolute path, stretched to fill the target image, with no autoplay, no loop and no opening
 * at start. Playback therefore begins only when a caller opens and plays it.
 */
using EasyAR;
using UnityEngine;

public class MyVideoPlayer : VideoPlayerBehaviour
{
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }
    protected override void Update()
    {
        base.Update();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    public void Set(string url)
    {

        Storage = StorageType.Absolute;

        Path = url;
        Debuger.Log("视频路径: " + url);
        Type = VideoPlayerBaseBehaviour.VideoType.Common;
        VideoScaleMode = VideoPlayerBaseBehaviour.ScaleMode.StretchToFill;
        VideoScalePlane = ScalePlane.Image;
        VideoScaleFactorBase = 1;
        EnableAutoPlay = false;
        EnableLoop = false;
        OpenWhenStart = false;
        DisplayTextMessage = true;
    }
}
