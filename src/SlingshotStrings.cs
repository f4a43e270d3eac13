/*
 * Each frame, redraws this object's LineRenderer as a line from left through center to right, so
 * the strings follow those transforms.
 */
using UnityEngine;

public class SlingshotStrings : MonoBehaviour
{
    public Transform left;
    public Transform right;
    public Transform center;
    LineRenderer strings;

    void Start()
    {
        strings = GetComponent<LineRenderer>();
    }

    void Update()
    {
        strings.SetPositions(new Vector3[] { left.position, center.position, right.position });
    }
}
