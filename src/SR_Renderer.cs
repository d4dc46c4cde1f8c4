/*
 * On Awake, passes its game object to AssetManager.RestorShader_Sprite.
 */
using UnityEngine;

public class SR_Renderer : MonoBehaviour
{
    public void Awake()
    {
        AssetManager.RestorShader_Sprite(gameObject);
    }
}
