/*
 * Exposes one public method that requests an interstitial ad display.
 */
using UnityEngine;

public class showHPreklama : MonoBehaviour
{
    public void showHPrek()
    {
        AlraTec.Ad.Interstitial.ShowInterstitial();
    }
}
