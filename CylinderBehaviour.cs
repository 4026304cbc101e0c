/*
 * Flags a landing when a Player-tagged object hits it, then moves that object onto the spawn point
 * and copies its local rotation.
 */
using UnityEngine;

public class CylinderBehaviour : MonoBehaviour
{

    public GameObject Parent;
    public GameObject CurrentCivillian;
    public Transform SpawnPoint;
    public bool IsLanded;

    // Use this for initialization
    void Start()
    {
        IsLanded = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
            IsLanded = true;
            // Only x and z come from SpawnPoint, so the player keeps its own height.
            col.gameObject.transform.position = new Vector3(SpawnPoint.position.x, col.gameObject.transform.position.y, SpawnPoint.position.z);
            col.gameObject.transform.localRotation = SpawnPoint.localRotation;

        }
    }
}
