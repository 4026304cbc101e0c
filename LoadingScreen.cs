/*
 * Loads the scene named by scenName asynchronously and mirrors its progress on a slider each
 * frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour
{

    AsyncOperation asyncLoad;
    public float value;
    public GameObject UiSlider;

    public string scenName = "Level";

    void Start()
    {
        asyncLoad = SceneManager.LoadSceneAsync(scenName);

    }
    void Update()
    {
        UiSlider.GetComponent<Slider>().value = asyncLoad.progress;
    }

    /// <summary>
    /// Start reads scenName only once, so set it before Start runs.
    /// </summary>
    public void getSceneName(string name)
    {
        scenName = name;

    }
}
