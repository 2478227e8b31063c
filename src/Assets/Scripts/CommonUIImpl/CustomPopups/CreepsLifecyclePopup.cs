/*
 * Base class for popup subscenes driven by the subscene lifecycle: Awake records the content's
 * resting local position and the shifted start, onBeforeShow hides the content and close button
 * and moves the content to the start, and onAfterShow plays the sound, then runs a composite of
 * the two fades and the slide and waits for it. Hiding does nothing here; subclasses override what
 * they need.
 */
using System.Collections;
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.ConstantsContainers;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using UnityEngine;

namespace Assets.Scripts.CommonUIImpl.CustomPopups
{
    /// <summary>
    /// Popup subscene: before the show the content is hidden and shifted by ContentShift; after
    /// the show it slides into place with the window sound, and the close button fades in.
    /// </summary>
    public abstract class CreepsLifecyclePopup : MonoBehaviour, ISubsceneLifecycle
    {
        /// <summary>
        /// Duration shared by the three tweens of onAfterShow.
        /// </summary>
        private const float _DURATION = 0.3f;

        public UIWidget Content;
        public UIWidget CloseButton;
        public Vector3 ContentShift = new Vector3(0, -100, 0);
        [ChooseFromList(typeof(CreepsUISounds))]
        public string WindowAppSound;

        protected Vector3 contentStartPosition;
        private Vector3 _contentPosition;

        protected virtual void Awake()
        {
            // Read in Awake, so the content must already sit at its resting position then; moving
            // it later does not change where it slides back to.
            _contentPosition = Content.transform.localPosition;
            // With the default ContentShift, content at (0, 0, 0) starts at (0, -100, 0), so it
            // rises into place.
            contentStartPosition = _contentPosition + ContentShift;
        }

        public virtual IEnumerator onBeforeShow()
        {
            Content.alpha = 0;
            CloseButton.alpha = 0;
            Content.transform.localPosition = contentStartPosition;
            yield break;
        }

        public virtual IEnumerator onAfterShow()
        {
            UIAudioPlayer.Instance.PlaySound(WindowAppSound);
            yield return this.WaitOperations(new CompositeItem(
                new AlphaTween(Content, 1, _DURATION),
                new MoveTween(Content.transform, _contentPosition, _DURATION, EaseType.SineOut, TweenSpace.Local, TweenEndValueType.To),
                new AlphaTween(CloseButton, 1, _DURATION)).PlayAndReturnSelf());
        }

        public virtual IEnumerator onBeforeHide()
        {
            yield break;
        }

        public virtual IEnumerator onAfterHide()
        {
            yield break;
        }
    }
}
