/*
 * Shows the current character's stat sheet. Replace first has CharacterInfo recompute final stats
 * into CharacterMovement.Gamer, then reads each value back from that movement object and formats
 * it into the matching label. SetActive(true) calls Replace, so the sheet is rebuilt every time
 * the popup opens. Closing only hides it, and OnDestroy drops the label references.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using FenneVo;

public class Pop_CharacterInfo : UI_Root 
{
    #region 멤버Var
    /// <summary>
    /// Inspector-assigned widgets. Replace writes every one of them, so a label left unassigned
    /// there would throw when the popup opens.
    /// </summary>
    public GaugeBar expGauge = null;
    public Text LevelText = null;
    public Text TextHP = null;
    public Text TextAttack = null;
    public Text TextDefence = null;
    public Text TextHpPerSecond = null;
    public Text TextHpAbsorbUp = null;
    public Text TextStrikeChance = null;
    public Text TextStrikeResistance = null;
    public Text TextMoveSpeed = null;
    public Text TextAttackSpeed = null;
    public Text TextMaxJump = null;
    public Text TextFireAttack = null;
    public Text TextLightAttack = null;
    public Text TextWaterAttack = null;
    public Text TextPoisonAttack = null;
    public Text TextWindAttack = null;
    public Text TextFireDefence = null;
    public Text TextLightDefence = null;
    public Text TextWaterDefence = null;
    public Text TextPoisonDefence = null;
    public Text TextWindDefence = null;
    public Text TextPoisoningResistance = null;
    public Text TextStunResistance = null;
    public Text TextBurnResistance = null;
    public Text TextFascinationResistance = null;
    public Text TextShockResistance = null;
    public Text TextFreezingResistance = null;
    public Text TextSlowResistance = null;
    public Text TextBossDamageUp = null;
    public Text TextBossStrikeChanceUp = null;
    public Text TextDamageDrop = null;
    public Text TextBossDamageDrop = null;


    #endregion

    #region 팝업 기본 함수들

    /// <summary>
    /// Opening positions the popup, brings it to the front, shows the shadow and plays the open
    /// effect before filling in the values.
    /// </summary>
    public override void SetActive(bool Active)
    {
        SetActiveObj(Active);
        if (Active)
        {
            MyTransform.position = new Vector2(-3, -9);
            OpenSoundPlay();
            cPopupMgr.SetSiblingIndex(MyTransform);
            ShowShadowBG(true);
            OpenEffect();
            Replace();

        }
        else
        {
            MyTransform.position = basePosition;
            ShowShadowBG(false);
        }
    }

    /// <summary>
    /// The popup manager hides this popup, which calls SetActive(false). The object is kept for
    /// reuse rather than destroyed.
    /// </summary>
    public override void OnBackPressed()
    {
        cPopupMgr.ShowPopup(E_UI_Index.CHARACTERINFO, false);
    }
    #endregion

    /// <summary>
    /// Does nothing when there is no current character, so the labels keep their previous text.
    /// CalculateFinalStat must run before the reads below, because every value is taken from
    /// CharacterMovement.Gamer after it is updated.
    /// </summary>
    public void Replace()
    {
        CharacterInfo _Gamer = CharacterStorage.Current;
        if (_Gamer != null)
        {
            _Gamer.CalculateFinalStat(CharacterMovement.Gamer);
            CharacterMovement MovementRef = CharacterMovement.Gamer;



            // The gauge is set from the character's experience fraction. The second argument is
            // passed as false.
            expGauge.SetGauge(_Gamer.GetExpPercent(),false);
            StringBuilder _sb = new StringBuilder();
            // Produces text such as "Lv12." followed by the character name, for level 12.
            _sb.AppendFormat("Lv{0}.{1}", _Gamer.level,_Gamer.name);
            LevelText.text = _sb.ToString();

            // Maximum HP comes from FixedState as an integer. Attack and defence use format F0,
            // which rounds to a whole number: 152.6 shows as 153.
            TextHP.text = MovementRef.FixedState.nMaxHp.ToString();
            TextAttack.text= MovementRef.GetPower().ToString("F0");
            TextDefence.text = MovementRef.GetDefence().ToString("F0");
            // The P2 format multiplies by 100 and keeps two decimals, so a stored 0.125 shows as
            // 12.50 with a percent sign. These getters therefore return fractions, not
            // percentages.
            TextHpPerSecond.text = MovementRef.GetHpPerSecond().ToString("P2");
            TextHpAbsorbUp.text = MovementRef.GetHpAbsorbUp().ToString("P2");
            TextStrikeChance.text = MovementRef.GetStrikeChance().ToString("P2");
            TextStrikeResistance.text = MovementRef.GetStrikeResistance().ToString("P2");
            // Speed and jump values use format F2 and are shown as plain numbers with two
            // decimals: 1.256 shows as 1.26.
            TextMoveSpeed.text = MovementRef.GetMoveSpeed().ToString("F2");
            TextAttackSpeed.text = MovementRef.GetAttackSpeed().ToString("F2");
            TextMaxJump.text = MovementRef.GetMaxJump().ToString("F2");
            
            TextFireAttack.text = MovementRef.GetFireAttack().ToString("P2");
            TextLightAttack.text = MovementRef.GetLightAttack().ToString("P2");
            TextWaterAttack.text = MovementRef.GetWaterAttack().ToString("P2");
            TextPoisonAttack.text = MovementRef.GetPoisonAttack().ToString("P2");
            TextWindAttack.text = MovementRef.GetWindAttack().ToString("P2");

            TextFireDefence.text = MovementRef.GetFireDefence().ToString("P2");
            TextLightDefence.text = MovementRef.GetLightDefence().ToString("P2");
            TextWaterDefence.text = MovementRef.GetWaterDefence().ToString("P2");
            TextPoisonDefence.text = MovementRef.GetPoisonDefence().ToString("P2");
            TextWindDefence.text = MovementRef.GetWindDefence().ToString("P2");

            // Each status-effect resistance is looked up by its buff type, and all of them are
            // formatted with P2.
            TextPoisoningResistance.text = MovementRef.GetResistance(E_Buff_Type.CP_POISON).ToString("P2");
            TextStunResistance.text = MovementRef.GetResistance(E_Buff_Type.CP_STUN).ToString("P2");
            TextBurnResistance.text = MovementRef.GetResistance(E_Buff_Type.CP_BURN).ToString("P2");
            TextFascinationResistance.text = MovementRef.GetResistance(E_Buff_Type.CP_MAEHOG).ToString("P2");
            TextShockResistance.text = MovementRef.GetResistance(E_Buff_Type.CP_SHOCK).ToString("P2");
            TextFreezingResistance.text = MovementRef.GetResistance(E_Buff_Type.CP_FREEZ).ToString("P2");
            TextSlowResistance.text = MovementRef.GetResistance(E_Buff_Type.CP_SLOW).ToString("P2");

            TextBossDamageUp.text = MovementRef.GetBossDamageUp().ToString("P2");
            TextBossStrikeChanceUp.text = MovementRef.GetBossStrikeChanceUp().ToString("P2");
            TextDamageDrop.text = MovementRef.GetDamageDrop().ToString("P2");
            TextBossDamageDrop.text = MovementRef.GetBossDamageDrop().ToString("P2");

        }
        
    }

    /// <summary>
    /// Clears the references to the labels. The gauge reference is left as it is.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        LevelText = null;
        TextHP = null;
        TextAttack = null;
        TextDefence = null;
        TextHpPerSecond = null;
        TextHpAbsorbUp = null;
        TextStrikeChance = null;
        TextStrikeResistance = null;
        TextMoveSpeed = null;
        TextAttackSpeed = null;
        TextMaxJump = null;
        TextFireAttack = null;
        TextLightAttack = null;
        TextWaterAttack = null;
        TextPoisonAttack = null;
        TextWindAttack = null;
        TextFireDefence = null;
        TextLightDefence = null;
        TextWaterDefence = null;
        TextPoisonDefence = null;
        TextWindDefence = null;
        TextPoisoningResistance = null;
        TextStunResistance = null;
        TextBurnResistance = null;
        TextFascinationResistance = null;
        TextShockResistance = null;
        TextFreezingResistance = null;
        TextSlowResistance = null;
        TextBossDamageUp = null;
        TextBossStrikeChanceUp = null;
        TextDamageDrop = null;
        TextBossDamageDrop = null;
    }
}
