/*
 * An image target that shows a model: Set binds it to the tracker, loads its image, and
 * instantiates the model prefab named by the config as a child at the target's origin.
 */
using EasyAR;
using UnityEngine;


/// <summary>
/// 模型目标父类
/// </summary>
public class ModleTarget : BaseTarget
{
    #region 生命周期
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
        // The Storage argument is not used; the image is always loaded as an absolute path.
        SetupWithImage(Dir, StorageType.Absolute, Name);
        ActiveTargetOnStart = true;
        GameObjectActiveControl = true;
        Size.x = 0;
        Size.y = 0;

        GameObject go = CreaterChild(childConfig);
        go.transform.SetParent(transform);
        go.transform.localPosition = Vector3.zero;
    }
    #endregion



    /// <summary>
    /// 创建子目标的函数
    /// </summary>
    /// <param name="config"></param>
    protected override GameObject CreaterChild(string config)
    {
        // A bad path makes Resources.Load return null, and Instantiate then throws before any
        // parenting.
        GameObject go = Object.Instantiate(Resources.Load(config) as GameObject);
        go.transform.SetParent(transform);
        go.transform.localPosition = Vector3.zero;
        return go;
    }
}
