/*
 * Wraps the EasyAR components in the scene. OnInit finds the engine, camera device, AR camera and
 * image tracker, and waits for the ARInit event. When that event fires, InitARBehaviour
 * initializes the engine, opens and starts the camera, and binds the AR camera and the tracker to
 * it. It then triggers CreateTarget, so targets are made only after tracking is set up.
 * CreateTracker builds further trackers under the engine object, and OnInit also creates a
 * TargetManager of its own.
 */
using EasyAR;
using UnityEngine;

/// <summary>
/// EasyAR核心引擎
/// </summary>
public class EasyARFacade : BaseManager
{
    private TargetManager targetManager;
    private EasyARBehaviour arBehaviour;
    private CameraDeviceBehaviour cameraDeviceBehaviour;
    private ARCameraBehaviour arCameraBehaviour;
    private ImageTrackerBehaviour tracker;
    private ImageTargetBehaviour target;
    private bool isPause;

    public override void OnDestroy()
    {

    }

    public override void OnInit(string configJson = null)
    {
        arBehaviour = Object.FindObjectOfType<EasyARBehaviour>();
        cameraDeviceBehaviour = Object.FindObjectOfType<CameraDeviceBehaviour>();
        arCameraBehaviour = Object.FindObjectOfType<ARCameraBehaviour>();
        tracker = Object.FindObjectOfType<ImageTrackerBehaviour>();

        EventDispatcher.AddListener(E_eventType.ARInit, InitARBehaviour);

        targetManager = new TargetManager();
        targetManager.OnInit();
    }

    public void AddTarget()
    {

    }

    public void RemoveTarget()
    {

    }

    public void Pause()
    {
        if (!isPause)
        {
            // Engine.Pause is a static call that acts on the whole engine, not on one tracker.
            Engine.Pause();
        }
        else
        {
            Debug.Log("Engine has Paused");
            return;
        }

    }

    public override void OnStart()
    {

    }
    /// <summary>
    /// 启动AR引擎
    /// </summary>
    private void InitARBehaviour()
    {
        arBehaviour.Initialize();

        cameraDeviceBehaviour.OpenAndStart();
        arCameraBehaviour.Bind(cameraDeviceBehaviour);
        tracker.Bind(cameraDeviceBehaviour);
        EventDispatcher.TriggerEvent(E_eventType.CreateTarget);
    }
    /// <summary>
    /// 创建tracker
    /// </summary>
    /// <returns>返回tracker</returns>
    public ImageTrackerBehaviour CreateTracker()
    {
        // Returns null until OnInit has found a camera device, so callers must check for null.
        if (cameraDeviceBehaviour == null)
        {
            return null;
        }

        // With no tracker in the scene, a bare ImageTrackerBehaviour is created under the engine
        // object and returned without further setup.
        if (tracker == null)
        {
            GameObject go = new GameObject();
            go.transform.SetParent(arBehaviour.transform);
            ImageTrackerBehaviour it = go.AddComponent<ImageTrackerBehaviour>();
            return it;
        }


        // Otherwise the scene tracker is cloned, which copies its serialized settings, and the
        // clone is parented under the engine object.
        GameObject g = Object.Instantiate(tracker.gameObject);
        g.transform.SetParent(arBehaviour.transform);
        ImageTrackerBehaviour t = g.GetComponent<ImageTrackerBehaviour>();
        // Only clones get this count; a bare tracker from the branch above keeps its default.
        t.SimultaneousNum = 4;
        return t;

    }
}
