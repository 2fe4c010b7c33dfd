/*
 * An image target that plays a video on a child player while the target image is tracked. Set
 * binds the target to its tracker, loads the image, sets its size and hides it with zero scale.
 * CreaterChild then instantiates the VideoPlayer prefab under the target and points it at the
 * config URL. When the target is found, the player is activated and the video is either opened or,
 * once it is ready, played; when the target is lost, the player is deactivated and stopped. The
 * isOpen flag, set by the ready and error events, decides between opening and playing.
 */
using UnityEngine;
using EasyAR;
using System;
using UnityEngine.UI;

namespace EasyAR
{
    /// <summary>
    /// 视频目标
    /// </summary>
    public class VideoTarget : BaseTarget
    {

        private MyVideoPlayer videoPlayer;
        private bool isOpen;

        #region 基类函数
        /// <summary>
        /// 创建目标函数
        /// </summary>
        /// <param name="tracker">所属目标追踪器</param>
        /// <param name="Dir">目标地址</param>
        /// <param name="Storage">文件类型（绝对路径，项目内路径等）</param>
        /// <param name="Name">目标名称</param>
        /// <param name="config">子目标配置信息或地址</param>
        public override void Set(ImageTrackerBehaviour tracker, string Dir, StorageType Storage, string Name, string childConfig)
        {
            this.tracker = tracker;
            Bind(tracker);
            if (SetupWithImage(Dir, Storage, Name))
            {
                Debuger.Log("获取图片成功！！！ " + Dir);
            }
            ActiveTargetOnStart = true;
            GameObjectActiveControl = true;
            // A size of 4.8 by 3.6 is a 4:3 aspect ratio.
            Size.x = 4.8f;
            Size.y = 3.6f;
            transform.localScale = Vector3.zero;

            GameObject video = CreaterChild(childConfig);
            video.transform.SetParent(transform);
        }

        #endregion


        protected override void Awake()
        {
            base.Awake();
        }

        protected override void OnFound(TargetAbstractBehaviour behaviour)
        {
            // base.OnFound is not called; its body is empty anyway.
            gameObject.SetActive(true);
            videoPlayer.gameObject.SetActive(true);
            // Until OnReadyEvent has fired, finding the target asks the player to open the video,
            // and playback starts from the ready event; after that, each found calls Play.
            if (!isOpen)
            {
                videoPlayer.Open();
            }
            else
            {
                if (videoPlayer.Play())
                {
                    Debuger.Log("视频播放");
                }
            }
        }

        protected override void OnLost(TargetAbstractBehaviour behaviour)
        {
            Debuger.Log("Lost");
            gameObject.SetActive(false);
            videoPlayer.gameObject.SetActive(false);
            if (videoPlayer.Stop())
            {
                Debuger.Log("视频停止");
            }
        }


        /// <summary>
        /// 在确认视频成功打开后，快速启动播放
        /// 
        /// 注意：当视频加载较慢时，可能会错过easyAR提供的视频播放完成的回调事件处理
        ///       解决方案：定义一个bool变量来接受视频播放完成的状态，将相应操作放置到update中对bool变量进行判断来进行相应操作
        /// </summary>
        private void OnReadyEvent(object sender, EventArgs e)
        {
            // Playback starts as soon as the video is ready, unless the target has been lost since
            // Open was called; the next found plays it then.
            isOpen = true;
            if (gameObject.activeSelf && videoPlayer.Play())
            {
                Debuger.Log("视频播放");
            }
        }

        private void OnErrorEvent(object sender, EventArgs e)
        {
            // An error clears isOpen, so the next time the target is found the player tries Open
            // again.
            isOpen = false;
        }

        /// <summary>
        /// 根据传入的config配置等属性信息创建子target或者其他父target类型的游戏物体
        /// </summary>
        /// <param name="config">视频地址</param>
        /// <returns></returns>
        protected override GameObject CreaterChild(string config)
        {
            // The VideoPlayer prefab must carry a MyVideoPlayer component, or the Set call below
            // throws.
            GameObject go = UnityEngine.Object.Instantiate(Resources.Load("VideoPlayer") as GameObject);
            videoPlayer = go.gameObject.GetComponent<MyVideoPlayer>();
            videoPlayer.Set(config);
            // Set turns off autoplay and open-at-start, so the video opens only through the Open
            // call in OnFound, and these handlers report the result.
            videoPlayer.VideoReadyEvent += OnReadyEvent;
            videoPlayer.VideoErrorEvent += OnErrorEvent;

            go.transform.SetParent(transform);
            // Places the player half a unit above the target's centre on local Y.
            go.transform.localPosition = new Vector3(0, 0.5f, 0);
            return go;
        }
    }
}
