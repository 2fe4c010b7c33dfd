/*
 * Declares a MonoBehaviour in the ShareSDK porter namespace whose Start does nothing.
 */
using UnityEngine;
using cn.sharesdk.unity3d;


namespace cn.sharesdk.unity3d.sdkporter
{


    public class ManagePlatforms : MonoBehaviour
    {
    
        void Start()
        {

        }

    }
}
