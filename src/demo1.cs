/*
 * Wires on-screen buttons for taking a screenshot, showing and hiding a help tip, and going back
 * to the first scene. A capture plays a shutter sound, waits for the frame to finish, reads the
 * whole screen into a texture, encodes it as PNG, starts ScreenshotManager.Save and writes the PNG
 * to persistent storage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class demo1 : MonoBehaviour
{
    public AudioSource tack_pic;
    public GameObject takepicture_but;
    public GameObject help;
    public GameObject return_but;
    public GameObject audio_but;
    public UnityEngine.GameObject tip;
    public UnityEngine.UI.Button tipClose;


    void Start()
    {
        // Each lambda passes the button's own GameObject, which the handlers do not use.
        takepicture_but.GetComponent<Button>().onClick.AddListener(() => get_pic_void(takepicture_but));
        help.GetComponent<Button>().onClick.AddListener(() => help_void(help));
        return_but.GetComponent<Button>().onClick.AddListener(() => return_void(return_but));
        tipClose.onClick.AddListener(OnTipClockClick);
    }

    private void help_void(GameObject go)
    {
        tip.gameObject.SetActive(true);
    }


    private void OnTipClockClick()
    {
        tip.gameObject.SetActive(false);
    }

    int i = 0;
    private void audio_void(GameObject but)
    {
                  
    }


    private void return_void(GameObject but)
    {
        // Loads the scene at build index 0.
        Application.LoadLevel(0);
    }

    private void openurl(GameObject but)
    {
        Application.OpenURL("http://www.showcase.example/show.html");
    }


    private void get_pic_void(GameObject but)
    {
        // The coroutine stops at its first yield, so the sound below starts before the screen is
        // read.
        StartCoroutine(get_pic());
        tack_pic.GetComponent<AudioSource>().Play();
    }

    private IEnumerator get_pic()
    {
        // ReadPixels needs the finished frame, so reading waits until rendering ends.
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, true);
        //调用保存截图
        byte[] imagebyte = tex.EncodeToPNG();
        // Compression comes after encoding, so the saved PNG keeps the uncompressed pixels.
        tex.Compress(false);
        tex.Apply();
        StartCoroutine(ScreenshotManager.Save("screenshots","火瞳",false));
        // Every capture overwrites the same file.
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/screenshots.png", imagebyte);
        Destroy(tex);
        yield return new WaitForSeconds(1.0f);
    }

    private void share_void(GameObject but)
    {

    }
    private void close_void(GameObject but)
    {

    }
    void Update()
    {
        if (Input.touchCount>0)
        {
        }
    }
}
