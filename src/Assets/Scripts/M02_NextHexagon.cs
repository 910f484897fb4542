/*
 * Keeps this object and two markers lined up with the first hexagon on one side of M02_Generator
 * while playing, with the markers 3 units either side of it. Otherwise it parks the object at y =
 * -30.
 */
using UnityEngine;
using System;

public class M02_NextHexagon : MonoBehaviour
{
    public Transform LTransform, RTransform;
    public bool IsLeft;

    void Update()
    {
        if (M02_GameManager.IsPlaying)
        {
            try
            {
                GameObject hex = null;

                if (IsLeft)
                {
                    hex = M02_Generator.Left.Hexagons[0];
                }
                else
                {
                    hex = M02_Generator.Right.Hexagons[0];
                }

                // A null first entry leaves this object and both markers where they were.
                if (hex != null)
                {
                    transform.position = new Vector3(0, hex.transform.position.y, 0);
                    LTransform.position = new Vector3(hex.transform.position.x - 3f, hex.transform.position.y);
                    RTransform.position = new Vector3(hex.transform.position.x + 3f, hex.transform.position.y);
                }
            }

            catch (Exception)
            {
                // An exception while reading the list, such as indexing an empty Hexagons, also
                // parks the object. LTransform and RTransform are not moved in either parking
                // case.
                transform.position = new Vector3(0, -30f, 0);
            }
        }
        else
        {
            transform.position = new Vector3(0, -30f, 0);
        }
    }
}
