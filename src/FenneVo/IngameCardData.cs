namespace FenneVo
{
	/// <summary>
	/// A monster card the character owns. byPosition is 0 when free, 1 to 9 for a battle slot, and
	/// dungeon index * 10 + slot when placed in a dungeon (Pop_DungeonCardPlace).
	/// </summary>
	public class IngameCardData
	{
        public long LIndex1;
        public long LIndex2;

        public string szName;
        public int nUID;

        public int nAttack;
        public int nCardSkillUID;
        public int BuffUID;
        public E_Attribute eCardAttribute;
        public float fCoolTime;

        public E_Rating eRating;
        public byte byLevel;
        public int byPosition;
        public int nCardExp;

        public stIngameItemData[] stRuneData;

        public bool locked;
        public SoaGUID lockReg;

        public AI_Pattern_1 MonsterAI;

        // 몬스터 프리팹 번호는 카드 UID - 10000
        public int MonsterID { get { return nUID - 10000; } }
        public int DungeonIndex { get { return byPosition / 10; } }
        public int Position { get { return byPosition % 10; } }

        public void AddExp(int addExp) {
            nCardExp += addExp;

            //만렙달성
            int maxExp = CardData.GetItemCumulativeExp(eRating, 5);
            if (nCardExp > maxExp)
                nCardExp = maxExp;
        }

        public void ResetExp() {
            nCardExp = CardData.GetItemCumulativeExp(eRating, byLevel);
        }

        public float GetExpPercent() {
            // Level 5 is the cap and needs no more experience, so the bar shows full.
            if (byLevel >= 5)
                return 1;

            float curExp = CardData.GetItemCumulativeExp(eRating, byLevel);
            float needExp = CardData.GetItemNeedExp(eRating, byLevel);
            return (nCardExp - curExp) / needExp;
        }

        /// <summary>
        /// Experience this card gives as material: what its rating's first level needs, plus what
        /// its own levels above 1 took. A level 1 rating D card gives 50.
        /// </summary>
        public int GetGiveExp() {
            return CardData.GetItemNeedExp(eRating, 1) + CardData.GetItemCumulativeExp(eRating, byLevel) - CardData.GetItemCumulativeExp(eRating, 1);
        }

        /// <summary>
        /// The card's cooldown, shortened by its CARD_COOLTIME_DECREASE runes (a fraction, like
        /// every rune value); CharacterInfo.ApplyOption leaves that option to the card.
        /// </summary>
        public float GetCoolTime() {
            float fDecrease = 0;
            for (int i = 0; i < stRuneData.Length; i++) {
                if (stRuneData[i].stOption[0].eOptionType == com.zalronix.p2.OneMessage.ItemType.CARD_COOLTIME_DECREASE)
                    fDecrease += stRuneData[i].stOption[0].fOptionValue;
            }
            return fCoolTime * (1 - fDecrease);
        }

        // 카드 조각 UID는 카드 UID + 30000 (IngameMPData.GetMakeCardID의 역)
        public int GetPieceID() {
            return nUID + 30000;
        }

        public IngameCardData Clone() {
            IngameCardData tmp = new IngameCardData();
            tmp.Copy(this);
            return tmp;
        }

        /// <summary>
        /// Copies the card's data, runes included as new objects; the lock and the dungeon monster
        /// stay with this instance.
        /// </summary>
        public void Copy(IngameCardData copy) {
            this.LIndex1 = copy.LIndex1;
            this.LIndex2 = copy.LIndex2;

            this.szName = copy.szName;
            this.nUID = copy.nUID;

            this.nAttack = copy.nAttack;
            this.nCardSkillUID = copy.nCardSkillUID;
            this.BuffUID = copy.BuffUID;
            this.eCardAttribute = copy.eCardAttribute;
            this.fCoolTime = copy.fCoolTime;

            this.eRating = copy.eRating;
            this.byLevel = copy.byLevel;
            this.byPosition = copy.byPosition;
            this.nCardExp = copy.nCardExp;

            stIngameItemData[] newRune = new stIngameItemData[copy.stRuneData.Length];
            for (int i = 0; i < copy.stRuneData.Length; i++) {
                newRune[i] = copy.stRuneData[i].Clone();
            }
            this.stRuneData = newRune;
        }
	}
}
