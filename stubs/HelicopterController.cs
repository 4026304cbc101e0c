// Stand-in for the flight-controller package's HelicopterController, which can't be had here: it only
// tells whether the flying car touches the ground. No flight physics.
using UnityEngine;

public class HelicopterController : MonoBehaviour
{
    public bool IsOnGround;

    void OnCollisionEnter(Collision col)
    {
        IsOnGround = true;
    }

    void OnCollisionExit(Collision col)
    {
        IsOnGround = false;
    }
}
