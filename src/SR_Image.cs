/*
 * On Awake, passes its game object to AssetManager.RestorShader_UI for Image components.
 */
using UnityEngine;
using UnityEngine.UI;

public class SR_Image : MonoBehaviour
{
    public void Awake()
    {
        AssetManager.RestorShader_UI<Image>(gameObject);
    }
}
