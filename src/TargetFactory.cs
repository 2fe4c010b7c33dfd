using EasyAR;
using UnityEngine;

/// <summary>
/// 创建目标
/// </summary>
public class TargetFactory
{
    /// <summary>
    /// A template instance is loaded once and cached; every target after that is a clone of this
    /// template.
    /// </summary>
    private GameObject go;

    /// <summary>
    /// 创建目标
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="Path"></param>
    /// <param name="Storage"></param>
    /// <param name="Name"></param>
    /// <param name="config"></param>
    /// <returns></returns>
    public T CreateTarget<T>(ImageTrackerBehaviour tracker, string Path, StorageType Storage, string Name, string config) where T : BaseTarget
    {
        if (go == null)
        {
            // The loaded prefab is the template; it is not put in the scene itself.
            go = Resources.Load("ImageTarget") as GameObject;
        }
        GameObject g = Object.Instantiate(go);
        // The component is added before Set so that Set can configure the image and tracker
        // binding on the new object.
        T t = g.AddComponent<T>();
        t.Set(tracker, Path, Storage, Name, config);
        return t;
    }
}
