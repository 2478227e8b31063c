// Stand-in for NGUI's UICamera: turns the Unity stand-in's touches (or mouse) into OnPress/OnClick/OnDrag messages
// sent to the object whose collider is under the touch.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    // When a release counts as a click: never, always, or only if the touch did not turn into a drag.
    public enum ClickNotification { None, Always, BasedOnDelta }

    public delegate void VoidDelegate(GameObject go);

    public class MouseOrTouch
    {
        public Vector2 pos, delta, totalDelta;
        public GameObject pressed;
        public Camera pressedCam;
        public bool dragStarted;
        public ClickNotification clickNotification = ClickNotification.BasedOnDelta;
    }

    // The touch being handled while a message or callback runs; null otherwise.
    public static MouseOrTouch currentTouch;
    public static Camera currentCamera;
    public static VoidDelegate onDragStart, onDragEnd;

    // Screen pixels a touch must move before it counts as a drag.
    public float dragThreshold = 10f;

    private static readonly List<UICamera> list = new List<UICamera>();
    private static readonly Dictionary<int, MouseOrTouch> touches = new Dictionary<int, MouseOrTouch>();

    protected virtual void OnEnable() { list.Add(this); }
    protected virtual void OnDisable() { list.Remove(this); }

    // The first live camera handles every touch for all of them.
    protected virtual void Update()
    {
        list.RemoveAll(c => c == null);
        if (list[0] != this) return;
        var held = new HashSet<int>();
        for (int i = 0; i < Input.touchCount; i++)
        {
            var t = Input.GetTouch(i);
            bool down = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
            if (down) held.Add(t.fingerId);
            Process(t.fingerId, t.position, t.phase == TouchPhase.Began, down);
        }
        if (Input.touchCount == 0)
        {
            if (Input.GetMouseButton(0)) held.Add(-1);
            Process(-1, Input.mousePosition, Input.GetMouseButtonDown(0), Input.GetMouseButton(0));
        }
        foreach (var id in new List<int>(touches.Keys))
        {
            if (!held.Contains(id)) Process(id, touches[id].pos, false, false);
        }
    }

    private void Process(int id, Vector2 pos, bool began, bool down)
    {
        MouseOrTouch t;
        if (!touches.TryGetValue(id, out t))
        {
            if (!began && !down) return;
            touches[id] = t = new MouseOrTouch { pos = pos };
            currentTouch = t;
            t.pressed = Raycast(pos, out t.pressedCam);
            currentCamera = t.pressedCam;
            Notify(t.pressed, "OnPress", true);
        }
        currentTouch = t;
        currentCamera = t.pressedCam;
        t.delta = pos - t.pos;
        t.pos = pos;
        t.totalDelta += t.delta;
        if (!t.dragStarted && t.totalDelta.magnitude > dragThreshold)
        {
            t.dragStarted = true;
            if (onDragStart != null) onDragStart(t.pressed);
        }
        if (t.dragStarted && t.delta != Vector2.zero) Notify(t.pressed, "OnDrag", t.delta);
        if (!down)
        {
            touches.Remove(id);
            Notify(t.pressed, "OnPress", false);
            if (t.dragStarted && onDragEnd != null) onDragEnd(t.pressed);
            Camera cam;
            bool click = t.clickNotification == ClickNotification.Always || t.clickNotification == ClickNotification.BasedOnDelta && !t.dragStarted;
            if (click && t.pressed != null && Raycast(pos, out cam) == t.pressed) Notify(t.pressed, "OnClick", null);
        }
        currentTouch = null;
        currentCamera = null;
    }

    private static void Notify(GameObject go, string message, object arg)
    {
        if (go == null || !go.activeInHierarchy) return;
        if (arg == null) go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        else go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
    }

    // The object hit under a screen point: cameras are tried from the highest depth down; among one camera's hits the
    // visible widget drawn on top (panel depth, then widget depth) wins, then the nearest collider.
    private static GameObject Raycast(Vector2 pos, out Camera hitCam)
    {
        var cams = new List<Camera>();
        foreach (var uc in list)
        {
            var cam = uc.GetComponent<Camera>();
            if (cam != null && cam.enabled && uc.gameObject.activeInHierarchy) cams.Add(cam);
        }
        cams.Sort((a, b) => b.depth.CompareTo(a.depth));
        foreach (var cam in cams)
        {
            GameObject best = null;
            long bestKey = long.MinValue;
            float bestDist = float.MaxValue;
            foreach (var hit in Physics.RaycastAll(cam.ScreenPointToRay(pos), Mathf.Infinity))
            {
                var go = hit.collider.gameObject;
                var w = NGUITools.FindInParents<UIWidget>(go);
                long key = long.MinValue;
                if (w != null)
                {
                    if (w.finalAlpha < 0.001f || w.panel != null && !w.panel.IsVisible(hit.point)) continue;
                    key = (w.panel != null ? w.panel.depth : 0) * 1000L + w.depth;
                }
                if (key > bestKey || key == bestKey && hit.distance < bestDist)
                {
                    best = go;
                    bestKey = key;
                    bestDist = hit.distance;
                }
            }
            if (best != null)
            {
                hitCam = cam;
                return best;
            }
        }
        hitCam = null;
        return null;
    }
}
