using UnityEngine;
using System.Collections;
using FenneVo;

public class AI_Blon : AI_Original
{
	public MonsterRegion CoreCover;
	private MonsterMovement _brother;

	private float _maxRight, _maxLeft;

	public override void Awake()
	{
		base.Awake();

		// Paired with AI_Blok, so either death kills the other.
		Movement.DeathCall += DeathCall;
		// 몬스터 상황 초기화
		CoreCover.onDeath = HelmetDestroy;
	}

	protected override void Init()
	{
		base.Init();

		Movement.SelectAttackCall = SelectAttack;

		float GroundToSelfMargin	= 1.5f;
		Vector2 origin				= (Vector2)Movement.MyTransform.position;
		// The origin is raised 0.05 so the horizontal rays do not start inside the ground.
		origin.y					+= 0.05f;
		RaycastHit2D rh				= Physics2D.Raycast(origin, Vector2.right, 25f, LayerMask.GetMask("Ground"));

		// With no Ground hit within 25 units, the bound keeps its default of 0.
		if (rh.collider)
			_maxRight				= rh.point.x - GroundToSelfMargin;

		rh							= Physics2D.Raycast(origin, -Vector2.right, 25f, LayerMask.GetMask("Ground"));

		if (rh.collider)
			_maxLeft				= rh.point.x + GroundToSelfMargin ;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start()
	{
		_brother = FindObjectOfType<AI_Blok>().GetComponent<MonsterMovement>();
	}

	/// <summary>
	/// Helmets the destroy.
	/// </summary>
	/// <param name="nRadeIndex">N rade index.</param>
	public void HelmetDestroy(int nRadeIndex)
	{
		StartCoroutine(ExcuteHelmetDestroy());
	}

	/// <summary>
	/// Excutes the helmet destroy.
	/// 투구가 격파당할 경우 Inactivate 되게 함 - 부활?
	/// </summary>
	/// <returns>The helmet destroy.</returns>
	private IEnumerator ExcuteHelmetDestroy()
	{
		// Waiting one frame lets SetDeath on the cover finish before its object is deactivated.
		yield return null;
		CoreCover.gameObject.SetActive(false);
	}

	public void AppearEffect()
	{
	}

	public void CameraEffect()
	{
		switch (Movement.nSelectSkillIndex)
		{
		case 0:
			break;

		case 1:
			break;

		case 2:
			break;

		case 3:
			break;

		case 4:

			break;
		}
	}

	/// <summary>
	/// Deaths the call.
	/// 한쪽 머리 죽으면 그냥 다른 쪽도 바로 하나뿌셔버리는 작업
	/// </summary>
	/// <param name="monster">Monster.</param>
	public void DeathCall(MonsterMovement monster, bool boss)
	{
		if (_brother.IsDeath() == false)
		{
			_brother.SetDamageFont(_brother.Hp, true);
			_brother.HPChange(-_brother.Hp, true);
			// 저쪽 머리 죽임
			_brother.SetDeath();
		}
	}

	/// <summary>
	/// Selects the attack.
	/// </summary>
	/// <param name="ExcuteNow">If set to <c>true</c> excute now.</param>
	public override bool SelectAttack(bool ExcuteNow)
	{
		// ExcuteNow is ignored, and selection always goes through the base call.
		base.SelectAttack(false);

		if (Movement.nSelectSkillIndex == 1)
		{
			// Started by name, so it can also be stopped by name.
			StartCoroutine("InstantMovement");
			return true;
		}

		return false;
	}

	/// <summary>
	/// 블른 몹의 총알 하나 찾고 없애고 다른데 순간이동 하는 애
	/// </summary>
	/// <returns>The movement.</returns>
	private IEnumerator InstantMovement()
	{
		// Two frames pass so the new attack animation is active before its normalized time is
		// read.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		while (Movement.GetAMTNormalizedTime() <= 0.4f)
		{
			yield return new WaitForEndOfFrame();
		}

		Movement.StatEffectHide();

		// The teleport spot is a random float between the two wall bounds.
		float range			= Random.Range(_maxLeft, _maxRight);
		Movement.Teleport_X(range);
		Movement.SetBackMove(false);
		Movement.LookTarget();

		while (Movement.GetAMTNormalizedTime() <= 0.7f)
		{
			yield return new WaitForEndOfFrame();
		}

		// The boss stays hidden between 40 and 70 percent of the animation.
		Movement.StatEffectSeek();
	}

	public void DeathEffect()
	{
		// 이펙트 확인
		Movement.EffectMgr.GetStorageEffect(61396, Movement.MyTransform);
	}

	public void DownEffect()
	{
		// 이펙트 확인
		Movement.EffectMgr.GetStorageEffect(61405, Movement.MyTransform);
	}

	public void WakeEffect()
	{
		// 이펙트 확인
		Movement.EffectMgr.GetStorageEffect(61406, Movement.MyTransform);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		CoreCover = null;
		_brother = null;
	}
}
