/*
 * Created by RequestManager for RequestType.VideoRequest; passes its url to BaseRequest and
 * releases nothing.
 */
using UnityEngine;

public class VideoRequest : BaseRequest
{
    public VideoRequest(string url) : base(url)
    {
    }

    public override void Dispose()
    {

    }
}
