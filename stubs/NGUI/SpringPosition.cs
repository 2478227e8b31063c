// Stand-in for NGUI's SpringPosition: eases its object's local position toward a target each frame, then disables itself.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    private void Update()
    {
        var p = Vector3.Lerp(transform.localPosition, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
        if ((p - target).magnitude < 0.1f)
        {
            p = target;
            enabled = false;
        }
        transform.localPosition = p;
    }

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        var sp = go.GetComponent<SpringPosition>();
        if (sp == null) sp = go.AddComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}
