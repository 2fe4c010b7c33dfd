/*
 * Created by RequestManager for RequestType.VerificationCodeRequest; passes its url to BaseRequest
 * and releases nothing.
 */
using UnityEngine;

public class VerificationCodeRequest : BaseRequest
{
    public VerificationCodeRequest(string url) : base(url)
    {
    }

    public override void Dispose()
    {

    }
}
