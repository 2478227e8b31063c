/*
 * Forwards NGUI press and drag events to the assigned carousel motor, doing nothing when no motor
 * is set or this object is inactive.
 */
using UnityEngine;

namespace Assets.Scripts.Scenes.MainScene.Subscenes.SelectSkinPanel
{
    /// <summary>
    /// Very simple script that lets you drag the carousel around.
    /// </summary>

    public class DragCarousel : MonoBehaviour
    {
        public Carousel.InertialMotor Carousel;

        private void OnPress(bool pressed)
        {
            if (Carousel && NGUITools.GetActive(this))
            {
                Carousel.Press(pressed);
            }
        }

        /// <summary>
        /// The drag delta is not passed on; the motor's Drag call takes no arguments.
        /// </summary>
        private void OnDrag(Vector2 delta)
        {
            if (Carousel && NGUITools.GetActive(this))
            {
                Carousel.Drag();
            }
        }
    }
}
