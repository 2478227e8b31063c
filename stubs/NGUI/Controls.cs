// Stand-in for NGUI's small controls: UIProgressBar, UISlider, UIInput, UIScrollView, UIDragScrollView and UIAnchor.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] protected float mValue = 1f;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar
{
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class UIScrollView : MonoBehaviour
{
    public UIProgressBar verticalScrollBar;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    // Moves the content by a drag of delta screen pixels, keeping the panel's clip region in place.
    public void Drag(Vector2 delta)
    {
        var p = panel;
        float dy = delta.y * (p != null && p.root != null ? p.root.pixelSizeAdjustment : 1f);
        transform.localPosition += new Vector3(0f, dy, 0f);
        if (p != null) p.clipOffset -= new Vector2(0f, dy);
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    private void OnDrag(Vector2 delta)
    {
        if (scrollView != null && NGUITools.GetActive(this)) scrollView.Drag(delta);
    }
}

// Keeps its object at a relative point of a container widget (or the camera's view), plus a pixel offset.
public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
    public UIWidget container;
    public Vector2 relativeOffset = new Vector2(0.5f, 0.5f);
    public Vector2 pixelOffset;

    private void Update()
    {
        Vector3 p;
        if (container != null) p = container.WorldPoint(relativeOffset.x, relativeOffset.y);
        else if (uiCamera != null) p = uiCamera.ViewportToWorldPoint(new Vector3(relativeOffset.x, relativeOffset.y, 0f));
        else return;
        var parent = transform.parent;
        var local = parent != null ? parent.InverseTransformPoint(p) : p;
        transform.localPosition = new Vector3(local.x + pixelOffset.x, local.y + pixelOffset.y, transform.localPosition.z);
    }
}
