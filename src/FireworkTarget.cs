/*
 * An image target whose found event sets the isFirework flag on a particle_controller taken from
 * the serialized firework object. Set and CreaterChild do nothing, so all setup must come from the
 * scene.
 */
using EasyAR;
using UnityEngine;

public class FireworkTarget : BaseTarget
{
    [SerializeField]
    private GameObject firework;

    private particle_controller fireworkController;

    protected override void Awake()
    {
        base.Awake();

        fireworkController = firework.GetComponent<particle_controller>();
    }
    public override void Set(ImageTrackerBehaviour tracker, string Dir, StorageType Storage, string Name, string childConfig)
    {

    }

    protected override GameObject CreaterChild(string config)
    {
        return null;
    }

    protected override void OnFound(TargetAbstractBehaviour behaviour)
    {
        base.OnFound(behaviour);
        fireworkController.isFirework = true;
    }
}
