/*
 * Instantiates the prefab at the Resources path given by config, adds a T component to it and
 * passes the same config to its Set.
 */
using UnityEngine;

/// <summary>
/// 创建子目标
/// </summary>
public class ChildCreater
{
    public T CreateChild<T>(TargetType targetType, string config) where T : BaseChild
    {
        GameObject go = Object.Instantiate(Resources.Load(config) as GameObject);
        T t = go.AddComponent<T>();
        t.Set(config);
        return t;
    }
}
