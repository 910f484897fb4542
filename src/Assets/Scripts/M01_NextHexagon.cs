/*
 * Keeps this marker level with the front hexagon in M01_Generator.Hexagons and places the left and
 * right transforms 3 units to either side of it. When play is off, or the list is empty and
 * indexing throws, the marker is moved to y -30.
 */
using UnityEngine;

public class M01_NextHexagon : MonoBehaviour 
{
    public Transform LTransform;
    public Transform RTransform;
    
    private void Update () 
    {
        if (M01_GameManager.IsPlaying)
        {
            try
            {
                GameObject hexagon = M01_Generator.Hexagons[0];

                if (hexagon != null)
                {
                    transform.position = new Vector3(0f, hexagon.transform.position.y, 0f);

                    LTransform.position = new Vector3(hexagon.transform.position.x - 3, hexagon.transform.position.y);
                    RTransform.position = new Vector3(hexagon.transform.position.x + 3, hexagon.transform.position.y);
                }
            }
            catch
            {
                transform.position = new Vector3(0f, -30f, 0f);
            }
        }
        else
        {
            transform.position = new Vector3(0f, -30f, 0f);
        }
    }
}
