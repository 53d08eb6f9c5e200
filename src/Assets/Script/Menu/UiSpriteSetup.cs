/*
 * At startup, puts the sprite from GameSpriteProvider.GetEsc on the UI image of the EscInfo child.
 */
using UnityEngine;

public class UiSpriteSetup : MonoBehaviour
{
    void Awake()
    {
        transform.Find("EscInfo").GetComponent<UnityEngine.UI.Image>().sprite = GameSpriteProvider.GetEsc();
    }

}
