/*
 * Exposes a dungeon prefab's background layer and monster spawn points, and drops both references
 * when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using FenneVo;
using com.zalronix.p2;

public class MyDungeon : MonoBehaviour
{

	public Transform backLayer;
	public Transform[] monsterGenPos = new Transform[3];

	public void Awake()
	{
	}
    
    public void OnDestroy()
    {
        backLayer = null;
        monsterGenPos = null;
    }
}
