// Stand-in for the game engine's video player (UnityEngine.Video): it keeps the settings and the
// play state; no video is decoded or shown.
namespace UnityEngine.Video
{
    public enum VideoRenderMode
    {
        CameraNearPlane,
        MaterialOverride,
    }

    public enum VideoSource
    {
        VideoClip,
    }

    public enum VideoAudioOutputMode
    {
        AudioSource,
    }

    public class VideoClip : Object
    {
    }

    public class VideoPlayer : Behaviour
    {
        public VideoRenderMode renderMode;
        public float targetCameraAlpha = 1f;
        public string url;
        public long frame;
        public bool isLooping;
        public bool playOnAwake;
        public VideoSource source;
        public VideoClip clip;
        public VideoAudioOutputMode audioOutputMode;
        public Renderer targetMaterialRenderer;
        private AudioSource audioTarget;

        public bool isPrepared { get; private set; }

        public bool isPlaying { get; private set; }

        public void EnableAudioTrack(ushort trackIndex, bool enabled)
        {
        }

        public void SetTargetAudioSource(ushort trackIndex, AudioSource source)
        {
            audioTarget = source;
        }

        public void Prepare()
        {
            // Prepared at once, as soon as a clip or url is set. In Unity, preparing is
            // asynchronous and completes later.
            isPrepared = clip != null || !string.IsNullOrEmpty(url);
        }

        public void Play()
        {
            Prepare();
            isPlaying = isPrepared;
        }

        public void Stop()
        {
            isPlaying = false;
            isPrepared = false;
        }
    }
}
