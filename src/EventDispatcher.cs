using System;
using System.Collections.Generic;

/// <summary>
/// 事件分发
/// </summary>
public static class EventDispatcher
{
    private static Dictionary<E_eventType, Delegate> listeners = new Dictionary<E_eventType, Delegate>();

    public static void AddListener(E_eventType eventType, Action handler)
    {
        Add(eventType, handler);
    }

    public static void AddListener<T1, T2, T3>(E_eventType eventType, Action<T1, T2, T3> handler)
    {
        Add(eventType, handler);
    }

    public static void TriggerEvent(E_eventType eventType)
    {
        Action handler = Get(eventType) as Action;
        if (handler != null)
        {
            handler();
        }
    }

    public static void TriggerEvent<T1, T2, T3>(E_eventType eventType, T1 arg1, T2 arg2, T3 arg3)
    {
        Action<T1, T2, T3> handler = Get(eventType) as Action<T1, T2, T3>;
        if (handler != null)
        {
            handler(arg1, arg2, arg3);
        }
    }

    private static void Add(E_eventType eventType, Delegate handler)
    {
        listeners[eventType] = Delegate.Combine(Get(eventType), handler);
    }

    private static Delegate Get(E_eventType eventType)
    {
        Delegate handler;
        listeners.TryGetValue(eventType, out handler);
        return handler;
    }
}
