/*
 * Acts as the IMoveable for an InertialMotor and turns each offset it receives into a rotation of
 * this object.
 */
using Carousel;
using UnityEngine;
using UnityEngine.UI;

public class Rotator : MonoBehaviour, IMoveable
{
    [SerializeField]
    private InertialMotor motor;

    [SerializeField]
    private Transform containerTransform;

    private void Awake()
    {
        if (motor)
        {
            motor.Moveable = this;
        }
    }

    public Transform ContainerTransform
    {
        get
        {
            return containerTransform ?? transform;
        }
    }

    public void MoveAbsolute(Vector3 offset)
    {
        // The axis is perpendicular to the offset within the XY plane, and the offset's length is
        // used as degrees. For example, (3,4,0) turns 5 degrees about (4,-3,0).
        var axis = Vector3.Cross(offset, Vector3.forward);
        var angle = offset.magnitude;
        transform.rotation = Quaternion.AngleAxis(angle, axis) * transform.rotation;
    }
}
