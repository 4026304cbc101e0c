/*
 * Walks the object around Points in a loop. Each frame it turns toward the current target and
 * moves forward at speed, then switches to the next point once within 1 unit.
 */
using UnityEngine;

public class MoveCivillian : MonoBehaviour
{

    public Transform[] Points;
    int index = 0;
    public Transform Target;
    public float speed = 5;
    public string anim_walk;

    // Use this for initialization
    void Start()
    {
        Target = Points[index];

    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(Target.position);

        if (Vector3.Distance(transform.position, Target.position) > 1)
        {
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
        }
        else
        {
            UpdateTarget();
        }
    }

    /// <summary>
    /// After the last point the index wraps to 0, so 3 points are visited in the order 0, 1, 2, 0.
    /// </summary>
    void UpdateTarget()
    {
        index++;

        if (index < Points.Length)
        {
            Target = Points[index];
        }
        else
        {
            index = 0;
            Target = Points[index];
        }

    }

}
