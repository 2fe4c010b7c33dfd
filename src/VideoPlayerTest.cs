/*
 * Attaches a video player to this object and ties its playback to the parent image target, so the
 * video plays while the target is found and pauses when it is lost.
 */
using EasyAR;
using UnityEngine;

public class VideoPlayerTest : MonoBehaviour
{
	
	MyVideoPlayer videoPlayer;
	ImageTargetBehaviour target;
	
	void Awake()
	{
		// The parent must carry an ImageTargetBehaviour, otherwise target is null and the event
		// subscriptions below throw.
		target = transform.parent.GetComponent<ImageTargetBehaviour>();
		// Set runs before the subscriptions so videoPlayer exists by the time OnFound or OnLost
		// can fire.
		Set();
		target.TargetFound += OnFound;
		target.TargetLost += OnLost;
	}

	void Set()
	{
		videoPlayer = gameObject.AddComponent<MyVideoPlayer>();
		videoPlayer.Storage = StorageType.Absolute;
		videoPlayer.Path = "http://192.168.1.6/upload/test.mp4";
		videoPlayer.Type = VideoPlayerBaseBehaviour.VideoType.Normal;
		videoPlayer.VideoScaleMode = VideoPlayerBaseBehaviour.ScaleMode.StretchToFill;
		videoPlayer.VideoScalePlane = VideoPlayerBaseBehaviour.ScalePlane.ImageTarget;
		videoPlayer.VideoScaleFactorBase = 1;
		videoPlayer.EnableAutoPlay = true;
		videoPlayer.EnableLoop = true;
		videoPlayer.OpenWhenStart = false;
		videoPlayer.DisplayTextMessage = true;
		videoPlayer.VideoErrorEvent += VideoError;
		
		// Opened here explicitly because OpenWhenStart is false.
		videoPlayer.Open();
	}

	void Update()
	{
	}

	void VideoError(object obj, System.EventArgs e)
	{
		Debuger.Log("错误: " + e);
	}

	void OnFound(TargetAbstractBehaviour behaviour) 
	{
        Debug.Log("found");
		if (videoPlayer.Play())
			Debuger.Log("视频播放");
	}

	void OnLost(TargetAbstractBehaviour behaviour)
	{
		if(videoPlayer.Pause())
			Debuger.Log("视频暂停");
	}
	
	
}
