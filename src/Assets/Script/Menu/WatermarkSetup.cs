/*
 * In Start, sets this renderer's sprite from GameSpriteProvider.GetWatermark, then removes the
 * component.
 */
using UnityEngine;

public class WatermarkSetup : MonoBehaviour
{
    void Start()
    {
        GetComponent<SpriteRenderer>().sprite = GameSpriteProvider.GetWatermark();
        Destroy(this);
    }
}
