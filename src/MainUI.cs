/*
 * Closes the app from a panel button: Awake finds the close_btn and warning children, and Start
 * attaches a click handler that logs and calls Application.Quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainUI : MonoBehaviour
{
    private Button close_btn;
    private Image net_warning;

    private void Awake()
    {
        close_btn = transform.Find("close_btn").GetComponent<Button>();
        net_warning = transform.Find("warning").GetComponent<Image>();
    }

    // Use this for initialization
    void Start()
    {
        EventListener.Get(close_btn.gameObject).SetEventListener(E_TouchType.OnClick, OnCloseClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCloseClick(GameObject _listener, object _args, params object[] _params)
    {
        Debuger.Log("Quit");
        // Application.Quit has no effect in the Unity editor, only in a built player.
        Application.Quit();
    }
}
