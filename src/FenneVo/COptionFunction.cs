using com.zalronix.p2;

namespace FenneVo
{
    /// <summary>
    /// Display texts for attributes, item and rune options and card sub-skills, and the sell price
    /// of items and cards.
    /// </summary>
    public static class COptionFunction
    {
        /// <summary>
        /// How the caller shows an option value: None as is, Percent a whole percent (x0.01, "P2"),
        /// Percent_100 a fraction ("P2"), Float with two decimals ("F2").
        /// </summary>
        public enum E_Notation
        {
            None,
            Percent,
            Percent_100,
            Float
        }

        public static string AttributeFunction(E_Attribute eAttribute)
        {
            switch (eAttribute)
            {
                case E_Attribute.BURN: return "화염";
                case E_Attribute.WATER: return "물";
                case E_Attribute.WIND: return "바람";
                case E_Attribute.SHOCK: return "번개";
                case E_Attribute.POISON: return "독";
            }
            return "무속성";
        }

        /// <summary>
        /// Option name. Every option CharacterInfo.ApplyOption adds to PercentState is a fraction
        /// (Percent_100); HP_INCREASE adds flat max HP (None). An empty slot gives "".
        /// </summary>
        public static string OptionFunction(OneMessage.ItemType eType, ref E_Notation eNotation)
        {
            eNotation = E_Notation.Percent_100;
            switch (eType)
            {
                case OneMessage.ItemType.ATT_INCREASE: return "공격력 증가";
                case OneMessage.ItemType.ELAT_FIRE_INCREASE: return "화염 공격력 증가";
                case OneMessage.ItemType.ELAT_WATER_INCREASE: return "물 공격력 증가";
                case OneMessage.ItemType.ELAT_WIND_INCREASE: return "바람 공격력 증가";
                case OneMessage.ItemType.ELAT_LIGHTNING_INCREASE: return "번개 공격력 증가";
                case OneMessage.ItemType.ELAT_POISON_INCREASE: return "독 공격력 증가";
                case OneMessage.ItemType.CRT_INCREASE: return "치명타 확률 증가";
                case OneMessage.ItemType.CRT_RESISTANCE: return "치명타 저항";
                case OneMessage.ItemType.DEF_INCREASE: return "방어력 증가";
                case OneMessage.ItemType.ELDF_FIRE_INCREASE: return "화염 방어력 증가";
                case OneMessage.ItemType.ELDF_WATER_INCREASE: return "물 방어력 증가";
                case OneMessage.ItemType.ELDF_WIND_INCREASE: return "바람 방어력 증가";
                case OneMessage.ItemType.ELDF_LIGHTNING_INCREASE: return "번개 방어력 증가";
                case OneMessage.ItemType.ELDF_POISON_INCREASE: return "독 방어력 증가";
                case OneMessage.ItemType.DMG_DECREASE: return "받는 데미지 감소";
                case OneMessage.ItemType.CND_BURN_RESISTANCE: return "화상 저항";
                case OneMessage.ItemType.CND_FREEZE_RESISTANCE: return "빙결 저항";
                case OneMessage.ItemType.CND_SLOW_RESISTANCE: return "슬로우 저항";
                case OneMessage.ItemType.CND_SHOCK_RESISTANCE: return "감전 저항";
                case OneMessage.ItemType.CND_POISON_RESISTANCE: return "중독 저항";
                case OneMessage.ItemType.CND_STURN_RESISTANCE: return "스턴 저항";
                case OneMessage.ItemType.CND_FASC_RESISTANCE: return "매혹 저항";
                case OneMessage.ItemType.HPSE_HEAL: return "초당 체력 회복";
                case OneMessage.ItemType.HP_DRAIN: return "체력 흡수";
                case OneMessage.ItemType.BOS_ATT_INCREASE: return "보스 공격력 증가";
                case OneMessage.ItemType.BOS_CRT_INCREASE: return "보스 치명타 증가";
                case OneMessage.ItemType.BOSD_DECREASE: return "보스 데미지 감소";
                case OneMessage.ItemType.ATT_SPDUP: return "공격 속도 증가";
                case OneMessage.ItemType.MOVE_SPDUP: return "이동 속도 증가";
                case OneMessage.ItemType.EXP_INCREASE: return "경험치 증가";
                case OneMessage.ItemType.CARD_COOLTIME_DECREASE: return "카드 쿨타임 감소";
                case OneMessage.ItemType.HP_INCREASE:
                    eNotation = E_Notation.None;
                    return "최대 체력 증가";
            }
            eNotation = E_Notation.None;
            return string.Empty;
        }

        /// <summary> A rune's option name, by the option CardData.ConverOptionType gives its UID. </summary>
        public static string RuneOptionFunction(int nRuneUID)
        {
            E_Notation eNotation = E_Notation.None;
            return OptionFunction(CardData.ConverOptionType(nRuneUID), ref eNotation);
        }

        /// <summary>
        /// Sub-skill text. Stat buffs are fractions, as SoaObject adds them to cBuff; AngerCharge is
        /// a flat rage amount.
        /// </summary>
        public static string CardSubSkillDescript(E_Buff_Type eBuffType, float fValue)
        {
            string szValue = fValue.ToString("P0");
            switch (eBuffType)
            {
                case E_Buff_Type.Attack_Up: return "공격력 " + szValue + " 증가";
                case E_Buff_Type.Defence_Up: return "방어력 " + szValue + " 증가";
                case E_Buff_Type.AttackSpeed_Up: return "공격 속도 " + szValue + " 증가";
                case E_Buff_Type.MoveSpeed_Up: return "이동 속도 " + szValue + " 증가";
                case E_Buff_Type.Damage_Drop: return "받는 데미지 " + szValue + " 감소";
                case E_Buff_Type.RecoverHP_Up: return "체력 회복량 " + szValue + " 증가";
                case E_Buff_Type.MaxHP_Up: return "최대 체력 " + szValue + " 증가";
                case E_Buff_Type.Superarmor: return "슈퍼아머";
                case E_Buff_Type.Invincibility: return "무적";
                case E_Buff_Type.Critical_Up: return "치명타 확률 " + szValue + " 증가";
                case E_Buff_Type.HPRecover: return "최대 체력의 " + szValue + " 회복";
                case E_Buff_Type.AngerCharge: return "분노 " + (int)fValue + " 충전";
                case E_Buff_Type.ResetCoolTime: return "스킬 쿨타임 초기화";
            }
            return string.Empty;
        }

        /// <summary>
        /// Sell price in gold. nKind 0 is an item, 1 a card; both take the per-rating gold of one
        /// enhance material (Pop_ItemLevelUp, UI_MonsterLevelPage: D 100 doubling to S 1600) once,
        /// plus once more per enhance level.
        /// </summary>
        public static int ItemSellMoney(int nKind, E_Rating eRating, int nEnchant)
        {
            return (100 << (int)eRating) * (1 + nEnchant);
        }
    }
}
