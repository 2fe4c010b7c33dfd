// Stand-in for the ShareSDK share service (cn.sharesdk.unity3d): nothing leaves the machine. A share
// is answered at once through the share handler, with Success and the content's fields.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        SinaWeibo,
        WeChat,
        WeChatMoments,
    }

    public enum ResponseState
    {
        Success,
        Fail,
        Cancel,
    }

    public enum ContentType
    {
        Image,
        Video,
    }

    public delegate void ResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result);

    public class ShareContent
    {
        internal readonly Hashtable fields = new Hashtable();

        public void SetTitle(string title)
        {
            fields["title"] = title;
        }

        public void SetText(string text)
        {
            fields["text"] = text;
        }

        public void SetImagePath(string imagePath)
        {
            fields["imagePath"] = imagePath;
        }

        public void SetImageUrl(string imageUrl)
        {
            fields["imageUrl"] = imageUrl;
        }

        public void SetUrl(string url)
        {
            fields["url"] = url;
        }

        public void SetShareType(ContentType type)
        {
            fields["type"] = type.ToString();
        }
    }

    public class ShareSDK : MonoBehaviour
    {
        public ResultHandler authHandler;
        public ResultHandler shareHandler;
        public ResultHandler showUserHandler;
        public ResultHandler getFriendsHandler;
        public ResultHandler followFriendHandler;
        private int reqID;

        public int ShareContent(PlatformType platform, ShareContent content)
        {
            reqID++;
            Hashtable result = (Hashtable)content.fields.Clone();
            result["platform"] = platform.ToString();
            // Unlike the real SDK, which answers after the platform does, this stub calls the
            // share handler before ShareContent returns, so the handler sees the request id before
            // the caller does.
            shareHandler?.Invoke(reqID, ResponseState.Success, platform, result);
            return reqID;
        }

        /// <summary>
        /// No account is signed in here, so the auth info is empty.
        /// </summary>
        public Hashtable GetAuthInfo(PlatformType platform)
        {
            return new Hashtable();
        }
    }

    public static class MiniJSON
    {
        public static string jsonEncode(object json)
        {
            return System.Text.Json.JsonSerializer.Serialize(json, new System.Text.Json.JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        }
    }
}
