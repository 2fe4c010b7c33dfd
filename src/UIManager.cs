/*
 * Loads UI panels from a JSON list and runs them as states. UIManager.OnInit parses UIConfigs and
 * instantiates each prefab from Resources under the object tagged UIParent. It builds the matching
 * BaseUI, then gives every panel to UIFSM with StartUI as the current one. Each frame the current
 * panel's CheckChange may request a switch, then every panel gets OnUpdate. UIFSM.ChangeUI closes
 * the current panel before opening the new one. The config must contain a StartUI entry, or the
 * lookup in OnInit throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 状态机
/// </summary>
public class UIFSM
{
    /// <summary>
    /// Every registered panel; ChangeUI searches this list by uiType.
    /// </summary>
    private List<BaseUI> states;
    private BaseUI currentUI;
    private UIType currentUIType;

    public void OnInit(Dictionary<UIType, BaseUI> uis, BaseUI startUI)
    {
        states = new List<BaseUI>();

        foreach (var item in uis)
        {
            AddState(item.Value);
        }
        // The start panel becomes current without OpenUI being called, so its visibility at launch
        // comes from the prefab.
        currentUI = startUI;
        currentUIType = startUI.uiType;
    }

    public void OnUpdate()
    {
        if (currentUI != null || currentUIType != UIType.None)
        {
            // Only the current panel gets CheckChange, so only it can trigger a switch.
            currentUI.CheckChange();
        }
    }

    public void AddState(BaseUI ui)
    {
        // Duplicates are caught by reference, so two different objects with the same uiType would
        // both be stored.
        if (states.Contains(ui))
        {
            Debuger.LogError("已存在的UI状态: " + ui.uiType.ToString());
            return;
        }
        states.Add(ui);
    }

    /// <summary>
    /// Takes the first state whose uiType matches; an unknown type logs and leaves the current
    /// panel shown. Example, StartUI to LoginUI: StartUI.CloseUI hides its root, then
    /// LoginUI.OpenUI shows its root and clears both inputs. Asking for the current type closes and
    /// reopens the same panel.
    /// </summary>
    public void ChangeUI(UIType uiType, bool isHideOld = true)
    {
        BaseUI newUI = null;
        for (int i = 0; i < states.Count; i++)
        {
            if (states[i].uiType == uiType)
            {
                newUI = states[i];
                break;
            }
        }

        if (newUI == null)
        {
            Debuger.LogError("不存在的UI状态: " + uiType.ToString());
            return;
        }

        currentUI.CloseUI();
        newUI.OpenUI();

        currentUI = newUI;
        currentUIType = newUI.uiType;

        newUI = null;
    }
}

public class UIManager : BaseManager
{
    private Dictionary<UIType, BaseUI> ui_manager;
    private Transform canvas;
    private UIFSM uifsm;
    public override void OnDestroy()
    {
        Clean();
    }

    public override void OnInit(string configJson)
    {
        ui_manager = new Dictionary<UIType, BaseUI>();
        uifsm = new UIFSM();
        // A GameObject tagged UIParent must exist before OnInit, or FindWithTag returns null and
        // this line throws.
        canvas = GameObject.FindWithTag("UIParent").transform;
        AddAllUI(configJson);
        // Runs after AddAllUI so the dictionary already holds every panel that loaded.
        uifsm.OnInit(ui_manager, ui_manager[UIType.StartUI]);
    }

    public override void OnStart()
    {
        // Panels wire their listeners in OnStart, which needs the fields OnInit found, so this
        // must follow OnInit.
        foreach (var item in ui_manager)
        {
            item.Value.OnStart();
        }
    }

    public override void OnUpdate()
    {
        uifsm.OnUpdate();
        foreach (var item in ui_manager)
        {
            item.Value.OnUpdate();
        }
    }

    private void AddUI(UIType uiType, BaseUI ui)
    {
        if (ui_manager.ContainsKey(uiType))
        {
            Debuger.LogError(uiType.ToString() + " 已存在");
            return;
        }
        ui_manager.Add(uiType, ui);
    }

    /// <summary>
    /// Prefabs load from Resources at "UIPrefabs/" plus each entry's path. Any exception, such as a
    /// missing prefab making Instantiate fail, is logged and stops the loop. Panels loaded before
    /// it stay registered and later ones are skipped.
    /// </summary>
    private void AddAllUI(string configJson)
    {
        UIConfigs uiConfigs = JsonMapper.ToObject<UIConfigs>(configJson);

        for (int i = 0; i < uiConfigs.uiConfigs.Length; i++)
        {
            try
            {
                GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>("UIPrefabs/" + uiConfigs.uiConfigs[i].path));

                // worldPositionStays false keeps the prefab's local layout under the canvas, and
                // the next line puts it at the parent's origin.
                obj.transform.SetParent(canvas, false);
                obj.transform.localPosition = Vector3.zero;
                BaseUI ui = CreateUI((UIType)uiConfigs.uiConfigs[i].uiType, obj.transform);
                AddUI((UIType)uiConfigs.uiConfigs[i].uiType, ui);
            }
            catch (Exception e)
            {
                Debuger.LogError("發現異常：" + e + "\n" + ((UIType)uiConfigs.uiConfigs[i].uiType).ToString() + "\n" + uiConfigs.uiConfigs[i].path);
                break;
            }
        }
    }

    /// <summary>
    /// LoginUI, StartUI and SlamUI are built here; other types return null, and AddUI still stores
    /// that null under its type. OnInit runs only when a transform is given.
    /// </summary>
    private BaseUI CreateUI(UIType uiType, Transform tran)
    {
        BaseUI ui = null;
        switch (uiType)
        {
            case UIType.None: { Debuger.LogError("配置表内沒有該UI類型：" + uiType.ToString()); break; }
            case UIType.LoginUI: { ui = new LoginUI(); break; }
            case UIType.StartUI: { ui = new StartUI(); break; }
            case UIType.SlamUI: { ui = new SlamUI(); break; }
            default: { Debuger.LogError("配置表内沒有該UI類型：" + uiType.ToString()); break; }

        }

        if (ui != null)
        {
            if (tran != null)
            {
                ui.OnInit(tran, uifsm);
            }

            return ui;
        }


        return null;

    }

    private void RemoveUI(UIType uiType)
    {
        if (!ui_manager.ContainsKey(uiType))
        {
            Debuger.LogError(uiType.ToString() + " 不存在");
            return;
        }
        ui_manager[uiType].OnDestroy();
        ui_manager.Remove(uiType);
    }

    private void OpenUI(UIType uiType)
    {
        if (!ui_manager.ContainsKey(uiType))
        {
            Debuger.LogError(uiType.ToString() + " 不存在");
            return;
        }
        ui_manager[uiType].OpenUI();
    }

    private void CloseUI(UIType uiType)
    {
        if (!ui_manager.ContainsKey(uiType))
        {
            Debuger.LogError(uiType.ToString() + " 不存在");
            return;
        }
        ui_manager[uiType].CloseUI();
    }

    private void ChangeUI(UIType uiType)
    {
        if (uiType == UIType.None)
        {

            return;
        }

    }

    private void Clean()
    {
        // Sets the dictionary to null only when it exists, so a second call does nothing.
        if (ui_manager != null)
        {
            foreach (var item in ui_manager)
            {

            }
            ui_manager = null;
        }


    }
}
