/*
 * An image target that, when found, moves a particle effect to the main camera's position and
 * plays it. It pauses the particles once the camera is 20 or more units from the effect.
 */
using EasyAR;
using UnityEngine;

public class FireflyTarget : ImageTargetBehaviour
{
    [SerializeField]
    private GameObject firefly;
    private ParticleSystem fireflyParticle;
    private bool isFirefly;
    private float timer;

    protected override void Awake()
    {
        base.Awake();
        // firefly is read here without a null check, so it must be assigned in the inspector.
        fireflyParticle = firefly.GetComponent<ParticleSystem>();
        isFirefly = false;
        timer = 0f;
        TargetFound += OnFound;
    }



    private void OnFound(TargetAbstractBehaviour behaviour)
    {
        Debuger.Log("Found");

        if (firefly != null)
        {
            firefly.transform.position = Camera.main.transform.position;
            fireflyParticle.Play();
            isFirefly = true;
        }

    }

    protected override void Update()
    {
        base.Update();

        // For example, with the effect at the origin and the camera at (12, 0, 16), the distance
        // is 20 and the effect pauses; clearing isFirefly stops the check until the next start.
        if (isFirefly && Vector3.Distance(firefly.transform.position, Camera.main.transform.position) >= 20f)
        {
            isFirefly = false;
            fireflyParticle.Pause();
            isFirefly = false;
        }

        // A places the effect at the camera again and plays the particles.
        if (firefly != null && Input.GetKeyDown(KeyCode.A))
        {
            firefly.transform.position = Camera.main.transform.position;
            fireflyParticle.Play();
            isFirefly = true;
        }
    }
}
