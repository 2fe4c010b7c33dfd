/*
 * Holds UI configuration records and constant format templates whose numbered placeholders are
 * filled elsewhere to build request parameters, storage paths and resource names.
 */
using UnityEngine;

public class UIConfig {
	public int uiType;
	public string path;
}

public class UIConfigs {
	public UIConfig[] uiConfigs;
}
//http请求类型
public class RequestConfig{
	//请求类型
	public int request;
	//请求地址
	public string url;
}



public class StringConfig {
	//get请求参数
	public const string get_param="{0}={1}";
	//get请求地址
	public const string photo_interface="http://photo-host.example/user/login?mobile={0}";
	public const string web_interface="http://192.168.1.6/user/page?mobile={0}";
	//存储文件路径
	public const string Dir_path="{0}/marker/{1}/{2}";
	public const string format_jpg=".jpg";
	public const string format_png=".png";
	//线上Marker,视频资源
	public const string markerPath="maker&video/marker/{0}";
	public const string videoPath="http://media-host.example/video/{0}";
	/// <summary>
	/// Both names take one argument, so the same value gives a matching jpg marker and mp4 video.
	/// </summary>
	public const string markerName="4-3_{0}.jpg";
	public const string videoName="4-3_{0}.mp4";
}
