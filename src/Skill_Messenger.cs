/*
 * Forwards trigger reports from a child collider to the Skill_Movement on its root.
 */
using UnityEngine;

/// <summary>
/// 스킬 충돌 체크용 
/// </summary>
public class Skill_Messenger : MonoBehaviour
{
    private System.Action<TriggerInfo> Notice;

    void Awake()
    {
        // Bound once in Awake, so the root must already carry Skill_Movement.
        Skill_Movement move = base.transform.root.GetComponent<Skill_Movement>();
        Notice = new System.Action<TriggerInfo>(move.TriggerEnter2D);
    }

    void TriggerEnter2D( TriggerInfo targetInfo )
    {
        Notice(targetInfo);
    }
}
