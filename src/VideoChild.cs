using UnityEngine;
/// <summary>
/// 视频子目标
/// </summary>
public class VideoChild : BaseChild
{
    /// <summary>
    /// Empty, so a video child takes no settings from its config.
    /// </summary>
    public override void Set(string config)
    {
    }
}
