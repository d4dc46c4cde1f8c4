/*
 * Rotates this object about the Z axis so that its local X axis points from Subject toward Target,
 * easing toward that angle each frame. It starts hidden, and SetTarget starts or restarts the
 * tracking loop.
 */
using UnityEngine;
using System.Collections;

public class NavigatorArrow : MonoBehaviour {
	
    private Transform MyTransform;
	private GameObject	MyGameObject;
	private Transform   Target;
	private Transform   Subject;
	
	public void Awake () {
        MyTransform = transform;
		MyGameObject = gameObject;
		SetActive(false);
	}

    public void SetActive(bool value)
    {
		MyGameObject.SetActive(value);
    }
	
	public void SetTarget(Transform _Target,Transform _Subject)
	{
		Target = _Target;
		Subject = _Subject;
		// Stopping by name first keeps only one loop running. Name-based StopCoroutine only
		// matches coroutines started by name, so both calls use the string.
		StopCoroutine("CalculateArrow");

		StartCoroutine("CalculateArrow");
	}

	private IEnumerator CalculateArrow()
	{
		while (true) 
		{
			if(Target == null)
				break;

			Vector2	VectorToTarget = Target.position - Subject.position;
			float	Angle = Mathf.Atan2(VectorToTarget.y, VectorToTarget.x)*Mathf.Rad2Deg;
			Quaternion	Result = Quaternion.AngleAxis(Angle, Vector3.forward);
			// At 60 fps the Slerp factor is about 0.83, so the arrow nearly snaps to the target
			// angle each frame.
			MyTransform.rotation = Quaternion.Slerp(MyTransform.rotation , Result, Time.deltaTime * 50);
			yield return new WaitForEndOfFrame();
		}
	}

	public void OnDestroy()
	{
		MyTransform = null;
		Target = null;
		Subject = null;
	}
}
