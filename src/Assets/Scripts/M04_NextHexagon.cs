/*
 * During play, moves this marker and its left and right transforms onto the front hexagon each
 * frame, with the sides 3 units either side of it. Otherwise the marker is parked at y -30.
 */
using UnityEngine;

public class M04_NextHexagon : MonoBehaviour
{
    public Transform LTransform;
    public Transform RTransform;

    void Update()
    {
        if (M04_GameManager.IsPlaying)
        {
            try
            {
                var hexagon = M04_Generator.Hexagons[0];
                if (hexagon != null)
                {
                    transform.position = new Vector3(0, hexagon.transform.position.y, 0);
                    LTransform.position = new Vector3(hexagon.transform.position.x - 3, hexagon.transform.position.y);
                    RTransform.position = new Vector3(hexagon.transform.position.x + 3, hexagon.transform.position.y);
                }
            }
            catch
            {
                // Reached when Hexagons is empty and indexing it throws.
                transform.position = new Vector3(0, -30, 0);
            }
        }
        else
        {
            transform.position = new Vector3(0, -30, 0);
        }
        
    }
}
