/*
 * Keeps this marker level with the front hexagon of M00_Generator.Hexagons, with the two side
 * transforms 3 units to its left and right. When there is no front hexagon or the tutorial isn't
 * playing, it parks the marker at y -20.
 */
using UnityEngine;

public class M00_NextHexagon : MonoBehaviour
{
    public Transform LTransform;
    public Transform RTransform;

    private void Update ()
    {
        if (M00_GameManager.IsPlayingTutorial)
        {
            try
            {
                var hexagon = M00_Generator.Hexagons[0];

                if (hexagon != null)
                {
                    this.transform.position = new Vector3 (0.0f, hexagon.transform.position.y, 0.0f);
                    LTransform.position = new Vector3 (hexagon.transform.position.x - 3.0f, hexagon.transform.position.y);
                    RTransform.position = new Vector3 (hexagon.transform.position.x + 3.0f, hexagon.transform.position.y);
                }
            }
            catch
            {
                // An empty list makes Hexagons[0] throw, which lands here.
                this.transform.position = new Vector3 (0.0f, -20.0f, 0.0f);
            }
        }
        else
        {
            this.transform.position = new Vector3 (0.0f, -20.0f, 0.0f);
        }
    }
}
