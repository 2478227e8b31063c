// Stand-in for NGUI's UIRoot: the top of a UI tree; scales it so that activeHeight virtual pixels fill the screen height.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualWidth = 640;
    public int manualHeight = 1136;

    public int activeHeight { get { return manualHeight; } }

    // Virtual pixels per screen pixel.
    public float pixelSizeAdjustment { get { return (float)activeHeight / Screen.height; } }

    // An orthographic camera of size 1 sees two world units of height, hence the scale 2 / activeHeight.
    protected virtual void Start() { Update(); }

    protected virtual void Update()
    {
        float s = 2f / activeHeight;
        if (transform.localScale.x != s) transform.localScale = new Vector3(s, s, s);
    }
}
