/*
 * While playing, moves this marker to the height of the front hexagon and puts the two side
 * markers 3 units to its left and right. With no game running, or no hexagon, everything is parked
 * at y -30.
 */
using UnityEngine;

public class M03_NextHexagon : MonoBehaviour 
{
    public Transform LTransform;
    public Transform RTransform;

    void Update()
    {
        if (M03_GameManager.IsPlaying)
        {
            try
            {
                // Reading index 0 of an empty list throws, and the catch turns that into the
                // parked position.
                GameObject hexagon = M03_Generator.Hexagons[0];
                if (hexagon != null)
                {
                    transform.position = new Vector3(0, hexagon.transform.position.y, 0);
                    LTransform.position = new Vector3(hexagon.transform.position.x - 3, hexagon.transform.position.y, 0);
                    RTransform.position = new Vector3(hexagon.transform.position.x + 3, hexagon.transform.position.y, 0);
                }
            }
            catch
            {
                transform.position = new Vector3(0, -30, 0);
            }
        }
        else
        {
            transform.position = new Vector3(0, -30, 0);
        }
    }
}
