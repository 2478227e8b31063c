// Stand-in for NGUI's UIWidget: a sized, coloured rectangle with depth, pivot, anchors and an optional box collider.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;
    public bool autoResizeBoxCollider;
    protected UIPanel mPanel;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; if (autoResizeBoxCollider) ResizeCollider(); } }

    // The pivot as a fraction of the size, from the bottom-left corner.
    public Vector2 pivotOffset { get { return new Vector2((int)mPivot % 3 * 0.5f, 1f - (int)mPivot / 3 * 0.5f); } }

    public virtual int width { get { return mWidth; } set { mWidth = Mathf.Max(value, 2); if (autoResizeBoxCollider) ResizeCollider(); } }
    public virtual int height { get { return mHeight; } set { mHeight = Mathf.Max(value, 2); if (autoResizeBoxCollider) ResizeCollider(); } }
    public Vector2 localSize { get { return new Vector2(width, height); } }

    public UIPanel panel { get { if (mPanel == null) mPanel = NGUITools.FindInParents<UIPanel>(gameObject); return mPanel; } }

    // The world position of the point at fraction (x, y) of the rectangle, from its bottom-left corner.
    internal Vector3 WorldPoint(float x, float y)
    {
        var po = pivotOffset;
        return transform.TransformPoint(new Vector3((x - po.x) * width, (y - po.y) * height, 0f));
    }

    public void ResizeCollider()
    {
        var box = GetComponent<BoxCollider>();
        if (box == null) return;
        var po = pivotOffset;
        box.center = new Vector3((0.5f - po.x) * width, (0.5f - po.y) * height, box.center.z);
        box.size = new Vector3(width, height, box.size.z);
    }

    // Drops the cached panel, so the widget (and its children if asked) finds its panel again.
    public void Invalidate(bool includeChildren)
    {
        mPanel = null;
        if (includeChildren) foreach (var w in GetComponentsInChildren<UIWidget>(true)) w.mPanel = null;
    }

    public override void ResetAnchors() { base.ResetAnchors(); mPanel = null; }

    protected override void OnAnchor()
    {
        Transform parent = transform.parent;
        Vector3 pos = transform.localPosition;
        var po = pivotOffset;
        float left = pos.x - po.x * width, bottom = pos.y - po.y * height;
        float right = left + width, top = bottom + height;
        if (leftAnchor.target != null) left = leftAnchor.Get(parent, 0);
        if (rightAnchor.target != null) right = rightAnchor.Get(parent, 0);
        if (bottomAnchor.target != null) bottom = bottomAnchor.Get(parent, 1);
        if (topAnchor.target != null) top = topAnchor.Get(parent, 1);
        transform.localPosition = new Vector3(Mathf.Lerp(left, right, po.x), Mathf.Lerp(bottom, top, po.y), pos.z);
        width = Mathf.RoundToInt(right - left);
        height = Mathf.RoundToInt(top - bottom);
    }
}
