// Stand-in for the NGUI Carousel add-on's InertialMotor: drags its IMoveable with the touch, then lets it coast to a stop.
using System;
using UnityEngine;

namespace Carousel
{
    public class InertialMotor : MonoBehaviour
    {
        public IMoveable Moveable;
        public Action OnDragStarted, OnMomentumMove, OnStoppedMoving;

        // How fast the coasting speed dies away (per second), and the speed (world units per second) below which it stops.
        public float damping = 5f;
        public float minSpeed = 0.01f;

        // World units per second.
        public Vector3 CurrentMomentum { get; set; }
        public bool IsDragging { get; private set; }
        private bool pressed, coasting;

        public void Press(bool isPressed)
        {
            pressed = isPressed;
            IsDragging = false;
            if (isPressed)
            {
                CurrentMomentum = Vector3.zero;
                coasting = false;
            }
            else coasting = true;
        }

        // Moves the target by the current touch's last movement, seen at the target's depth.
        public void Drag()
        {
            var touch = UICamera.currentTouch;
            var cam = UICamera.currentCamera;
            if (!pressed || touch == null || cam == null || Moveable == null) return;
            if (!IsDragging)
            {
                IsDragging = true;
                if (OnDragStarted != null) OnDragStarted();
                if (!pressed) return; // a handler may cancel the drag with Press(false)
            }
            var target = Moveable.ContainerTransform;
            float z = target != null ? Vector3.Dot(target.position - cam.transform.position, cam.transform.forward) : 0f;
            var offset = cam.ScreenToWorldPoint(new Vector3(touch.pos.x, touch.pos.y, z))
                - cam.ScreenToWorldPoint(new Vector3(touch.pos.x - touch.delta.x, touch.pos.y - touch.delta.y, z));
            Moveable.MoveAbsolute(offset);
            if (Time.deltaTime > 0f) CurrentMomentum = Vector3.Lerp(CurrentMomentum, offset / Time.deltaTime, 0.5f);
        }

        private void Update()
        {
            if (!coasting || pressed) return;
            if (Moveable == null || CurrentMomentum.magnitude < minSpeed)
            {
                coasting = false;
                CurrentMomentum = Vector3.zero;
                if (OnStoppedMoving != null) OnStoppedMoving();
                return;
            }
            Moveable.MoveAbsolute(CurrentMomentum * Time.deltaTime);
            CurrentMomentum *= Mathf.Exp(-damping * Time.deltaTime);
            if (OnMomentumMove != null) OnMomentumMove();
        }
    }
}
