/*
 * Prepares global settings and data when the object awakens, then wakes every active direct
 * child's MonsterMovement.
 */
using UnityEngine;

public class TestController : MonoBehaviour
{
    private void Awake()
    {
        GlobalController.Instance.SetResolution();
        AssetManager.LoadPathList();
        GlobalController.Instance.ReadData();
        GlobalController.LoadStage = 1;
        // Only direct children are visited; iMax caches the count before the loop runs.
        for (int i = 0, iMax = transform.childCount; i < iMax; ++i)
        {
            Transform targetObject = transform.GetChild(i);
            MonsterMovement targetMovement = targetObject.GetComponent<MonsterMovement>();
            // Inactive children are skipped, but their component is still fetched.
            if (targetObject.gameObject.activeSelf)
            {
                targetMovement.WakeUp(0);
            }
        }
    }
}
