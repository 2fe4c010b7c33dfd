// Stand-in for the EasyAR engine and its camera (namespace EasyAR): nothing is recognised from
// pixels. The host says which image the camera sees or loses (CameraDeviceBehaviour.See, Lose), and
// every target of that name whose tracker is tracking and bound to an opened camera, while the
// engine is not paused, raises TargetFound or TargetLost.
using System;
using System.Linq;
using UnityEngine;

namespace EasyAR
{
    public enum StorageType
    {
        Assets,
        Absolute,
    }

    public static class Engine
    {
        internal static bool paused;

        public static void Pause()
        {
            paused = true;
        }
    }

    public class EasyARBehaviour : MonoBehaviour
    {
        public void Initialize()
        {
            Engine.paused = false;
        }
    }

    public class CameraDeviceBehaviour : MonoBehaviour
    {
        internal bool opened;

        public void OpenAndStart()
        {
            opened = true;
        }

        /// <summary>
        /// Host call: the camera sees the image of that name.
        /// </summary>
        public static void See(string imageName)
        {
            foreach (ImageTargetBehaviour target in Targets(imageName).Where(t => !t.found))
            {
                target.found = true;
                if (target.GameObjectActiveControl)
                {
                    target.gameObject.SetActive(true);
                }
                target.Raise(true);
            }
        }

        /// <summary>
        /// Host call: the camera loses the image of that name.
        /// </summary>
        public static void Lose(string imageName)
        {
            foreach (ImageTargetBehaviour target in Targets(imageName).Where(t => t.found))
            {
                target.found = false;
                if (target.GameObjectActiveControl)
                {
                    target.gameObject.SetActive(false);
                }
                target.Raise(false);
            }
        }

        private static ImageTargetBehaviour[] Targets(string imageName)
        {
            return Scene.All<ImageTargetBehaviour>().Where(t => t.Name == imageName && t.tracker != null && t.tracker.tracking
                && t.tracker.cameraDevice != null && t.tracker.cameraDevice.opened && !Engine.paused).ToArray();
        }
    }

    public class ARCameraBehaviour : MonoBehaviour
    {
        private CameraDeviceBehaviour cameraDevice;

        public void Bind(CameraDeviceBehaviour cameraDevice)
        {
            this.cameraDevice = cameraDevice;
        }
    }

    public class ImageTrackerBehaviour : MonoBehaviour
    {
        public int SimultaneousNum = 1;
        internal CameraDeviceBehaviour cameraDevice;
        internal bool tracking = true;

        public void Bind(CameraDeviceBehaviour cameraDevice)
        {
            this.cameraDevice = cameraDevice;
        }

        public void StartTrack()
        {
            tracking = true;
        }

        public void StopTrack()
        {
            tracking = false;
        }
    }

    public class TargetAbstractBehaviour : MonoBehaviour
    {
        public event Action<TargetAbstractBehaviour> TargetFound;
        public event Action<TargetAbstractBehaviour> TargetLost;

        internal void Raise(bool found)
        {
            (found ? TargetFound : TargetLost)?.Invoke(this);
        }
    }

    public class ImageTargetBehaviour : TargetAbstractBehaviour
    {
        public string Path;
        public string Name;
        public StorageType Storage;
        public Vector2 Size;
        public bool ActiveTargetOnStart;
        public bool GameObjectActiveControl;
        internal ImageTrackerBehaviour tracker;
        internal bool found;

        protected virtual void Awake()
        {
        }

        /// <summary>
        /// A target whose object follows tracking stays hidden until it is found.
        /// </summary>
        private void Start()
        {
            if (GameObjectActiveControl && !found)
            {
                gameObject.SetActive(false);
            }
        }

        protected virtual void Update()
        {
        }

        public void Bind(ImageTrackerBehaviour tracker)
        {
            this.tracker = tracker;
        }

        public bool SetupWithImage(string path, StorageType storage, string name)
        {
            Path = path;
            Storage = storage;
            Name = name;
            return true;
        }
    }

    public class VideoPlayerBaseBehaviour : MonoBehaviour
    {
        public enum VideoType
        {
            Normal,
            Common,
        }

        public enum ScaleMode
        {
            StretchToFill,
        }

        public enum ScalePlane
        {
            Image,
            ImageTarget,
        }

        public StorageType Storage;
        public string Path;
        public VideoType Type;
        public ScaleMode VideoScaleMode;
        public ScalePlane VideoScalePlane;
        public float VideoScaleFactorBase;
        public bool EnableAutoPlay;
        public bool EnableLoop;
        public bool OpenWhenStart;
        public bool DisplayTextMessage;
        private bool opened;
        private bool playing;

        public event EventHandler VideoReadyEvent;
        public event EventHandler VideoErrorEvent;

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void Update()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        /// <summary>
        /// Opens the video at Path (nothing is fetched): ready with a path, an error without one.
        /// </summary>
        public void Open()
        {
            opened = !string.IsNullOrEmpty(Path);
            (opened ? VideoReadyEvent : VideoErrorEvent)?.Invoke(this, EventArgs.Empty);
        }

        public bool Play()
        {
            bool acted = opened && !playing;
            playing |= acted;
            return acted;
        }

        public bool Stop()
        {
            bool acted = playing;
            playing = false;
            return acted;
        }

        public bool Pause()
        {
            return Stop();
        }
    }

    public class VideoPlayerBehaviour : VideoPlayerBaseBehaviour
    {
    }
}
