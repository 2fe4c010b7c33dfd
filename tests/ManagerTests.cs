/*
 * Calls the example's manager and request classes directly in this process, on the one scene that
 * SceneFixture builds for the "scene" collection. Tests in that collection share the scene and run
 * one at a time. Nothing advances the engine on its own, so the tests step it by hand, one frame
 * of 1/60 s at a time. Send runs a request coroutine on ARLoop's instance and steps frames until
 * the callback fills in the answer. Logs gathers what an action logged, and Params turns key/value
 * pairs into a WWWParams.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using EasyAR;
using UnityEngine;
using Xunit;

[Collection("scene")]
public class ManagerTests
{
    private static readonly ARLoop app = ARLoop.Instance;

    /// <summary>
    /// Runs a request on the app as its Controller does, frame by frame, and returns the answer.
    /// </summary>
    private static string Send(Func<OnSuccess, IEnumerator> request)
    {
        // Starts the in-process login server, which the requests below need even when no App.Run
        // came first.
        App.StartServer();
        string answer = null;
        app.StartCoroutine(request(www => answer = www.text));
        // Steps one frame, then sleeps 5 ms so the network reply can arrive. This repeats until
        // the answer is set or 10 s of wall time pass; a timeout returns null.
        for (Stopwatch waited = Stopwatch.StartNew(); answer == null && waited.Elapsed.TotalSeconds < 10; Thread.Sleep(5))
        {
            EngineLoop.Step(1f / 60f);
        }
        return answer;
    }

    private static List<string> Logs(Action action)
    {
        List<string> logs = new List<string>();
        Application.LogCallback log = (message, stack, type) => logs.Add(message);
        Application.logMessageReceived += log;
        action();
        // Unsubscribes after the action, so logs from later tests are not gathered here.
        Application.logMessageReceived -= log;
        return logs;
    }

    private static WWWParams Params(params string[] pairs)
    {
        WWWParams p = new WWWParams();
        // Reads pairs as key, value, key, value, so it expects an even count.
        for (int i = 0; i < pairs.Length; i += 2)
        {
            p.Add(pairs[i], pairs[i + 1]);
        }
        return p;
    }

    [Fact]
    public void CreateTracker_CopiesTheSceneTracker_UnderEasyAR_TrackingFour()
    {
        ImageTrackerBehaviour tracker = app.CreateTracker();

        Assert.Equal(4, tracker.SimultaneousNum);
        Assert.Equal("EasyAR", tracker.transform.parent.name);
        Assert.NotSame(UnityEngine.Object.FindObjectOfType<ImageTrackerBehaviour>(), tracker);
        // Destroys the copy so the shared scene keeps only the tracker it had.
        UnityEngine.Object.Destroy(tracker.gameObject);
    }

    [Fact]
    public void PhotoMoudle_KeepsUpToTen_GivesThemByIndex_AndEmpties()
    {
        MoudleManager moudles = app.GetMoudleManager();
        PhotoMoudle photos = moudles.GetMoudle<PhotoMoudle>(MoudleType.PhotoModle);

        List<string> logs = Logs(() =>
        {
            // Adds eleven photos. The eleventh is refused and logs "太多Photo", leaving ten.
            for (int i = 0; i < 11; i++)
            {
                photos.Add(new PhotoInfo { name = "photo" + i });
            }
            Assert.Null(moudles.GetMoudle<PhotoMoudle>(MoudleType.None));
        });

        Assert.Equal(10, photos.GetCount());
        Assert.Contains("太多Photo", logs);
        Assert.Contains("沒有該數據：None", logs);
        // Valid indexes are 0..9, so 10 and -1 give null.
        Assert.Equal("photo9", photos.GetPhoto(9).info.name);
        Assert.Null(photos.GetPhoto(10));
        Assert.Null(photos.GetPhoto(-1));
        photos.CleanMoudle();
        Assert.Equal(0, photos.GetCount());
        photos.Add(new PhotoInfo());
        // Clean on the manager also empties the photo module.
        moudles.Clean();
        Assert.Equal(0, photos.GetCount());
    }

    [Fact]
    public void CodeAndLoginRequests_PostAFormAndGetWithParams_ToTheLoginServer()
    {
        RequestManager requests = app.GetRequestManager();
        WWWForm form = new WWWForm();
        form.AddField("mobile", "13800138010");

        // The code request POSTs the form. The sign-in then GETs with that mobile and the code the
        // server recorded for it.
        string sent = Send(done => requests.GetRequest<VerificationCodeRequest>(RequestType.VerificationCodeRequest).RequestByPost(form, null, done));
        string signedIn = Send(done => requests.GetRequest<UserRequest>(RequestType.UserRequest).RequestByGet(Params("mobile", "13800138010", "code", LoginServer.CodeFor("13800138010")), null, done));

        Assert.Contains("\"status\":1", sent);
        Assert.Contains("\"status\":1", signedIn);
    }

    [Fact]
    public void ASecondGetThroughOneRequest_CarriesOnlyItsOwnParams()
    {
        VerificationCodeRequest request = app.GetRequestManager().GetRequest<VerificationCodeRequest>(RequestType.VerificationCodeRequest);

        Send(done => request.RequestByGet(Params("mobile", "13800138011"), null, done));
        // The same request object is used twice. Both numbers getting a code shows that each GET
        // reached the server with its own mobile.
        Send(done => request.RequestByGet(Params("mobile", "13800138012"), null, done));

        Assert.NotNull(LoginServer.CodeFor("13800138011"));
        Assert.NotNull(LoginServer.CodeFor("13800138012"));
    }

    [Fact]
    public void AGetWithNoParams_AsksTheBaseUrl()
    {
        VerificationCodeRequest request = app.GetRequestManager().GetRequest<VerificationCodeRequest>(RequestType.VerificationCodeRequest);

        Assert.Contains("no mobile", Send(done => request.RequestByGet(null, null, done)));
        // A null params object and an empty one both reach the bare URL, which the server answers
        // with "no mobile".
        Assert.Contains("no mobile", Send(done => request.RequestByGet(new WWWParams(), null, done)));
    }

    [Fact]
    public void ARequestThatFails_LogsItsError()
    {
        List<string> logs = Logs(() =>
        {
            // Nothing answers on port 1, so the POST fails.
            app.StartCoroutine(new VerificationCodeRequest("http://127.0.0.1:1/user/code?").RequestByPost(new WWWForm()));
            for (Stopwatch waited = Stopwatch.StartNew(); WWW.Pending > 0 && waited.Elapsed.TotalSeconds < 10; Thread.Sleep(5))
            {
                EngineLoop.Step(1f / 60f);
            }
            EngineLoop.Step(1f / 60f);
        });

        Assert.Contains(logs, l => l.StartsWith("http://127.0.0.1:1/user/code? "));
    }

    [Fact]
    public void WWWParams_RefusesAnEmptyKeyOrValue_AndARepeatedKey()
    {
        WWWParams p = new WWWParams();

        Assert.False(p.Add("", "1"));
        Assert.False(p.Add("mobile", ""));
        Assert.True(p.Add("mobile", "1"));
        // A repeated key is refused and the first value is kept.
        Assert.False(p.Add("mobile", "2"));
        Assert.Equal("1", Assert.Single(p.GetParams()).Value);
        // Disposing a WWWParams that holds nothing must not throw.
        new WWWParams().Dispose();
    }

    [Fact]
    public void TargetManagerClean_DestroysTheVideoTargets_AndLetsARInitMakeThemAgain()
    {
        // ARInit first, so the targets exist whatever earlier tests did.
        EventDispatcher.TriggerEvent(E_eventType.ARInit);
        int before = SceneFixture.VideoTargets();

        app.GetTargetManager().Clean();
        int cleaned = SceneFixture.VideoTargets();
        EventDispatcher.TriggerEvent(E_eventType.ARInit);

        // Clean removes 44 video targets, and the second ARInit restores the count.
        Assert.Equal(before - 44, cleaned);
        Assert.Equal(before, SceneFixture.VideoTargets());
    }

    [Fact]
    public void StopTrack_StopsTheSceneTracker_AndStartTrackStartsItAgain()
    {
        EventDispatcher.TriggerEvent(E_eventType.ARInit);

        List<string> stopped = Logs(() =>
        {
            EventDispatcher.TriggerEvent(E_eventType.StopTrack);
            // While tracking is stopped, seeing the marker must not start a video.
            CameraDeviceBehaviour.See("4-3_5.jpg");
        });
        List<string> started = Logs(() =>
        {
            EventDispatcher.TriggerEvent(E_eventType.StartTrack);
            CameraDeviceBehaviour.See("4-3_5.jpg");
        });
        // Loses the marker so it is not left found for later tests.
        CameraDeviceBehaviour.Lose("4-3_5.jpg");

        Assert.DoesNotContain("视频播放", stopped);
        Assert.Contains("视频播放", started);
    }

    [Fact]
    public void CreateTarget_OfAModle_HoldsItsViewAtItsCentre()
    {
        ModleTarget target = new TargetFactory().CreateTarget<ModleTarget>(UnityEngine.Object.FindObjectOfType<ImageTrackerBehaviour>(), "/markers/m.jpg",
            StorageType.Absolute, "m.jpg", "UIPrefabs/StartUI");

        Assert.Equal("m.jpg", target.Name);
        // The StartUI view sits at the target's local origin, (0, 0, 0).
        Assert.Equal("(0, 0, 0)", target.transform.Find("StartUI(Clone)").localPosition.ToString());
        UnityEngine.Object.Destroy(target.gameObject);
    }
}
