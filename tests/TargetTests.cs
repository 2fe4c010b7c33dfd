/*
 * Drives the AR targets by scripted "see" and "lose" commands and by moving the camera, then reads
 * logged messages and inspected object states. The tests share one xUnit collection, so they run
 * one at a time. The video test expects one target per video, numbered 0 to 43; a marker named
 * 4-3_44, or any unknown name, must raise nothing. The last test raises ARInit directly and counts
 * the targets through SceneFixture.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("scene")]
public class TargetTests
{
    [Fact]
    public void VideoTarget_FoundPlaysItsOwnVideo_LostStopsIt()
    {
        string output = App.Run(App.SignedInData(), "wait 2.1", "see 4-3_7.jpg", "inspect VideoPlayer(Clone)", "see 4-3_9.jpg", "lose 4-3_7.jpg",
            "inspect VideoPlayer(Clone)", "see 4-3_7.jpg");

        // Each video target logs its url when it is set up, so the captured numbers must run from
        // 0 to 43 in order.
        string[] videos = Regex.Matches(output, @"视频路径: http://videos\.example/video/4-3_(\d+)\.mp4").Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(Enumerable.Range(0, 44).Select(i => i.ToString()), videos);
        // Seeing 4-3_7 and then 4-3_9 plays twice, losing 4-3_7 stops once, and seeing it again
        // plays once more.
        Assert.Equal(new[] { "播放", "播放", "停止", "播放" }, Regex.Matches(output, "视频(播放|停止)").Select(m => m.Groups[1].Value));
        Assert.Matches(@"VideoPlayer\(Clone\) active=True.*\n.*4-3_7\.mp4"".* playing=True", output);
        Assert.Matches(@"VideoPlayer\(Clone\) active=True.*\n.*4-3_9\.mp4"".* playing=True", output);
    }

    [Fact]
    public void AnimalTarget_ShowsTheAnimalsAheadOfTheCamera_AndAtItOnA()
    {
        string output = App.Run(App.SignedInData(), "wait 2.1", "move Camera 1 2 3", "inspect Animals", "see animal", "inspect Animals", "key a", "inspect Animals");

        Assert.Contains("Animals active=False", output);
        // With the camera at (1, 2, 3), the animals appear offset by (-100, 100, 330).
        Assert.Contains("Animals active=True position=(-99, 102, 333)", output);
        Assert.Contains("Animals active=True position=(1, 2, 3)", output);
    }

    [Fact]
    public void FireflyTarget_PlaysAtTheCamera_PausesFarAway_AndPlaysAgainOnA()
    {
        string output = App.Run(App.SignedInData(), "wait 2.1", "move Camera 1 2 3", "see firefly", "inspect firefly", "move Camera 0 0 25", "wait 0.1",
            "inspect firefly", "key a", "inspect firefly");

        // Joins each inspected position with the playing state on the next line, such as "(1, 2,
        // 3)False".
        string[] states = Regex.Matches(output, @"firefly active=True position=(\S+, \S+, \S+).*\n.*isPlaying=(\w+)").Select(m => m.Groups[1].Value + m.Groups[2].Value).ToArray();
        // Moving the camera to (0, 0, 25) pauses the firefly where it is, and the A key brings it
        // back to the camera and plays it.
        Assert.Equal(new[] { "(1, 2, 3)True", "(1, 2, 3)False", "(0, 0, 25)True" }, states);
    }

    [Fact]
    public void FireworkTarget_LaunchesTheFirework()
    {
        string output = App.Run(App.SignedInData(), "wait 2.1", "inspect firework", "see firework", "wait 0.1", "inspect firework");

        Assert.Equal(new[] { "False", "True" }, Regex.Matches(output, @"ParticleSystem: isPlaying=(\w+)").Select(m => m.Groups[1].Value));
    }

    [Fact]
    public void AMarkerThatNoTargetHas_RaisesNothing()
    {
        string output = App.Run(App.SignedInData(), "wait 2.1", "see 4-3_44.jpg", "see nothing.jpg", "wait 0.1");

        Assert.DoesNotContain("视频播放", output);
        Assert.DoesNotContain("Found", output);
    }

    [Fact]
    public void TheVideoTargets_AreMadeOnce_HoweverOftenARInitIsRaised()
    {
        EventDispatcher.TriggerEvent(E_eventType.ARInit);
        int made = SceneFixture.VideoTargets();
        EventDispatcher.TriggerEvent(E_eventType.ARInit);

        // Both ARInit events and the fixture's own setup have run by the second count, so a
        // repeated event must not add any targets.
        Assert.True(made >= 44);
        Assert.Equal(made, SceneFixture.VideoTargets());
    }
}
