/*
 * Moves the object down at one unit per second for 10 seconds after it starts or is enabled. After
 * that it moves the object up and hides ISheld every frame.
 */
using UnityEngine;

public class StoppingCamera : MonoBehaviour
{
    public GameObject ISheld;
    private bool isReverse;
    // Use this for initialization
    void Start()
    {
        isReverse = false;
        Invoke("Reverses", 10);

    }

    /// <summary>
    /// Each time the object is enabled, the 10-second descent starts over.
    /// </summary>
    void OnEnable()
    {
        isReverse = false;
        Invoke("Reverses", 10);
    }

    // Update is called once per frame
    void Update()
    {
        if (!isReverse)
        {
            transform.Translate(Vector3.down * Time.deltaTime);
        }
        else
        {
            transform.Translate(Vector3.up * Time.deltaTime);
            ISheld.SetActive(false);
        }




    }
    void Reverses()
    {
        isReverse = true;
    }
}
