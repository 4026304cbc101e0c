using UnityEngine;
using System.Collections;

public class SirenLight : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(FlashLight());
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Toggles the light every 0.5 seconds, giving one flash per second. The coroutine stops when
    /// the object is deactivated.
    /// </summary>
    IEnumerator FlashLight()
    {

        while (true)
        {

            GetComponent<Light>().enabled = true;
            yield return new WaitForSeconds(0.5f);
            GetComponent<Light>().enabled = false;
            yield return new WaitForSeconds(0.5f);
        }
    }
}
