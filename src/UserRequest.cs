/*
 * Created by RequestManager for RequestType.UserRequest; passes its url to BaseRequest and
 * releases nothing in Dispose.
 */
using UnityEngine;

public class UserRequest : BaseRequest
{
    public UserRequest(string url) : base(url)
    {
    }

    public override void Dispose()
    {

    }
}
