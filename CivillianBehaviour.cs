/*
 * Each frame looks up the object tagged holdpoint and, once this civilian is within 4 units of it,
 * pins the civilian 2.1 units below that point and fires the climb trigger.
 */
using UnityEngine;

public class CivillianBehaviour : MonoBehaviour
{

    public GameObject Point;
    public CylinderBehaviour Cylinder;
    public GameObject Rope;
    private Animator anim;
    private bool ismove;

    // Use this for initialization
    void Start()
    {
        ismove = false;
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        Point = GameObject.FindGameObjectWithTag("holdpoint");
        if (Point != null)
        {
            float dis = Vector3.Distance(Point.transform.position, transform.position);
            if (dis <= 4)
            {
                // The first in-range frame only sets the flag, so pinning and the climb trigger
                // begin on the next frame in range.
                if (!ismove)
                {
                    ismove = true;

                }
                else
                {

                    transform.position = new Vector3(Point.transform.position.x, Point.transform.position.y - 2.1f, Point.transform.position.z);
                    anim.SetTrigger("climb");
                }

            }
        }
        else
        {
            Debug.Log("i m false");
        }
    }
}
