/// <summary>
/// Photo data types. PhotoInfos mirrors a reply with status, msg and data; data holds a token and
/// an array of PhotoInfo, each with name, cover picture and video strings. PhotoData wraps one
/// PhotoInfo for storage and drops that reference in Dispose.
/// </summary>
public class PhotoData
{
    public PhotoData(PhotoInfo info)
    {
        this.info = info;
    }

    public PhotoInfo info
    {
        get;
        private set;
    }

    public void Dispose()
    {
        info = null;
    }
}

public class PhotoInfo
{
    /// <summary>
    /// 名字
    /// </summary>
    public string name
    {
        get;
        set;
    }
    /// <summary>
    /// 封面图
    /// </summary>
    public string pic
    {
        get;
        set;
    }
    /// <summary>
    /// 视频地址
    /// </summary>
    public string video
    {
        get;
        set;
    }
}
public class PhotoInfoWithToken
{
    public string token
    {
        get;
        set;
    }
    public PhotoInfo[] list
    {
        get;
        set;
    }
}

public class PhotoInfos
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
    public PhotoInfoWithToken data
    {
        get;
        set;
    }
}
