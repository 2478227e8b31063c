/*
 * Captures a screenshot of a region by rendering chosen cameras into an off-screen render texture
 * and copying the region into a reusable Texture2D. The constructor sizes the render texture to
 * fit the screen's aspect ratio within a maximum resolution. It also rescales the region from that
 * maximum resolution into the render texture's pixel space. MakeScreenShot runs the capture as a
 * coroutine on the SyncCode singleton. ScreenShot holds the pixels once that coroutine has
 * finished, and each capture overwrites them.
 */
using System.Collections;
using ArgoFramework;
using UnityEngine;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

namespace Assets.Scripts.CommonImpl
{
    public class CreepScreenShotMaker
    {
        private readonly Rect rect;
        private readonly RenderTexture renderTexture;

        private readonly Texture2D screenShot;

        public CreepScreenShotMaker(int maxWidth, int maxHeight, Rect rect)
        {
            int width, height;
            // The rect is passed by ref, so the rescaled copy, not the caller's value, is what
            // gets stored in the field.
            calculateSize(maxWidth, maxHeight, out width, out height, ref rect);
            this.rect = rect;
            renderTexture = new RenderTexture(width, height, 24);
            // The output texture matches the rescaled region, floored to whole pixels, so
            // ReadPixels fills it exactly from the origin.
            screenShot = new Texture2D(Mathf.FloorToInt(rect.width), Mathf.FloorToInt(rect.height),
                TextureFormat.RGB24,
                false);
        }

        /// <summary>
        /// Picks which side to clamp by comparing aspect ratios. For example, with max 640x1136 and
        /// a 1080x1920 screen, the device ratio 1.778 exceeds 1.775, so height = min(1920, 1136) =
        /// 1136 and width = floor(1136 / 1.778) = 639. The rect size is then scaled by 1136/1136,
        /// which leaves it unchanged.
        /// </summary>
        private static void calculateSize(int maxWidth, int maxHeight, out int width, out int height, ref Rect rect)
        {
            var deviceAspectRatio = (float) Screen.height/Screen.width;
            var resolutionAspectRatio = (float) maxHeight/maxWidth;
            Vector2 scaledRectSize;
            if (deviceAspectRatio > resolutionAspectRatio)
            {
                height = Mathf.Min(Screen.height, maxHeight);
                width = Mathf.FloorToInt(height/deviceAspectRatio);
                scaledRectSize = new Vector2(rect.width*height/maxHeight, rect.height*height/maxHeight);
            }
            else
            {
                width = Mathf.Min(Screen.width, maxWidth);
                height = Mathf.FloorToInt(width*deviceAspectRatio);
                // Both branches scale the rect size by height/maxHeight, so the region keeps the
                // same share of the output height.
                scaledRectSize = new Vector2(rect.width*height/maxHeight, rect.height*height/maxHeight);
            }
            // The centre's x is scaled by width/maxWidth. Its y is scaled and then mirrored within
            // the output height, so a centre at y = 0 lands at y = height.
            var scaledRectCenter = new Vector2(rect.center.x*width/maxWidth, height - rect.center.y*height/maxHeight);
            rect.size = scaledRectSize;
            rect.center = scaledRectCenter;
            DebugController.Log("CreepScreenShotMaker.width :" + width);
            DebugController.Log("CreepScreenShotMaker.height :" + height);
            DebugController.Log("CreepScreenShotMaker.rect :" + rect);
        }

        /// <summary>
        /// Returns the Coroutine so callers can yield on it before reading ScreenShot.
        /// </summary>
        public Coroutine MakeScreenShot(params Camera[] cameras)
        {
            return
                Singleton<SyncCode>.Instance.StartCoroutine(makeScreenShot(cameras));
        }

        private IEnumerator makeScreenShot(Camera[] cameras)
        {
            // Waiting for the end of the frame means the cameras render after the current frame
            // has finished.
            yield return new WaitForEndOfFrame();
            foreach (var camera in cameras)
            {
                camera.targetTexture = renderTexture;
                camera.Render();
            }
            // ReadPixels copies from the active render texture, so this assignment must come
            // before the read.
            RenderTexture.active = renderTexture;
            screenShot.ReadPixels(rect, 0, 0, false);
            // Clearing targetTexture sends the cameras back to rendering to the screen, and
            // clearing the active texture restores the default target.
            foreach (var camera in cameras)
                camera.targetTexture = null;
            RenderTexture.active = null;
            renderTexture.DiscardContents();
        }

        public Texture2D ScreenShot
        {
            get { return screenShot; }
        }
    }
}
