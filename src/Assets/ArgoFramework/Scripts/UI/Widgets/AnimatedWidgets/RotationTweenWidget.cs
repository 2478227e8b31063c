/*
 * Rotates its transform from a fixed start angle using a tween built from shiftAngle, duration and
 * the assigned Function. Play resets the rotation and runs a two-step scenario: the tween, then an
 * action that calls Play again when loop is set. Play can be started from the context menu, or
 * automatically from Start and OnEnable when the onEnable flag is set.
 */
using Assets.ArgoFramework.Scripts.Core.ArgoMath;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.UI.Widgets.AnimatedWidgets
{
    public class RotationTweenWidget : MonoBehaviour
    {
        [SerializeField]
        private Vector3 startAngle;

        [SerializeField]
        private Vector3 shiftAngle;

        [SerializeField]
        private float duration;

        [SerializeField]
        private bool loop;

        [SerializeField] 
        private bool onEnable;

        public SimulateFunctionProvider Function;

        private SyncScenario scenario;

        // Use this for initialization
        void Start()
        {
            // On first activation OnEnable runs before Start, so Play can run twice; the second
            // call stops the first scenario and restarts from the start angle.
            if (onEnable)
            {
                Play();
            }
        }

        private void OnEnable()
        {
            if (onEnable)
            {
                Play();
            }
        }

        [ContextMenu("Play")]
        public void Play()
        {
            // Stopping the previous scenario keeps two tweens from driving the same transform at
            // once.
            if (scenario != null)
            {
                scenario.Stop();
            }
            // Each run, including each loop iteration, begins from startAngle.
            SetStartValue();
            scenario = new SyncScenario(new ISyncScenarioItem[]
            {
                GetScenarioItem(),
                new ActionScenarioItem(()=>
                {
                    // Looping re-enters Play, which builds and starts a new scenario after
                    // resetting the rotation.
                    if (loop)
                    {
                        Play();
                    }
                })
            });

            scenario.Play();
        }

        public ISyncScenarioItem GetScenarioItem()
        {
            // Function must be assigned before playing; its SimulateFunction is passed into the
            // tween.
            return new RotationTween(transform, shiftAngle, duration, Function.SimulateFunction);
        }

        public void SetStartValue()
        {
            transform.localRotation = Quaternion.Euler(startAngle);
        }
    }
}
