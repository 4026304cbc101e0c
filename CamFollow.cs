using UnityEngine;

public class CamFollow : MonoBehaviour
{

    public Transform target;
    private Vector3 offset;

    // Use this for initialization
    void Start()
    {
        // The offset from the target at the start is kept, also when UiManager hands over another car.
        offset = transform.position - target.position;
    }

    // LateUpdate runs after the car has moved in its Update
    void LateUpdate()
    {
        transform.position = target.position + offset;
    }
}
