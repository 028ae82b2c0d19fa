/*
 * Initializes ads with the Android ID and then shows an ad on each frame whose count is a multiple
 * of 1800, which is once a minute at the 30 fps LifeCycle sets.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Ads : MonoBehaviour
{
    public string androidID = "YOUR_ANDROID_GAME_ID";
    public string iOSID = "YOUR_IOS_GAME_ID";  

    void Start()
    {
        Advertisement.Initialize(androidID, false);
        Debug.Log("UnityAds Android init.");
    }
    void Update()
    {
        if (Time.frameCount%1800==0)
        {
            Advertisement.Show();
            Debug.Log("Ads");
        }

    }
}
