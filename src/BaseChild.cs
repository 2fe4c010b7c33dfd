/*
 * Base for components that ChildCreater makes: the lifecycle hooks are empty virtuals, and Set
 * receives the config string right after the component is added.
 */
using UnityEngine;

/// <summary>
/// 可选择实现该类
/// </summary>
public abstract class BaseChild : MonoBehaviour
{
    #region 生命周期
    protected virtual void Awake() { }
    protected virtual void Start() { }
    protected virtual void OnEnable() { }
    protected virtual void OnDisable() { }
    protected virtual void Update() { }
    protected virtual void OnDestroy() { }
    #endregion
    public abstract void Set(string config);
}
