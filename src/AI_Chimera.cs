using UnityEngine;
using FenneVo;

public class AI_Chimera : AI_Original
{
    /// <summary>
    /// The arm.
    /// </summary>
    public MonsterRegion Arm;

    /// <summary>
    /// Init this instance.
    /// </summary>
    protected override void Init()
    {
        base.Init();

        Movement.SelectAttackCall = SelectAttack;
    }

    /// <summary>
    /// Selects the attack.
    /// </summary>
    /// <param name="ExcuteNow">If set to <c>true</c> excute now.</param>
    public override bool SelectAttack(bool ExcuteNow)
    {
        // Once the arm is broken and the target is within 1.5, or on a forced attack, 70 percent
        // of rolls give skill 2 and 30 percent give skill 1. The method then returns false.
        if ((Arm.IsDeath == true && Movement.GetTargetDistance() < 1.5f) || ExcuteNow == true)
        {
            int nRand = Random.Range(0, 100);

            // 화염 폭격
            if (nRand < 70)
            {
                Movement.nSelectSkillIndex = 2;
            }
            else
            {
                Movement.nSelectSkillIndex = 1;
            }
            // Sub Skill 자동 발동
            return false;
        }

        return base.SelectAttack(false);
    }

    /// <summary>
    /// Appears the effect.
    /// </summary>
    public void AppearEffect()
    {
        ScrollCamera.Instance.ChangeTarget(new ChangeTargetInfo(CameraPos, E_TargetType.BossAppear));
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
                // Only skill 2 shakes the camera.
                ScrollCamera.Instance.Shake(new stShakeInfo(false, AnimatorUpdateMode.Normal, 15f, 0.3f, 0f, 16));
                break;

            case 3:
                break;

            case 4:

                break;
        }
    }

    /// <summary>
    /// Deaths the effect.
    /// </summary>
    public void DeathEffect()
    {

    }

    /// <summary>
    /// Downs the effect.
    /// </summary>
    public void DownEffect()
    {

    }

    public void WakeEffect()
    {

    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        Arm = null;
    }
}
