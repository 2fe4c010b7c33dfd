/*
 * Sets the particle renderer's maximum particle size from the slider, so size changes
 * symmetrically around the slider midpoint.
 */
using UnityEngine;
using UnityEngine.UI;

public class starSlider : MonoBehaviour
{
    public Slider mainSlider;
    public float maxSize = 0.001f;

    public void star() {
        float value = mainSlider.value * 2;
        if (mainSlider.value > 0.5)
        {
            // Mirrors the upper half, so 0.75 gives (1-1.5)*2+1.5 = 0.5, the same as 0.25.
            value = (1 - value) * 2 + value;
        }
        ParticleSystemRenderer particleRenderer = GetComponent<ParticleSystemRenderer>();
        // At 0.5 this gives 0.001/1 - 0.001 = 0.
        particleRenderer.maxParticleSize = maxSize / value - 0.001f;
    }
}
