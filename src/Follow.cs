/*
 * Eases a trailing sprite toward Subject's position and rotation every frame. The sprite is hidden
 * while within 0.1 units of Subject. When it also reaches Head, the parent is asked to deactivate.
 */
using UnityEngine;
using System.Collections;

public class Follow : MonoBehaviour
{
	public Transform Head;
	public Transform Subject;
	public float	 FollowValue = 1.0f;

	Transform		 MyTransform;
	SpriteRenderer	 render;

	void Awake()
	{
		MyTransform = transform;
		render = GetComponent<SpriteRenderer>();
	}

	public void OnEnable()
	{
		// Each enable hides the sprite and resets it to the parent origin, then waits two frames
		// before following.
		render.enabled = false;

		MyTransform.localPosition = Vector2.zero;
		MyTransform.localRotation = Quaternion.identity;
		StartCoroutine(FollowRoutine());
	}


	IEnumerator FollowRoutine()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		while (true)
		{
			// The blend factor is deltaTime*FollowValue, so a larger FollowValue closes the gap
			// faster.
			MyTransform.position = Vector2.Lerp(MyTransform.position, Subject.position, Time.deltaTime * FollowValue);
			MyTransform.rotation = Quaternion.Lerp(MyTransform.rotation, Subject.rotation, Time.deltaTime * FollowValue);

			float fDistance = Vector2.Distance(MyTransform.position, Subject.position);

			if (fDistance < 0.1f)
			{
				render.enabled = false;

				if ( Head != null && Vector2.Distance(MyTransform.position, Head.position) < 0.05f)
				    base.transform.parent.SendMessage("DeActive", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				render.enabled = true;
			}
				
			yield return new WaitForEndOfFrame();
		}
	}
}
