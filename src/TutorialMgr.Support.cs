using com.zalronix.p2;
using UnityEngine;

public partial class TutorialMgr : MonoBehaviour
{
	/// <summary>
	/// Maps the position of an object under the Window canvas, which the main camera draws, into
	/// the space of the second camera, where the talk box and the guide light sit: through the
	/// screen point, as Effect_Movement and CharacterMovement map their summon effects. Objects
	/// under PopUp are already in that space and are passed as they are.
	/// </summary>
	Vector2 GetWorldToScreenPoint(Vector3 position)
	{
		Vector2 screenPoint = Camera.main.WorldToScreenPoint(position);
		return Camera.allCameras[1].ScreenToWorldPoint(screenPoint);
	}

	/// <summary>
	/// The reply to SendTutorialUpdate. The step still marked in progress (the shared mark, which
	/// each step leaves set when it ends its local one) is the one reported: on success it is
	/// completed, which also clears the mark so CheckTutorialCondition can start the next step;
	/// on failure only the mark is cleared, so the step can start again.
	/// </summary>
	private void ReceiveTutorialUpdateResult(OneMessage message)
	{
		if (!message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
		{
			CharacterStorage.EndProgressTutorial(false);
			return;
		}
		foreach (int uid in CharacterStorage.Dic_AllTutorial.Keys)
		{
			if (CharacterStorage.Is_UiTutorialInOperation(uid))
			{
				CharacterStorage.SetTutorialComplete(uid);
				return;
			}
		}
	}
}
