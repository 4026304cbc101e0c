using UnityEngine;

public class LookAtPoint : MonoBehaviour
{
    public UiManager gManager;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // An object tagged finalpoint must exist. It is searched for by tag on every frame.
        transform.LookAt(GameObject.FindGameObjectWithTag("finalpoint").transform.position);
    }
}
