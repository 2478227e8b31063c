/*
 * Holds one screen-sized RGB texture, created at Init and recreated by UpdateScreenshotTexture.
 * GetCamerasScreenshot copies the current frame buffer into it. Every capture overwrites and
 * returns that same texture, so references returned earlier show the newest capture.
 * SetCamerasScreenshot waits for the end of the frame, captures, and puts the result on a
 * UITexture sized to the screen.
 */
using System.Collections;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;

public class ScreenshotMaker : Singleton<ScreenshotMaker>
{
    private Texture2D screenshot;
    
    #region Init / Release
    protected ScreenshotMaker()
    {
        
    }
    
    //инит при запуске DontDestroy сцены
    protected override void Init(GameObject root)
    {
        UpdateScreenshotTexture();
    }
    #endregion

    public void UpdateScreenshotTexture()
    {
        // Sized to the screen at the moment of the call, without mipmaps.
        screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        Resources.UnloadUnusedAssets();
    }

    public Texture2D GetCamerasScreenshot()
    {
        // Reads from the active render target, so it is only meaningful after rendering, which is
        // why callers wait for the end of the frame first. Apply uploads the copied pixels.
        screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenshot.Apply();
        return screenshot;
    }

    public IEnumerator SetCamerasScreenshot(UITexture targetTexture)
    {
        // The target's texture is cleared first, so its old reference is dropped before unused
        // assets are freed.
        targetTexture.mainTexture = null;
        yield return Resources.UnloadUnusedAssets();
        System.GC.Collect();
        yield return new WaitForEndOfFrame();
        _SetTexture(targetTexture, GetCamerasScreenshot());
    }

    private void _SetTexture(UITexture targetTexture, Texture2D source)
    {
        // Nothing is changed if either argument is null.
        if (null != targetTexture && null != source)
        {
            targetTexture.mainTexture = source;
            targetTexture.width = Screen.width;
            targetTexture.height = Screen.height;
        }
    }
}
