/*
 * Lifecycle contract for the managers: OnInit with a JSON config string, OnStart, an optional
 * OnUpdate and OnDestroy, plus an init flag read through IsInit.
 */
using UnityEngine;

/// <summary>
/// 控制器基类
/// </summary>
public abstract class BaseManager
{
    protected bool isInit;

    public abstract void OnInit(string configJson = "{}");
    public abstract void OnStart();
    public virtual void OnUpdate()
    {

    }
    public abstract void OnDestroy();


    public bool IsInit()
    {
        return isInit;
    }
}
