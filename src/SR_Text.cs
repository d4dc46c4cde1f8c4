/*
 * Defines a MonoBehaviour whose public Awake method has an empty body.
 */
using UnityEngine;
using UnityEngine.UI;

public class SR_Text : MonoBehaviour
{
	public void Awake ()
    {
        
	}
}
