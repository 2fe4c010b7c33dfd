/*
 * Builds a registry of request objects from JSON. OnInit parses RequestConfigs with LitJson and,
 * for each entry, casts its request number to RequestType. It then constructs the matching request
 * class with the entry's url and stores it once per type. GetRequest looks a request up by type
 * and casts it to the caller's type. OnInit must run first, since it creates the dictionary.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
public class RequestManager : BaseManager
{
    private Dictionary<RequestType, BaseRequest> request_manager;
    public override void OnDestroy()
    {

    }

    public override void OnInit(string configJson)
    {
        request_manager = new Dictionary<RequestType, BaseRequest>();
        AddAllRequest(configJson);
    }

    public override void OnStart()
    {

    }

    public T GetRequest<T>(RequestType requestType) where T : BaseRequest
    {
        // A missing type returns null, as does a stored request that isn't a T.
        if (!request_manager.ContainsKey(requestType))
        {
            Debuger.LogError(string.Empty);
            return default(T);
        }

        return request_manager[requestType] as T;
    }


    private void AddRequest(RequestType type, BaseRequest request)
    {
        // For a repeated type the first request is kept. A null from CreateRequest is still
        // stored, so GetRequest later returns null for that type without logging.
        if (request_manager.ContainsKey(type))
        {
            Debuger.LogError(string.Empty);
            return;
        }

        request_manager.Add(type, request);
    }

    private void AddAllRequest(string configJson)
    {
        RequestConfigs configs = JsonMapper.ToObject<RequestConfigs>(configJson);
        for (int i = 0; i < configs.requestConfigs.Length; i++)
        {
            AddRequest((RequestType)configs.requestConfigs[i].request, CreateRequest((RequestType)configs.requestConfigs[i].request, configs.requestConfigs[i].url));
        }
    }

    /// <summary>
    /// Three types map to classes. None returns null directly, and any other value logs and also
    /// yields null.
    /// </summary>
    private BaseRequest CreateRequest(RequestType type, string url)
    {
        BaseRequest request = null;
        switch (type)
        {
            case RequestType.None: { Debuger.LogError(string.Empty); return null; }
            case RequestType.VerificationCodeRequest: { request = new VerificationCodeRequest(url); break; }
            case RequestType.UserRequest: { request = new UserRequest(url); break; }
            case RequestType.VideoRequest: { request = new VideoRequest(url); break; }
            default: { Debuger.LogError(string.Empty); break; }
        }

        return request;
    }
}
