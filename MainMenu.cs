/*
 * Restores normal time scale, requests a banner ad when an Admob object exists, shows a
 * home-screen interstitial, and maps button names to a scene load, store links, or free mode.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ChartboostSDK;

public class MainMenu : MonoBehaviour
{

    public GameObject Loading;
    public string RateUsUrl = "https://play.google.com/store/apps/details?id=com.example.police.chasing.flying.cars";
    public string MoreGamesUrl = "https://play.google.com/store/apps/developer?id=SampleDeveloper";

    // Use this for initialization
    void Start()
    {
        // Time scale persists across scene loads, so this resets it to normal speed.
        Time.timeScale = 1;
        if (GameObject.Find("Admob"))
        {
            GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().RequestBanner();
        }
        Chartboost.showInterstitial(CBLocation.HomeScreen);
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void OnMainMenuButtons(string name)
    {


        switch (name)
        {

            case "play":
                SceneManager.LoadScene("LevelSelection");
                break;

            case "rate":
                Application.OpenURL(RateUsUrl);

                break;

            case "moregames":
                Application.OpenURL(MoreGamesUrl);

                break;
            case "free":
                // Free mode stores freemode = 1 and shows the Loading object instead of loading a
                // scene directly.
                PlayerPrefs.SetInt("freemode", 1);
                Loading.SetActive(true);
                break;

            // Any other name is ignored.
            default:
                break;
        }
    }
}
