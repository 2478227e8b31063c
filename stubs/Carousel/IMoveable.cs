// Stand-in for the NGUI Carousel add-on's IMoveable: something an InertialMotor moves by world offsets.
using UnityEngine;

namespace Carousel
{
    public interface IMoveable
    {
        // The transform whose depth before the camera sets how screen drags turn into world offsets.
        Transform ContainerTransform { get; }

        void MoveAbsolute(Vector3 offset);
    }
}
