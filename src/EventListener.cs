using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 捕获UI事件：点击、按下、抬起
/// </summary>
public class EventListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    private Dictionary<E_TouchType, OnTouchHandle> handles = new Dictionary<E_TouchType, OnTouchHandle>();
    private Dictionary<E_TouchType, object> handleArgs = new Dictionary<E_TouchType, object>();

    public static EventListener Get(GameObject go)
    {
        EventListener listener = go.GetComponent<EventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventListener>();
        }
        return listener;
    }

    public void SetEventListener(E_TouchType touchType, OnTouchHandle handle, object args = null)
    {
        handles[touchType] = handle;
        handleArgs[touchType] = args;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Touch(E_TouchType.OnClick);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Touch(E_TouchType.OnDown);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Touch(E_TouchType.OnUp);
    }

    private void Touch(E_TouchType touchType)
    {
        OnTouchHandle handle;
        if (handles.TryGetValue(touchType, out handle))
        {
            handle(gameObject, handleArgs[touchType]);
        }
    }
}
