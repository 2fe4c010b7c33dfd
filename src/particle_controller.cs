using UnityEngine;

/// <summary>
/// 烟花控制：isFirework 被置起时发射粒子
/// </summary>
public class particle_controller : MonoBehaviour
{
    public bool isFirework;

    void Update()
    {
        if (isFirework)
        {
            isFirework = false;
            GetComponent<ParticleSystem>().Play();
        }
    }
}
