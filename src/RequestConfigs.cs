/// <summary>
/// 请求配置文件
/// </summary>
public class RequestConfigs
{
    /// <summary>
    /// Deserialised from the request config text; one entry per request.
    /// </summary>
    public RequestConfig[] requestConfigs;
}
