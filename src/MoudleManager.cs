/*
 * Builds a registry of modules from JSON. OnInit parses MoudleConfigs with LitJson, casts each
 * listed number to MoudleType, creates the matching module, and stores it once per type, calling
 * its OnInit as it is added. GetMoudle fetches a module by type, and Clean asks every stored
 * module to empty itself. OnInit must come first, since it creates the dictionary.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class MoudleManager : BaseManager
{
    private Dictionary<MoudleType, BaseMoudle> moudles;

    public override void OnDestroy()
    {

    }

    public override void OnInit(string configJson)
    {
        moudles = new Dictionary<MoudleType, BaseMoudle>();
        AddAllMoudle(configJson);
    }

    private void AddMoudle(MoudleType moudleType, BaseMoudle moudle)
    {
        // A repeated type is logged and dropped, so the first entry for a type is the one kept.
        if (moudles.ContainsKey(moudleType))
        {
            Debuger.LogError(moudle.ToString() + " 已存在");
            return;
        }
        moudles.Add(moudleType, moudle);
        moudle.OnInit();
    }

    private void AddAllMoudle(string configJson)
    {
        MoudleConfigs moudleConfigs = JsonMapper.ToObject<MoudleConfigs>(configJson);
        for (int i = 0; i < moudleConfigs.moudles.Length; i++)
        {
            AddMoudle((MoudleType)moudleConfigs.moudles[i], CreateMoudle((MoudleType)moudleConfigs.moudles[i]));
        }
    }

    /// <summary>
    /// Only PhotoModle yields a module; None and any other value log an error and return null.
    /// </summary>
    private BaseMoudle CreateMoudle(MoudleType MoudleType)
    {
        BaseMoudle moudle = null;
        switch (MoudleType)
        {
            case MoudleType.None: { Debuger.LogError("配置表内沒有該Moudle類型：" + MoudleType.ToString()); break; }
            case MoudleType.PhotoModle:
                {
                    moudle = new PhotoMoudle();
                    break;
                }
            default: { Debuger.LogError("配置表内沒有該Moudle類型：" + MoudleType.ToString()); break; }
        }

        return moudle;
    }

    public T GetMoudle<T>(MoudleType moudleType) where T : BaseMoudle
    {
        // A missing type returns default(T), which is null. The as cast also gives null when the
        // stored module isn't a T.
        if (!moudles.ContainsKey(moudleType))
        {
            Debuger.LogError("沒有該數據：" + moudleType);
            return default(T);
        }
        return moudles[moudleType] as T;
    }

    public override void OnStart()
    {

    }

    public void Clean()
    {
        foreach (var item in moudles)
        {
            item.Value.CleanMoudle();
        }

    }
}
