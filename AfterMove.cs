using UnityEngine;

/// <summary>
/// Moves 5 units per second along its own forward axis, independent of frame rate.
/// </summary>
public class AfterMove : MonoBehaviour
{

    public string anim_run;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * 5 * Time.deltaTime);
    }
}
