/*
 * Pairs a hit target transform with a penetration flag. isHitCheck starts false and nothing here
 * sets it.
 */
using UnityEngine;
using FenneVo;


public class TriggerInfo
{
    public bool isHitCheck;
    public Transform target;
    public bool penetration;
    public TriggerInfo(Transform target, bool penetration)
    {
        this.target = target;
        this.penetration = penetration;
    }
}
