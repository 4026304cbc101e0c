using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{
    public GameObject Loading;
    public Button[] btns;
    // Use this for initialization
    void Awake()
    {
        // Awake runs before Start, so the interstitial is requested before ShowInterstitial is
        // called.
        GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial();
    }
    void Start()
    {
        GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
        SetLocks();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void SetLocks()
    {
        // The count of unlocked levels defaults to 1. After the last level it exceeds
        // btns.Length, and then every button is unlocked.
        int unlockLevel = PlayerPrefs.GetInt("UnlockLevel", 1);
        for (int i = 0; i < unlockLevel && i < btns.Length; i++)
        {
            btns[i].interactable = true;
        }
    }

    public void OnSelectLevelButttons(int level)
    {
        // Picking a level turns free mode off, and activating Loading starts the scene load.
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("freemode", 0);
        Loading.SetActive(true);


    }

    public void Onback()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
