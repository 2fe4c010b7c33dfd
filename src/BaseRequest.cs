using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// Holds the base URL in a builder; each GET builds its URL on a copy of it, with its parameters appended.
/// </summary>
public abstract class BaseRequest
{
    protected RequestType requestType;
    /// <summary>
    /// url+param
    /// </summary>
    protected StringBuilder urlBuilder;
    /// <summary>
    /// 清除参数
    /// </summary>
    public abstract void Dispose();

    public BaseRequest(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            Debuger.LogError(url + " is null");
        }
        urlBuilder = new StringBuilder(url);
    }
    /// <summary>
    /// 请求方法
    /// </summary>
    /// <param name="params">请求参数</param>
    /// <param name="onProgress">请求过程</param>
    /// <param name="onSuccess">请求完成</param>
    /// <returns></returns>
    public virtual IEnumerator RequestByGet(WWWParams _params, OnProgress onProgress = null, OnSuccess onSuccess = null)
    {
        string url = MergeUrl(_params);
        // Progress is reported once, before the yield, so the reported value is normally 0.
        using (WWW www = new WWW(url))
        {
            if (onProgress != null)
            {
                onProgress(www.progress);
            }
            yield return www;
            // onSuccess fires only when there is no error; a failure is logged.
            if (www.error == null && www.isDone)
            {
                if (onSuccess != null)
                {
                    onSuccess(www);
                }
            }
            else
            {
                Debuger.LogError(url + " " + www.error);
            }
        }
        // Disposes the caller's params after the request; they cannot be reused.
        if (_params != null)
        {
            _params.Dispose();
        }
    }

    public virtual IEnumerator RequestByPost(WWWForm form, OnProgress onProgress = null, OnSuccess onSuccess = null)
    {
        string url = urlBuilder.ToString();
        using (WWW www = new WWW(url, form))
        {
            if (onProgress != null)
            {
                onProgress(www.progress);
            }
            yield return www;
            if (www.error == null && www.isDone)
            {
                if (onSuccess != null)
                {
                    onSuccess(www);
                }
            }
            else
            {
                Debuger.LogError(url + " " + www.error);
            }
        }
        // Dispose is called after every post, whether it succeeded or not.
        Dispose();
    }
    /// <summary>
    /// 将参数融合进URL
    /// </summary>
    /// <param name="_params"></param>
    /// <returns></returns>
    private string MergeUrl(WWWParams _params)
    {
        if (_params == null || _params.GetParams() == null)
        {
            Debuger.Log("接口没有参数");
            // With no parameters the base URL is requested as it is.
            return urlBuilder.ToString();
        }
        if (urlBuilder == null)
        {
            Debuger.Log("urlBuilder is null");
            return null;
        }
        // Pairs are joined with "&" and no "?" is added, e.g. a=1 and b=2 append "a=1&b=2" to the
        // base URL. They are appended to a copy of it, so each call starts from the base URL.
        StringBuilder url = new StringBuilder(urlBuilder.ToString());
        bool isFist = true;
        var m_params = _params.GetParams();
        foreach (var item in m_params)
        {
            if (!isFist)
            {
                url.Append("&");
            }
            url.AppendFormat("{0}={1}", item.Key, item.Value);
            isFist = false;
        }

        return url.ToString();
    }
}
