/*
 * Checks the example's scene scripts in two ways. Some tests run the built example with key, axis,
 * mouse, collide and see commands, then read what "inspect" and "show" printed. Others build a
 * GameObject in this process, in the shared scene, step it frame by frame and destroy it
 * afterwards. Moving collects the numbers printed after "moving:" in order, so a test can follow
 * the character's states.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("scene")]
public class SceneScriptTests
{
    private static string[] Moving(string output)
    {
        return Regex.Matches(output, @"moving:(\d+)").Select(m => m.Groups[1].Value).ToArray();
    }

    [Fact]
    public void Character_TakesStanceMovesAndActions_FromKeysAxesAndMouse()
    {
        string output = App.Run(App.NewData(), "wait 0.1", "hold 2", "hold up", "axis Vertical 1", "wait 1", "inspect THC3", "unhold up", "hold down", "key x",
            "unhold 2", "hold 1", "wait 0.1", "inspect THC3", "unhold down", "axis Vertical 0", "axis Horizontal 1", "wait 1", "inspect THC3",
            "mouse 0", "inspect THC3", "mouse 1", "inspect THC3", "mouse 2", "inspect THC3", "key i", "inspect THC3", "key o", "inspect THC3",
            "key u", "inspect THC3");

        Assert.Contains("THC3 active=True position=(0, 0, 18)", output);
        // Only the first eight moving values are fixed. The last one may be 10 or 11.
        Assert.Equal(new[] { "2", "20", "0", "4", "5", "6", "98", "99" }, Moving(output).Take(8));
        Assert.Contains(Moving(output).Last(), new[] { "10", "11" });
        Assert.Equal(new[] { "1", "0", "0" }, Regex.Matches(output, @"battle:(\d+)").Take(3).Select(m => m.Groups[1].Value));
        Assert.Matches(@"rotation=\(0, 60, 0\)", output);
        Assert.Matches(@"runSpeed=0\.5 ", output);
    }

    [Fact]
    public void Character_InTheAir_KeepsItsDirection_AndFallsToTheGround()
    {
        // THC3 starts 10 units up. After 0.5 s it is between 1 and 9 high with z still 0, although
        // Vertical is 1. A second later it is on the ground and has moved forward.
        string output = App.Run(App.NewData(), "move THC3 0 10 0", "wait 0.1", "axis Vertical 1", "wait 0.5", "inspect THC3", "wait 1", "inspect THC3");

        Match[] positions = Regex.Matches(output, @"THC3 active=True position=\((\S+), (\S+), (\S+)\)").ToArray();
        Assert.Equal("0", positions[0].Groups[3].Value);
        Assert.InRange(float.Parse(positions[0].Groups[2].Value), 1f, 9f);
        Assert.Equal("0", positions[1].Groups[2].Value);
        Assert.True(float.Parse(positions[1].Groups[3].Value) > 0);
    }

    [Fact]
    public void Slider_MovesOnItsOwn_AndSetsTheTimeAndTheStars()
    {
        // Following the clock test below, the 03:xx am text means the slider has reached
        // 3/24..4/24 of its range, that is 0.125 to about 0.167.
        string output = App.Run(App.NewData(), "wait 10", "inspect time", "inspect stars");

        Assert.Matches(@"Text: text=""Time 03:\d\d am""", output);
        Assert.InRange(float.Parse(Regex.Match(output, @"maxParticleSize=(\S+)").Groups[1].Value), 0.002f, 0.003f);
    }

    [Fact]
    public void Slider_WrapsToZeroAtTheTop()
    {
        GameObject go = new GameObject("wrapping");
        Slider slider = go.AddComponent<Slider>();
        go.AddComponent<sliderAuto>();
        // From 0.9995, four frames reach the top. The stub Slider clamps at 1, so sliderAuto
        // itself must set the value back to near 0.
        slider.value = 0.9995f;

        for (int i = 0; i < 4; i++)
        {
            EngineLoop.Step(1f / 60f);
        }

        Assert.InRange(slider.value, 0f, 0.001f);
        Object.Destroy(go);
    }

    [Fact]
    public void TimeText_PadsHoursAndMinutes_AndCountsTwelveHoursAmThenPm()
    {
        GameObject go = new GameObject("clock");
        go.AddComponent<Text>();
        // The slider and text are wired by hand, and time() is called straight after each value is
        // set.
        timeSlider clock = go.AddComponent<timeSlider>();
        clock.mainSlider = go.AddComponent<Slider>();
        // The whole range is 24 hours, and minutes are rounded down. 0.00390625 × 1440 = 5.625
        // gives 00:05. 0.4375 × 24 = 10.5 gives 10:30 am. 0.5 gives 12:00 pm. 0.5625 × 24 = 13.5
        // gives 01:30 pm. 0 gives 00:00, not 12:00.
        float[] values = { 0f, 0.00390625f, 0.4375f, 0.5f, 0.5625f, 0.9375f };

        string[] texts = values.Select(v =>
        {
            clock.mainSlider.value = v;
            clock.time();
            return go.GetComponent<Text>().text;
        }).ToArray();

        Assert.Equal(new[] { "Time 00:00 am", "Time 00:05 am", "Time 10:30 am", "Time 12:00 pm", "Time 01:30 pm", "Time 10:30 pm" }, texts);
        Object.Destroy(go);
    }

    [Fact]
    public void Demo_TakesAScreenshot_ShowsAndHidesHelp_AndReturns()
    {
        string data = App.NewData();
        string output = App.Run(data, "wait 0.1", "click takepicture_but", "wait 0.1", "inspect shutter", "click help", "show", "click tipClose", "show",
            "click return_but", "show");
        string[] screens = App.Screens(output);

        Assert.Contains("AudioSource: playOnAwake=False loop=False isPlaying=True", output);
        // The four bytes are the standard PNG signature. The screenshot must exist both in the
        // data folder and in its 火瞳 subfolder.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(Path.Combine(data, "screenshots.png")).Take(4));
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(Path.Combine(data, "火瞳", "screenshots.png")).Take(4));
        Assert.Contains("tipClose", screens[0]);
        Assert.DoesNotContain("tipClose", screens[1]);
        Assert.Contains("LoadLevel 0", output);
        Assert.Contains("StartUI(Clone)", screens[2]);
    }

    [Fact]
    public void WebViewCube_HitByTarget_ShowsTheAlert_FirstHitOnce()
    {
        // Hitting THC3 gives no alert. The two hits with Target, given in either order, 0.5 s
        // apart, each give one, and only the first counts as the first hit.
        string output = App.Run(App.NewData(), "wait 1", "collide Cube THC3", "collide Cube Target", "wait 0.5", "collide Target Cube");

        Assert.Equal(new[] { "web view alert: 0.98 s, first hit: True", "web view alert: 1.48 s, first hit: False" }, Regex.Matches(output, "web view alert.*").Select(m => m.Value));
    }

    [Fact]
    public void ClipPlayer_PlaysItsClipOntoTheParent_WithTheAudio_Looping()
    {
        string output = App.Run(App.NewData(), "wait 0.1", "inspect ClipPlayer");

        // The clip plays looped onto the Screen renderer, with its sound on ClipPlayer's own
        // AudioSource.
        Assert.Matches("VideoPlayer: .*isLooping=True .*clip=clip .*targetMaterialRenderer=Screen audioTarget=ClipPlayer .*isPlaying=True", output);
        Assert.Contains("AudioSource: playOnAwake=True loop=True isPlaying=True", output);
    }

    [Fact]
    public void VideoPlayerTest_PlaysWhenItsTargetIsFound_AndPausesWhenItIsLost()
    {
        string output = App.Run(App.SignedInData(), "wait 2.1", "inspect TestVideo", "see test", "lose test", "see test");

        // Before the marker is seen, the video is opened but not playing.
        Assert.Matches(@"MyVideoPlayer: .*Path=""http://192\.168\.1\.6/upload/test\.mp4"".*opened=True playing=False", output);
        Assert.Matches("found\n视频播放", output);
        // Seeing the marker plays the video, losing it pauses the video, and seeing it again plays
        // it again.
        Assert.Equal(new[] { "播放", "暂停", "播放" }, Regex.Matches(output, "视频(播放|暂停)").Select(m => m.Groups[1].Value));
    }
}
