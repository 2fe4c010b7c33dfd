/*
 * Splash state that waits two seconds and then routes. CheckChange, called each frame by the state
 * machine, adds Time.deltaTime to currentTime. Once the total reaches limitTime, it switches to
 * LoginUI if no number is saved under "userphonenumber", or to SlamUI otherwise. OpenUI resets the
 * timer so each showing waits again.
 */
using UnityEngine;

public class StartUI : BaseUI
{
    private float currentTime;
    private float limitTime;

    public override void OnInit(Transform root, UIFSM uifsm)
    {
        base.OnInit(root, uifsm);
        uiType = UIType.StartUI;
        currentTime = 0f;
        limitTime = 2f;
    }

    public override void CloseUI()
    {
        root.gameObject.SetActive(false);
    }

    public override void OnDestroy()
    {

    }

    public override void OnStart()
    {

    }

    public override void OnUpdate()
    {

    }

    public override void CheckChange()
    {
        currentTime += Time.deltaTime;
        if (limitTime <= currentTime)
        {
            // An empty string also counts as no saved number, because GetString returns empty when
            // the key is absent.
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("userphonenumber")))
            {
                uifsm.ChangeUI(UIType.LoginUI);
            }
            else
            {
                uifsm.ChangeUI(UIType.SlamUI);
            }
        }
    }

    public override void OpenUI()
    {
        currentTime = 0f;
        root.gameObject.SetActive(true);
    }
}
