/*
 * Sizes the NGUI "Banner" widget's top anchor from the UI root's manual height, scaled by screen
 * aspect in portrait, whenever the shared hasBanner flag is set.
 */
using UnityEngine;

public class Banner : MonoBehaviour
{
    public static bool hasBanner;

    private const float factor = 0.15625f;

	private void Awake()
	{
        if (hasBanner)
        {
            EnableBanner();
        }
    }

    public static void EnableBanner()
    {
        float height = GameObject.Find("UI Root").GetComponent<UIRoot>().manualHeight;
        float banner_height;
        if
        (Screen.width > Screen.height)
        {
            banner_height = height;
        }
        else
        {
            banner_height = height * Screen.width / Screen.height;
        }
        // With a manual height of 640, landscape gives 640 * 0.15625 = 100, and portrait 720x1280
        // gives 360 * 0.15625 = 56.25, truncated to 56.
        GameObject.Find("Banner").GetComponent<UIWidget>().topAnchor.absolute = (int)(banner_height * factor);
    }
}
