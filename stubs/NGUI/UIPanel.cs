// Stand-in for NGUI's UIPanel: groups the widgets below it; its alpha reaches theirs, and it may clip to a region.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] protected float mAlpha = 1f;
    [SerializeField] protected int mDepth;
    [SerializeField] protected bool mClipping;
    [SerializeField] protected Vector4 mClipRange;
    [SerializeField] protected Vector2 mClipOffset;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    public int depth { get { return mDepth; } set { mDepth = value; } }
    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

    // (centre x, centre y, width, height) in the panel's space: the clip region, or the whole screen without clipping.
    public Vector4 finalClipRegion
    {
        get
        {
            if (mClipping) return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
            float h = root != null ? root.activeHeight : Screen.height;
            return new Vector4(0f, 0f, h * Screen.width / Screen.height, h);
        }
    }

    // Whether a world point shows through this panel: the panel is not faded out and, when clipping, the point is inside.
    public bool IsVisible(Vector3 worldPos)
    {
        if (finalAlpha < 0.001f) return false;
        if (!mClipping) return true;
        var p = transform.InverseTransformPoint(worldPos);
        var r = finalClipRegion;
        return Mathf.Abs(p.x - r.x) <= r.z * 0.5f && Mathf.Abs(p.y - r.y) <= r.w * 0.5f;
    }
}
