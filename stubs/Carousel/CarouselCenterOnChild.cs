// Stand-in for the NGUI Carousel add-on's CarouselCenterOnChild: springs the carousel so a chosen child sits at its origin.
using System;
using UnityEngine;

namespace Carousel
{
    public class CarouselCenterOnChild : MonoBehaviour
    {
        public float springStrength = 8f;
        public Action<GameObject> onCenter;
        public Action onFinished;
        private SpringPosition spring;

        public GameObject CenteredObject { get; private set; }

        public void CenterOn(GameObject target)
        {
            CenteredObject = target;
            if (target != null) spring = SpringPosition.Begin(gameObject, -Vector3.Scale(target.transform.localPosition, transform.localScale), springStrength);
            if (onCenter != null) onCenter(target);
        }

        private void Update()
        {
            if (spring == null || spring.enabled) return;
            spring = null;
            if (onFinished != null) onFinished();
        }
    }
}
