/*
 * Keeps a set of image targets tied to the scene's EasyAR image tracker. OnInit must run before
 * anything else, since it creates the factory and the dictionary and finds the tracker, the tagged
 * root and the FireflyTarget. OnStart then subscribes to events: StartTrack and StopTrack drive
 * every tracker in the list, and CreateTarget builds the video targets. Each target comes from the
 * factory, is stored by name and is placed under the root. Clean destroys them all.
 */
using DG.Tweening;
using EasyAR;
using System;
using System.Collections.Generic;
using UnityEngine;
public class TargetManager
{
    private TargetFactory targetFactory;
    private Dictionary<string, BaseTarget> targets;
    private ImageTrackerBehaviour tracker;
    private List<ImageTrackerBehaviour> trackers;
    private GameObject target_root;
    private FireflyTarget fireflyTarget;

    public TargetManager()
    {
    }

    public void OnDestroy()
    {
    }

    public void OnInit()
    {
        this.targetFactory = new TargetFactory();
        this.targets = new Dictionary<string, BaseTarget>();
        target_root = GameObject.FindWithTag("TargetRoot");
        fireflyTarget = UnityEngine.Object.FindObjectOfType<FireflyTarget>();
        tracker = UnityEngine.Object.FindObjectOfType<EasyAR.ImageTrackerBehaviour>();
        trackers = new List<ImageTrackerBehaviour>();
        trackers.Add(tracker);
    }

    public void OnStart()
    {
        EventDispatcher.AddListener(E_eventType.StartTrack, StartTrack);
        EventDispatcher.AddListener(E_eventType.StopTrack, StopTrack);
        EventDispatcher.AddListener(E_eventType.CreateTarget, CreateAllVideoTarget);
    }

    public void OnUpdate()
    {
    }
    #region 创建目标图组
    public void CreateAllVideoTarget()
    {
        // Returns at once if any target already exists, so repeated CreateTarget events do not
        // call Dictionary.Add again with names it already holds.
        if (targets.Count > 0)
            return;
        // Builds 44 targets, for indices 0 to 43. For example, i = 5 gives marker "4-3_5.jpg" and
        // video "4-3_5.mp4".
        for (int i = 0; i < 44; i++)
        {
            string dataName = string.Format("{0}_{1}.jpg", "4-3", i);//数据集名称
            string video_name = string.Format("{0}_{1}.mp4", "4-3", i);//视频名称
            AddTarget(tracker, TargetType.VideoChild, dataName, video_name);
        }
    }
    #endregion
    #region 添加一个数据集目标  

    /// <summary>
    /// 添加一个数据集目标 
    /// </summary>
    /// <param name="tracker">所挂载的数据集追踪器</param>
    /// <param name="targetType">类型</param>
    /// <param name="Name">名称</param>
    /// <param name="config">配置的参数</param>
    private BaseTarget AddTarget(ImageTrackerBehaviour tracker, TargetType targetType, string Name, string config)
    {
        BaseTarget target = null;
        switch (targetType)
        {
            case TargetType.None:
                break;
            case TargetType.VideoChild:
                // The marker image is loaded from the assets folder, and config is appended to the
                // URL used as the video source.
                target = targetFactory.CreateTarget<VideoTarget>(tracker, string.Format("maker&video/marker/{0}", Name), StorageType.Assets, Name, string.Format("http://videos.example/video/{0}", config));
                break;
            case TargetType.ModleChild:
                // The marker is read from an absolute path under persistentDataPath, in a folder
                // named after the current user name.
                target = targetFactory.CreateTarget<ModleTarget>(tracker, Application.persistentDataPath + "/marker/" + Controller.Instance.GetUserName() + "/" + Name, StorageType.Absolute, Name, config);
                break;
            default:
                break;
        }
        // Name is the dictionary key, so adding a name that is already present throws
        // ArgumentException.
        targets.Add(Name, target);
        // Passing false for worldPositionStays keeps the target's local position, rotation and
        // scale, now relative to the root.
        target.transform.SetParent(target_root.transform, false);
        return target;
    }
    #endregion

    #region 开始追踪和结束追踪
    private void StartTrack()
    {
        // The list holds only the single tracker found in OnInit.
        foreach (var tracker in trackers)
        {
            tracker.StartTrack();
        }
    }
    private void StopTrack()
    {
        foreach (var tracker in trackers)
        {
            tracker.StopTrack();
        }
    }
    #endregion
    /// <summary>
    /// 销毁目标
    /// </summary>
    public void Clean()
    {
        // The created GameObjects are destroyed and the dictionary emptied, which lets
        // CreateAllVideoTarget run again.
        foreach (var target in targets.Values)
        {
            UnityEngine.Object.Destroy(target.gameObject);
        }
        targets.Clear();
    }
}
