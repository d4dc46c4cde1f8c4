/*
 * Rotates this object every frame, in the editor too, to look toward the target: the 2D offset,
 * tripled, is clamped to an ellipse and used as pitch and yaw.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Eyes2DLookAt : MonoBehaviour
{
    public Transform target;
    public float maxRotateY = 35;
    public float maxRotateX = 15;

    void Update()
    {

        Vector2 distance = target.position - transform.position;

        distance *= 3;

        float powY = Mathf.Pow(distance.x, 2);
        float powZ = Mathf.Pow(distance.y, 2);

        float val = powY / (maxRotateY * maxRotateY) + powZ / (maxRotateX * maxRotateX);
        // Past the ellipse, both axes shrink by sqrt(val): offset (60,0) gives val≈2.94, so x
        // becomes 35.
        if (val > 1)
        {
            distance.x = Mathf.Sqrt(powY / val) * (distance.x < 0 ? -1 : 1);
            distance.y = Mathf.Sqrt(powZ / val) * (distance.y < 0 ? -1 : 1);
        }

        Quaternion rot;
        rot = new Quaternion();
        rot.eulerAngles = new Vector3(distance.y, -distance.x, 0f);

        transform.rotation = rot;
    }
}
