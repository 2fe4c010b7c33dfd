/*
 * Plays an assigned VideoClip on the parent's MeshRenderer material, with track 0 audio routed
 * through an added AudioSource, both looping. Start creates and configures the components, then a
 * coroutine prepares the clip and starts video and audio once it is ready.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Video;

public class Test : MonoBehaviour
{
    [SerializeField] private VideoClip videoToPlayer;
    VideoPlayer videoPLayer;
    VideoSource videoSource;
    AudioSource audioSource;

    // Use this for initialization
    void Start()
    {
        // Keeps the player running while the app is not focused.
        Application.runInBackground = true;
        videoPLayer = gameObject.AddComponent<VideoPlayer>();
        audioSource = gameObject.AddComponent<AudioSource>();

        videoPLayer.playOnAwake = true;
        videoPLayer.isLooping = true;
        audioSource.playOnAwake = true;
        audioSource.loop = true;

        videoPLayer.source = VideoSource.VideoClip;

        videoPLayer.clip = videoToPlayer;
        videoPLayer.audioOutputMode = VideoAudioOutputMode.AudioSource;

        videoPLayer.EnableAudioTrack(0, true);
        videoPLayer.SetTargetAudioSource(0, audioSource);

        videoPLayer.renderMode = VideoRenderMode.MaterialOverride;
        // Requires the parent to have a MeshRenderer; its material is overridden with the video.
        videoPLayer.targetMaterialRenderer = transform.parent.GetComponent<MeshRenderer>();

        StartCoroutine(PlayerVideo());
    }

    IEnumerator PlayerVideo()
    {
        videoPLayer.Prepare();

        // Waits frame by frame until Prepare has finished loading the clip.
        while (!videoPLayer.isPrepared)
        {
            yield return null;
        }
        videoPLayer.Play();
        audioSource.Play();
        while (videoPLayer.isPlaying)
        {
            yield return null;
        }
    }
}
