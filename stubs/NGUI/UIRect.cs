// Stand-in for NGUI's UIRect: the base of widgets and panels (alpha, anchors to a camera or widget, root).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

    [System.Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public AnchorPoint() { }
        public AnchorPoint(float relative) { this.relative = relative; }

        public void Set(Transform target, float relative, float absolute)
        {
            this.target = target;
            this.relative = relative;
            this.absolute = Mathf.RoundToInt(absolute);
        }

        // The anchored coordinate along axis (0 = x, 1 = y) in the space of parent.
        internal float Get(Transform parent, int axis)
        {
            Vector3 lo, hi;
            var cam = target.GetComponent<Camera>();
            var w = target.GetComponent<UIWidget>();
            if (cam != null) { lo = cam.ViewportToWorldPoint(new Vector3(0f, 0f, 0f)); hi = cam.ViewportToWorldPoint(new Vector3(1f, 1f, 0f)); }
            else if (w != null) { lo = w.WorldPoint(0f, 0f); hi = w.WorldPoint(1f, 1f); }
            else lo = hi = target.position;
            if (parent != null) { lo = parent.InverseTransformPoint(lo); hi = parent.InverseTransformPoint(hi); }
            return Mathf.LerpUnclamped(lo[axis], hi[axis], relative) + absolute;
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    public AnchorPoint topAnchor = new AnchorPoint(1f);
    public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;
    private UIRoot mRoot;

    public abstract float alpha { get; set; }

    // The alpha as drawn: this rect's own alpha times that of the widgets and panels it sits in.
    public float finalAlpha
    {
        get
        {
            var parent = transform.parent != null ? NGUITools.FindInParents<UIRect>(transform.parent.gameObject) : null;
            return alpha * (parent != null ? parent.finalAlpha : 1f);
        }
    }

    public UIRoot root { get { if (mRoot == null) mRoot = NGUITools.FindInParents<UIRoot>(gameObject); return mRoot; } }

    public bool isAnchored { get { return leftAnchor.target != null || rightAnchor.target != null || bottomAnchor.target != null || topAnchor.target != null; } }

    // Forgets cached lookups (root) so the next update finds them again.
    public virtual void ResetAnchors() { mRoot = null; }

    public void UpdateAnchors() { if (isAnchored) OnAnchor(); }

    protected virtual void OnAnchor() { }

    protected virtual void OnEnable() { if (updateAnchors == AnchorUpdate.OnEnable) UpdateAnchors(); }
    protected virtual void Start() { if (updateAnchors == AnchorUpdate.OnStart) UpdateAnchors(); }
    protected virtual void Update() { if (updateAnchors == AnchorUpdate.OnUpdate) UpdateAnchors(); }
}
