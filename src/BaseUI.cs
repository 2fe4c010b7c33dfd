/*
 * Base for UI screens driven by a UIFSM state machine. OnInit stores the layer root and the
 * machine, so an override must call the base to keep them. Subclasses implement opening, closing,
 * per-frame update, teardown and a change check.
 */
using UnityEngine;

/// <summary>
/// UI基类
/// </summary>
public abstract class BaseUI
{
    /// <summary>
    /// UI类型
    /// </summary>
    public UIType uiType;
    /// <summary>
    /// ui层节点
    /// </summary>
    protected Transform root;
    /// <summary>
    /// 状态机引用
    /// </summary>
    protected UIFSM uifsm;

    public virtual void OnInit(Transform root, UIFSM uifsm)
    {
        this.root = root;
        this.uifsm = uifsm;
    }
    public abstract void OnStart();
    public abstract void OpenUI();
    public abstract void CloseUI();
    public abstract void OnUpdate();
    public abstract void OnDestroy();
    public abstract void CheckChange();
}
