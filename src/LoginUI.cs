/*
 * Runs a phone-number login screen. OnInit looks up the inputs, buttons and countdown text under
 * the root transform, and OnStart attaches the typing and click listeners, so OnInit has to run
 * first. Requesting a code checks the number, hides the request button, starts a countdown
 * coroutine, and dispatches a VerificationCodeRequest event carrying the number in a form. Logging
 * in checks the number and a six-character code, then dispatches UserRequest. A reply with status
 * 1 saves the number in PlayerPrefs and switches the state machine to SlamUI. CloseUI clears
 * isCountdown, which makes the running countdown reset itself and stop.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shape of the login reply that LitJson fills in OnLoginSuccess; status 1 counts as success there,
/// and any other value is logged together with msg.
/// </summary>
public class LoginMsg
{
    public int status
    {
        get;
        set;
    }
    public string msg
    {
        get;
        set;
    }
}
public class LoginUI : BaseUI
{
    private InputField Account;
    private InputField verificationCode_Input;

    private Transform countdownRoot;
    private Text countdown;

    private Button login_btn;
    private Button verificationCode_btn;
    private Button clean_btn;

    private bool isInput;//有無輸入
    /// <summary>
    /// True while a countdown runs. Clearing it from outside, as CloseUI does, makes StarCountdown
    /// reset the display and exit when it next checks the flag.
    /// </summary>
    private bool isCountdown;
    /// <summary>
    /// Seconds left. It is set to 60 in OnInit and put back to 60 only when StarCountdown exits, so
    /// the next request starts a full countdown.
    /// </summary>
    private int countdown_num;

    public override void CloseUI()
    {
        root.gameObject.SetActive(false);
        // The coroutine is inside a one-second wait, so clearing the flag takes effect when it
        // wakes, not at once.
        isCountdown = false;
        verificationCode_btn.gameObject.SetActive(true);
        countdownRoot.gameObject.SetActive(false);
        countdown.text = string.Empty;
    }

    public override void OnDestroy()
    {

    }

    public override void OnInit(Transform root, UIFSM uifsm)
    {
        base.OnInit(root, uifsm);
        uiType = UIType.LoginUI;
        // The Find paths must match the prefab hierarchy; if a child is missing, Find returns null
        // and GetComponent throws.
        Account = root.Find("Account_Icon/Account").GetComponent<InputField>();
        verificationCode_Input = root.Find("verificationCode_Icon/verificationCode_Input").GetComponent<InputField>();

        countdownRoot = root.Find("countdownRoot");
        countdown = root.Find("countdownRoot/countdown_txt").GetComponent<Text>();

        login_btn = root.Find("login_btn").GetComponent<Button>();
        verificationCode_btn = root.Find("verificationCode_Icon/verificationCode_btn").GetComponent<Button>();
        clean_btn = root.Find("Account_Icon/clean_btn").GetComponent<Button>();

        isInput = false;
        isCountdown = false;
        countdown_num = 60;
    }

    public override void OnStart()
    {
        Account.ActivateInputField();
        verificationCode_Input.ActivateInputField();

        // Only changes to the account field show or hide the clear button; the code field has no
        // listener.
        Account.onValueChanged.AddListener(OnInputChange);
        EventListener.Get(login_btn.gameObject).SetEventListener(E_TouchType.OnClick, OnLoginClick);
        EventListener.Get(verificationCode_btn.gameObject).SetEventListener(E_TouchType.OnClick, OnVerificationCodeClick);
        EventListener.Get(clean_btn.gameObject).SetEventListener(E_TouchType.OnClick, OnCleanClick);
    }

    public override void OnUpdate()
    {

    }

    public override void CheckChange()
    {

    }

    public override void OpenUI()
    {
        root.gameObject.SetActive(true);
        Account.text = string.Empty;
        verificationCode_Input.text = string.Empty;
    }

    /// <summary>
    /// 打字
    /// </summary>
    private void OnInputChange(string value)
    {
        // Empty text hides the clear button and any other text shows it.
        if (value == string.Empty)
        {
            clean_btn.gameObject.SetActive(false);
            return;
        }

        clean_btn.gameObject.SetActive(true);
    }

    /// <summary>
    /// 清理Input
    /// </summary>
    private void OnCleanClick(GameObject _listener, object _args, params object[] _params)
    {
        Account.text = string.Empty;
    }

    /// <summary>
    /// 發送驗證碼
    /// </summary>
    private void OnVerificationCodeClick(GameObject _listener, object _args, params object[] _params)
    {
        // An empty or invalid number returns without any message to the user.
        if (string.IsNullOrEmpty(Account.text))
        {
            return;
        }

        if (!CheckPhoneIsAble(Account.text))
        {
            return;
        }

        // The request button stays hidden until StarCountdown resets or CloseUI runs, so no second
        // code can be requested during the countdown.
        countdownRoot.gameObject.SetActive(true);
        verificationCode_btn.gameObject.SetActive(false);
        _listener.SetActive(false);
        countdownRoot.gameObject.SetActive(true);
        isCountdown = true;

        // The coroutine runs on ARLoop.Instance and ends only through its own isCountdown check.
        ARLoop.Instance.StartCoroutine(StarCountdown());

        WWWForm form = new WWWForm();
        form.AddField("mobile", Account.text);
        // No progress callback is passed; the reply goes to OnVerificationCodeSuccess.
        EventDispatcher.TriggerEvent<WWWForm, OnProgress, OnSuccess>(E_eventType.VerificationCodeRequest, form, null, OnVerificationCodeSuccess);
    }

    /// <summary>
    /// 拿驗證碼成功
    /// </summary>
    private void OnVerificationCodeSuccess(WWW www)
    {

        // The verification reply is only logged; nothing else reads it.
        Debuger.Log(www.text);
    }
    /// <summary>
    /// 倒数计时
    /// </summary>
    private IEnumerator StarCountdown()
    {

        // Worked run: it shows 60, waits a second, drops to 59, and so on, showing 1 last. Then
        // the count hits 0 and the flag is cleared. Since 0 still passes the loop test, the next
        // pass takes the reset branch, which clears the text and sets 60 again.
        while (countdown_num >= 0)
        {
            if (isCountdown)
            {
                countdown.text = countdown_num.ToString();
                yield return new WaitForSeconds(1f);
                countdown_num--;
                if (countdown_num == 0)
                {
                    isCountdown = false;
                }
            }
            else
            {
                // Reset branch, reached at the natural end or after CloseUI clears the flag,
                // brings back the request button for another try.
                isCountdown = false;
                countdown.text = string.Empty;
                countdownRoot.gameObject.SetActive(false);
                countdown_num = 60;
                verificationCode_btn.gameObject.SetActive(true);
                yield break;
            }
        }

    }

    /// <summary>
    /// Checks run in order: a non-empty account, the phone pattern, then a code of exactly six
    /// characters. Any characters count, not only digits, and a failure returns silently.
    /// </summary>
    private void OnLoginClick(GameObject _listener, object _args, params object[] _params)
    {
        if (string.IsNullOrEmpty(Account.text))
        {
            return;
        }

        if (!CheckPhoneIsAble(Account.text))
        {
            return;
        }

        if (verificationCode_Input.text.Length != 6)
        {
            return;
        }

        WWWForm form = new WWWForm();
        form.AddField("mobile", Account.text);
        form.AddField("code", verificationCode_Input.text);
        EventDispatcher.TriggerEvent<WWWForm, OnProgress, OnSuccess>(E_eventType.UserRequest, form, null, OnLoginSuccess);
    }

    private void OnLoginSuccess(WWW www)
    {
        LoginMsg msg = JsonMapper.ToObject<LoginMsg>(www.text);

        if (msg.status == 1)
        {
            // StartUI reads this same key to go straight to SlamUI on a later launch.
            PlayerPrefs.SetString("userphonenumber", Account.text);
            uifsm.ChangeUI(UIType.SlamUI);
        }
        else
        {
            Debuger.LogError("登录失败！！！ " + msg.msg);
        }
    }

    private bool CheckPhoneIsAble(string input)
    {
        // Input under 11 characters fails before any pattern runs.
        if (input.Length < 11)
        {
            return false;
        }

        // Each pattern is anchored at both ends. For example, 13912345678 matches this first one:
        // a 1, then 3, then 9, then eight digits. An extra digit makes every pattern fail.
        string phoneRegex = @"^1[3578][01379]\d{8}$";
        Regex regex = new Regex(phoneRegex);
        string cmccRegex = @"^1[34578][01256]\d{8}$";
        Regex cmccReg = new Regex(cmccRegex);
        string cuccRegex = @"^(1[012345678]\d{8}|1[345678][012356789]\d{8})$";
        Regex cuccReg = new Regex(cuccRegex);

        if (regex.IsMatch(input) || cmccReg.IsMatch(input) || cuccReg.IsMatch(input))
        {
            return true;
        }

        return false;
    }
}
