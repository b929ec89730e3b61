/*
 * Fits the game's cameras to a target aspect of 768/432 (about 1.778) on screens wider than that,
 * by narrowing camera viewports to a centred band with black on either side. SetCameraRect and
 * IsFullScreen share the same width-over-height test, while ResetMainCameraRect and Awake use the
 * separate width factor from GetScreenWidthFit.
 */
using UnityEngine;

public class AndroidAdapter : MonoBehaviour
{
    static public void SetCameraRect()
    {
        float viewAspect = 1f * Screen.width / Screen.height;
        float optimalAspect = 768f / 432f;
        // Example: 2400x1080 gives 2.222, above 1.778, so fitW is (int)(1.778*1080) = 1920,
        // viewport 0.8 and delta 0.1; only x and width change, so each camera keeps its own y and
        // height.
        if (viewAspect > optimalAspect) {
            int fitW = (int)(optimalAspect * Screen.height);
            float viewport = 1f * fitW / Screen.width;
            float delta = (1f - viewport) / 2;
            Camera[] cams =  Camera.allCameras;
            foreach (Camera cam in cams)
            {
                // The camera named CameraBg keeps its full rect and only clears to black, which
                // fills the side bands.
                if (cam.name == "CameraBg")
                {
                    cam.clearFlags = CameraClearFlags.SolidColor;
                    cam.backgroundColor = Color.black;
                }
                else
                {
                    Rect r = cam.rect;
                    r.width = viewport;
                    r.x = delta;
                    cam.rect = r;
                    cam.clearFlags = CameraClearFlags.SolidColor;
                    cam.backgroundColor = Color.black;
                }

            }
                
        }
    }
    public static bool IsFullScreen()
    {
        float viewAspect = 1f * Screen.width / Screen.height;
        float optimalAspect = 768f / 432f;
        return viewAspect > optimalAspect;
    }

    public static float GetScreenWidthFit()
    {
        float h = (float)Screen.height;
        float w = (float)Screen.width;

        float t = w * 768f / h;
        return t / 1363f;
    }

    public static void ResetMainCameraRect()
    {
        float viewAspect = GetScreenWidthFit();
        if (viewAspect > 1) {
            
            // Example: 2400x1080 gives 2400*768/1080/1363 ≈ 1.252, so the width is 0.799 and delta
            // about 0.1.
            float delta = (1f - 1f/viewAspect) / 2;
            Camera.main.rect = new Rect(delta,0,1f / viewAspect,1);
        }
    }

    void Awake()
    {
        Camera main = this.GetComponentInChildren<Camera>();
        if (main)
        {   
            main.backgroundColor = Color.black;
            float viewAspect = GetScreenWidthFit();
            if (viewAspect > 1)
            {

                float delta = (1f - 1f / viewAspect) / 2;
                main.rect = new Rect(delta,0,1f / viewAspect,1);
            }
        }
    }
}
