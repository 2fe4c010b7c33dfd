// Stand-ins for two plug-ins of the scene's demo scripts: the web view demo (UniWebDemo), which logs
// the alert it would show, and the gallery saver (ScreenshotManager), which writes a PNG of the
// screen into an album folder under persistentDataPath.
using System.Collections;
using System.IO;
using UnityEngine;

public class UniWebDemo : MonoBehaviour
{
    public void ShowAlertInWebview(float time, bool first)
    {
        Debug.Log("web view alert: " + time.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + " s, first hit: " + first);
    }
}

public static class ScreenshotManager
{
    public static IEnumerator Save(string fileName, string albumName, bool callback)
    {
        yield return new WaitForEndOfFrame();
        Texture2D screen = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        screen.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        string album = Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, albumName)).FullName;
        File.WriteAllBytes(Path.Combine(album, fileName + ".png"), screen.EncodeToPNG());
        Debug.Log("saved to album " + albumName + ": " + fileName + ".png");
    }
}
