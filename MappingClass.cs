/*
 * Holds an ordered array of waypoint transforms set in the inspector.
 */
using UnityEngine;

public class MappingClass : MonoBehaviour
{

    public Transform[] Ways;
}
