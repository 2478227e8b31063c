/*
 * Base for start-screen buttons with an optional pulse: BeforeShow is an empty hook, while
 * animating, reverting and stopping must be implemented.
 */
using UnityEngine;

namespace Assets.Scripts.Scenes.ExternalStartScreenScene
{
    public abstract class AnimatableButton : MonoBehaviour
    {
        public virtual void BeforeShow()
        {
        }

        public abstract void AnimateIfNeed();

        public abstract void RevertChanges();

        public abstract void Stop();
    }
}
