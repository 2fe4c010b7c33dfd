/*
 * Collects unique, non-empty key/value pairs for a GET query, which BaseRequest joins into the URL
 * and then disposes.
 */
using System.Collections.Generic;
using UnityEngine;

public class WWWParams
{
    private Dictionary<string, string> _params;

    public bool Add(string key, string value)
    {
        // The dictionary is created before validation, so after any Add call, even a rejected one,
        // GetParams returns an empty dictionary instead of null.
        if (_params == null)
        {
            _params = new Dictionary<string, string>();
        }
        if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value))
        {
            Debuger.LogError("key or value is null." + "key: " + key + ".value: " + value);
            return false;
        }
        // A duplicate key is rejected and the first value is kept.
        if (_params.ContainsKey(key))
        {
            Debuger.LogError("_params is had key: " + key);
            return false;
        }
        _params.Add(key, value);
        return true;
    }
    public Dictionary<string, string> GetParams()
    {
        // Null means nothing was added since construction or the last Dispose; MergeUrl then
        // requests the base URL alone.
        if (_params == null)
        {
            Debuger.LogError("params is null");
            return null;
        }
        return _params;
    }

    public void Dispose()
    {
        // _params is still null when nothing was ever added.
        if (_params != null)
        {
            _params.Clear();
        }
        _params = null;
    }
}
