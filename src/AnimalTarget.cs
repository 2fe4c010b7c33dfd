/*
 * An image target that, when found, shows an animal object from the scene and places it relative
 * to the main camera rather than to the target. Set binds the target to its tracker, loads the
 * target image and hides the target with zero scale. CreaterChild only returns the serialized
 * object, so nothing is instantiated.
 */
using EasyAR;
using UnityEngine;

public class AnimalTarget : BaseTarget
{
    [SerializeField]
    private GameObject Animals;

    private Camera camera;

    protected override void Awake()
    {
        base.Awake();

        camera = Camera.main;
    }
    public override void Set(ImageTrackerBehaviour tracker, string Dir, StorageType Storage, string Name, string childConfig)
    {

        this.tracker = tracker;
        this.Bind(tracker);
        if (SetupWithImage(Dir, Storage, Name))
        {
            Debuger.Log("获取图片成功！！！ " + Dir);
        }
        ActiveTargetOnStart = true;
        GameObjectActiveControl = true;
        transform.localScale = Vector3.zero;

        // The return value is discarded, because OnFound works on the Animals field directly.
        CreaterChild(childConfig);
    }

    protected override GameObject CreaterChild(string config)
    {
        if (Animals != null)
        {
            return Animals;
        }
        Debuger.LogError("海洋动物没有赋值");
        return null;
    }

    protected override void OnFound(TargetAbstractBehaviour behaviour)
    {
        base.OnFound(behaviour);
        Animals.SetActive(true);

        // The object goes 330 units forward, 100 up and 100 left of the camera; for example, a
        // camera at the origin facing +Z gives (-100, 100, 330).
        Animals.transform.position = camera.transform.position + camera.transform.up * 100 + camera.transform.forward * 330
            + camera.transform.right * -100;
    }

    protected override void Update()
    {
        base.Update();
        // Pressing A shows the animals at the camera position without any target being found.
        if (Input.GetKeyDown(KeyCode.A))
        {
            Animals.SetActive(true);
            Animals.transform.position = camera.transform.position;


        }
    }
}
