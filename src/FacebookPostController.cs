/*
 * Backs a post dialog: share and cancel report true or false through Callback, and Texture shows
 * the attached image in the UI.
 */
using UnityEngine;

public class FacebookPostController : MonoBehaviour
{
    public UIInput Text;
    public UITexture UITexture;

    public System.Action<bool> Callback;

    private Texture2D texture;

    private void onShareClick()
    {
        if (this.Callback != null)
            this.Callback.Invoke(true);
    }

    private void onCancelClick()
    {
        if (this.Callback != null)
            this.Callback.Invoke(false);
    }

    public Texture2D Texture {
        get {
            return this.texture;
        }
        set {
            // Setting Texture also updates UITexture, which must be assigned first or this throws
            // NullReferenceException.
            this.texture = value;
            this.UITexture.mainTexture = this.texture;
        }
    }
}
