/*
 * Exercises the capture-and-share flow through App.Run, which feeds a data folder and a list of
 * scripted commands to the program and returns its text output. Photo and Recording differ only in
 * how long Shot_btn is held, so a short press yields a PNG and a long one a video under ShareREC.
 * Run prepends the splash wait and splits multi-line scripts, so the constants can be passed
 * whole. Each test then checks the files on disk, the screens captured by "show" and the lines
 * printed by "inspect" or by sharing.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

public class SlamTests
{
    private const string Photo = "press Shot_btn\nwait 0.2\nrelease Shot_btn";
    private const string Recording = "press Shot_btn\nwait 9\nrelease Shot_btn";

    /// <summary>
    /// Adds "wait 2.1" so the splash has passed before the first command, then splits each argument
    /// on newlines so that Photo, Recording and single commands can be mixed freely.
    /// </summary>
    private static string Run(string data, params string[] commands)
    {
        return App.Run(data, new[] { "wait 2.1" }.Concat(commands.SelectMany(c => c.Split('\n'))).ToArray());
    }

    [Fact]
    public void Photo_IsSavedAsAPng_AndShownForSharing()
    {
        string data = App.SignedInData();
        int hour = DateTime.UtcNow.Hour;
        // Picks an Etc zone whose offset cancels the current UTC hour, which sets the app's local
        // clock to hour zero; at 15:00 UTC, for example, Etc/GMT-9 means UTC+9, giving 00:00 local
        // on the next day.
        string[] screens = App.Screens(App.RunInZone(hour <= 12 ? "Etc/GMT+" + hour : "Etc/GMT-" + (24 - hour), data, "wait 2.1", "show", Photo, "show"));

        string png = Assert.Single(Directory.GetFiles(data, "*.png"));
        // The file name is fourteen digits and nothing else.
        Assert.Matches(@"^\d{14}\.png$", Path.GetFileName(png));
        byte[] bytes = File.ReadAllBytes(png);
        // Compares the first four bytes and bytes 16 to 23, which in a PNG hold the start of the
        // signature and the IHDR width and height, against the size the share screen reports.
        Assert.Equal(new byte[] { 137, 80, 78, 71, 0, 0, 2, 208, 0, 0, 5, 0 }, bytes.Take(4).Concat(bytes.Skip(16).Take(8)));
        // The first show comes before the shot, the second after it, when the share screen has
        // replaced the shot controls and the tips.
        Assert.Contains("Tips", screens[0]);
        Assert.Contains("shareBG texture=720x1280", screens[1]);
        Assert.Contains("share_btn", screens[1]);
        Assert.Contains("back_btn", screens[1]);
        Assert.DoesNotContain("Shot_btn", screens[1]);
        Assert.DoesNotContain("Tips", screens[1]);
    }

    [Fact]
    public void Recording_OfEightSeconds_PlaysInTheSceneVideoPlayer()
    {
        string data = App.SignedInData();
        string output = Run(data, Recording, "inspect VideoPlayer");

        // Exactly one recording must exist, and the logged path and the VideoPlayer url must both
        // name it.
        string file = Assert.Single(Directory.GetFiles(Path.Combine(data, "ShareREC")));
        Assert.Contains("视频路径：" + file, output);
        Assert.Contains("录屏完成", output);
        Assert.Matches("url=\"" + Regex.Escape(file) + "\".* isLooping=True.* isPlaying=True", output);
        // A second recording in the same folder must also end on the share screen.
        Assert.Contains("share_btn", App.Screens(Run(data, Recording, "show"))[0]);
    }

    [Fact]
    public void SharePanel_SlidesUpAndBack_AndSharesThePhotoOrTheRecording()
    {
        string data = App.SignedInData();
        // One script covers opening and hiding the panel, sharing the photo, going back,
        // recording, then sharing the video to both targets.
        string output = Run(data, Photo, "click share_btn", "wait 0.6", "inspect shareRoot", "show", "click weixin_share", "click hide_btn",
            "wait 0.6", "inspect shareRoot", "show", "click back_btn", Recording, "click weixin_share", "click CircleOfFriends_share");
        string[] screens = App.Screens(output);

        // Each inspect of shareRoot is taken 0.6 seconds after a click, the first after share_btn
        // and the second after hide_btn.
        Assert.Equal(new[] { "-490", "-790" }, Regex.Matches(output, @"shareRoot active=True position=\(0, (\S+), 0\)").Select(m => m.Groups[1].Value));
        Assert.DoesNotContain("share_btn", screens[0]);
        Assert.DoesNotContain("back_btn", screens[0]);
        Assert.Contains("share_btn", screens[1]);
        Assert.Contains("back_btn", screens[1]);
        // Each share prints a JSON result on the line after its header, so the capture group takes
        // just that line.
        JsonElement[] shares = Regex.Matches(output, "share successfully - share result :\n(.*)").Select(m => JsonDocument.Parse(m.Groups[1].Value).RootElement).ToArray();
        string video = Assert.Single(Directory.GetFiles(Path.Combine(data, "ShareREC")));
        // The photo is shared once and the video twice, to WeChat and then to WeChatMoments, both
        // by the same url.
        Assert.Equal(3, shares.Length);
        Assert.Equal("WeChat", shares[0].GetProperty("platform").GetString());
        Assert.Matches(@"\d{14}\.png$", shares[0].GetProperty("imagePath").GetString());
        Assert.Equal(new[] { "WeChat", "WeChatMoments" }, shares.Skip(1).Select(s => s.GetProperty("platform").GetString()));
        Assert.Equal(new[] { video, video }, shares.Skip(1).Select(s => s.GetProperty("url").GetString()));
    }

    [Fact]
    public void Back_ShowsTheShotControls_AndDropsThePhotoOrStopsTheVideo()
    {
        // Goes back once from the photo and once from the video, then checks that the photo
        // texture is cleared and the player has stopped.
        string output = Run(App.SignedInData(), Photo, "click back_btn", "show", "inspect shareBG", Recording, "click back_btn", "inspect VideoPlayer");
        string screen = App.Screens(output)[0];

        Assert.Contains("Shot_btn", screen);
        Assert.DoesNotContain("shareBG", screen);
        Assert.DoesNotContain("back_btn", screen);
        Assert.DoesNotContain("share_btn", screen);
        Assert.Contains("RawImage: texture=null", output);
        Assert.Matches("VideoPlayer:.* isPlaying=False", output);
    }

    [Fact]
    public void AnEarlyRelease_RecordsNothing_AndLeavesTheRecorderFree()
    {
        string data = App.SignedInData();
        // A three-second hold is too short to record, so after a further six seconds the shot
        // controls are still shown.
        string output = Run(data, "press Shot_btn", "wait 3", "release Shot_btn", "wait 6", "show", "inspect VideoPlayer");

        // Passes whether the ShareREC folder is missing or only empty.
        Assert.False(Directory.Exists(Path.Combine(data, "ShareREC")) && Directory.GetFiles(Path.Combine(data, "ShareREC")).Any());
        Assert.DoesNotContain("录屏完成", output);
        Assert.Contains("Shot_btn", App.Screens(output)[0]);
        Assert.Matches("VideoPlayer:.* isPlaying=False", output);
        // A full recording right after an early release must not be refused as already in
        // progress.
        Assert.DoesNotContain("already under way", Run(data, "press Shot_btn", "wait 3", "release Shot_btn", Recording));
    }

    [Fact]
    public void AShareWithNothingTaken_SendsNothing()
    {
        // Both share buttons are clicked before any photo or video exists.
        string output = Run(App.SignedInData(), "click weixin_share", "click CircleOfFriends_share");

        Assert.DoesNotContain("share successfully", output);
    }
}
