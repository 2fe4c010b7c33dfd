// Stand-in for the ShareREC screen recorder (cn.sharerec): nothing is captured. A finished
// recording is an empty file under persistentDataPath/ShareREC, named by its id.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace cn.sharerec
{
    public static class ShareREC
    {
        public static Action OnRecorderStoppedHandler;
        private static bool recording;
        private static bool paused;

        private static string Folder
        {
            get { return Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "ShareREC")).FullName; }
        }

        public static bool IsAvailable()
        {
            return true;
        }

        /// <summary>
        /// Refuses while a recording is under way, paused or not.
        /// </summary>
        public static void StartRecorder()
        {
            if (recording)
            {
                Debug.LogError("ShareREC: a recording is already under way");
                return;
            }
            recording = true;
            paused = false;
        }

        public static void StopRecorder()
        {
            if (!recording)
            {
                return;
            }
            recording = false;
            File.WriteAllBytes(GetLocalVideoPath(DateTime.Now.Ticks), new byte[0]);
            OnRecorderStoppedHandler?.Invoke();
        }

        /// <summary>
        /// A paused recording stays unfinished until it is stopped or dropped.
        /// </summary>
        public static void PauseRecorder()
        {
            paused = recording;
        }

        /// <summary>
        /// Drops the paused, unfinished recording; a running one goes on.
        /// </summary>
        public static void ClearCache()
        {
            recording &= !paused;
            paused = false;
        }

        /// <summary>
        /// The finished recordings' ids, oldest first.
        /// </summary>
        public static long[] ListLocalVideos()
        {
            return Directory.GetFiles(Folder, "*.mp4").Select(f => long.Parse(Path.GetFileNameWithoutExtension(f))).OrderBy(id => id).ToArray();
        }

        public static string GetLocalVideoPath(long id)
        {
            return Path.Combine(Folder, id + ".mp4");
        }
    }
}
