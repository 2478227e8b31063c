/*
 * Forces one colour onto every live particle of the attached ParticleSystem each frame. The
 * colour's alpha is exposed as an IValueProvider<float>, so a tween can fade the particles. Awake
 * caches the system, and LateUpdate overwrites the particle colours.
 */
using UnityEngine;

using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;
using ArgoFramework;


[RequireComponent(typeof(ParticleSystem))]
public class ParticleColor : MonoBehaviour, ILogContext, IValueProvider<float>
{
    #region Variables

    public Color Color { get { return this.color; } set { this.color = value; } }
    public ParticleSystem PSystem { get { return this.pSystem; } }

    private ParticleSystem pSystem;
    private Color color = Color.white;
    /// <summary>
    /// Reused every frame to avoid allocation. GetParticles fills at most 500 entries, so only that
    /// many particles are recoloured.
    /// </summary>
    private readonly ParticleSystem.Particle[] particles = new ParticleSystem.Particle[500];

    #endregion

    #region MonoBehaviour implementataion

    private void Awake()
    {
        this.pSystem = this.GetComponent<ParticleSystem>();
    }

    private void LateUpdate()
    {
        // Skips the copy when the system is not playing.
        if (this.pSystem.isPlaying)
        {
            int count = this.pSystem.GetParticles(this.particles);
            for (int i = 0; i < count; i++)
            {
                this.particles[i].color = this.color;
            }
            // Writes back only the count entries that were filled, so stale slots in the buffer
            // are ignored.
            this.pSystem.SetParticles(this.particles, count);
        }
    }

    #endregion

    #region IValueProvider implementation

    /// <summary>
    /// Implemented explicitly so that tween code drives only the alpha channel. Writing it changes
    /// the colour used on the next LateUpdate.
    /// </summary>
    float IValueProvider<float>.Value
    {
        get { return this.color.a; }
        set { this.color.a = value; }
    }

    #endregion

}
