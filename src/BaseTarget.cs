/*
 * Base for image targets. Awake subscribes the overridable OnFound and OnLost callbacks to the
 * tracking events, so a subclass that overrides Awake must call base.Awake to keep them.
 * Subclasses supply Set, which configures and binds the target, and CreaterChild, which builds
 * what the target shows.
 */
using EasyAR;
using UnityEngine;

/// <summary>
/// 目标基类
/// </summary>
public abstract class BaseTarget : ImageTargetBehaviour
{
    protected ImageTrackerBehaviour tracker;
    protected ChildCreater childCreater;
    public abstract void Set(ImageTrackerBehaviour tracker, string Dir, StorageType Storage, string Name, string childConfig);
    protected abstract GameObject CreaterChild(string config);
    #region 生命周期
    protected override void Awake()
    {
        base.Awake();
        TargetFound += OnFound;
        TargetLost += OnLost;
    }
    #endregion

    #region 回调函数
    protected virtual void OnFound(TargetAbstractBehaviour behaviour)
    {

    }

    protected virtual void OnLost(TargetAbstractBehaviour behaviour)
    {

    }
    #endregion
}
