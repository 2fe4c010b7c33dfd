using UnityEngine;

/// <summary>
/// The params array lets a handler receive any number of extra values after the listener and
/// argument.
/// </summary>
public delegate void OnTouchHandle(GameObject _listener, object _args, params object[] _params);

/// <summary>
/// Byte-backed enums here hold at most 256 values; None, as the first member, is the default of a
/// fresh field.
/// </summary>
public enum ChildType : byte
{
    None,
}

/// <summary>
/// 捕获事件类型
/// </summary>
public enum E_TouchType : byte
{
    /// <summary>单次击点</summary>
    OnClick,
    /// <summary>双击点击</summary>
    OnDoubleClick,
    /// <summary>按下</summary>
    OnDown,
    /// <summary>抬起</summary>
    OnUp,
    /// <summary>滑进</summary>
    OnEnter,
    /// <summary>滑出</summary>
    OnExit,
    /// <summary>选中</summary>
    OnSelect,
    /// <summary>更新选中</summary>
    OnUpdateSelect,
    /// <summary>取消选中</summary>
    OnDeSelect,
    /// <summary>拖动</summary>
    OnDrag,
    /// <summary>拖动结束</summary>
    OnDragEnd,
    /// <summary>放置</summary>
    OnDrop,
    /// <summary>滚动</summary>
    OnScroll,
    /// <summary>移动</summary>
    OnMove,
}

/// <summary>事件消息定义</summary>
public enum E_eventType
{
    /// <summary>
    /// Values 1 to 3 share names and numbers with RequestType, so an int cast between the two keeps
    /// its meaning only while both lists stay matched.
    /// </summary>
    None = 0,
    VerificationCodeRequest = 1,    //验证码请求
    UserRequest = 2,                //用户相关请求
    VideoRequest = 3,               //视频播放请求
    OnFound = 4,                    //识别到目标
    OnLost = 5,                     //识别目标丢失
    StartTrack = 6,                 //跟踪开始
    StopTrack = 7,                  //跟踪结束
    CreateTarget = 8,              //创建新目标
    ARInit = 9,                    //ar初始化
}

public enum RequestType : byte
{
    None = 0,
    VerificationCodeRequest = 1,    //验证码请求
    UserRequest = 2,                //用户相关请求
    VideoRequest = 3,               //视频播放请求
}

public enum UIType
{
    None=0,
    StartUI=1,
    LoginUI=2,
    SlamUI=3,
}

public enum MoudleType : byte
{
    None,
    PhotoModle,
}
/// <countent>目标类型
///     ModleChild 模型的子元素
/// 
/// </countent>
public enum TargetType : byte
{
    None,
    VideoChild,
    ModleChild,
}

public delegate void OnSuccess(WWW www);
public delegate void OnProgress(float progress);
