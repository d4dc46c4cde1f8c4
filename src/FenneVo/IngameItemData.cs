/*
 * Holds the runtime state of one in-game item and the derived numbers for it: enchant experience
 * gain and its cap, progress within the current enchant level, the experience the item gives when
 * consumed, and its upgrade cost. It also holds a second, smaller record that links a piece id to
 * a card id through a fixed offset of 30000. The item's basic ability is stored shifted by a
 * global offset and is only un-shifted when read through its property. Clone and Copy move the
 * shifted value across as it is and give the target its own options array.
 */
using UnityEngine;

namespace FenneVo
{
	public class stIngameItemData
	{
        public long LIndex1;
        public long LIndex2;

        public string szName;
        public int nUID;

        public byte byJob;
        public byte byChapter;

        public E_Item_Kind eKind;
        public E_Rating eRating;
        public E_Quality eQuality;

        /// <summary>
        /// Reads and writes go through GlobalController.Instance.hideCode, so the backing field
        /// never holds the plain value. Changing that offset while items exist changes what every
        /// existing item reads back.
        /// </summary>
        public int BasicAbility { 
            get { return basicAbility - GlobalController.Instance.hideCode; }
            set { basicAbility = value + GlobalController.Instance.hideCode; }
        }
        private int basicAbility;

        public int nItemEnchantLevel;
        public int nItemEnchantEXP;

        public int nBundleCnt;

        public stItemOption[] stOption;

        public bool IsWeapon() {

            if(eKind == E_Item_Kind.WEAPON)
                return true;

            return false;
        }
        /// <summary>
        /// The total is capped at the cumulative experience for level 5 of this rating, so extra
        /// experience past that point is dropped.
        /// </summary>
        public void AddExp(int addExp) {
            nItemEnchantEXP += addExp;

            //만렙달성
            int maxExp = ItemData.GetItemCumulativeExp(eRating, 5);
            if(nItemEnchantEXP > maxExp)
                nItemEnchantEXP = maxExp;
        }
        /// <summary>
        /// Rings and necklaces always report 0. A level that is a positive multiple of 5 reports 1
        /// (full). Otherwise the result is the experience gained inside the current level divided
        /// by the experience that level needs.
        /// </summary>
        public float GetExpPercent() {
            if (eKind == E_Item_Kind.RING || eKind == E_Item_Kind.NECKLACE)
                return 0;

            if (nItemEnchantLevel%5 ==0 && nItemEnchantLevel>0)
                return 1;

            float curExp = ItemData.GetItemCumulativeExp(eRating, nItemEnchantLevel);
            float needExp = ItemData.GetItemNeedExp(eRating, nItemEnchantLevel);
            return (nItemEnchantEXP - curExp) / needExp;
        }

        /// <summary>
        /// Worked example: rating byte 1 gives baseExp 5. At enchant 0 with byChapter two below
        /// nChapter, plusPer is -0.4, so the result is 5*160 + (int)(800*-0.4) = 480. Rings and
        /// necklaces ignore their enchant level.
        /// </summary>
        public int GetGiveExp(int nChapter) {
            int baseExp = (byte)eRating * 5;
            if (baseExp <= 0)
                baseExp = 2;

            float plusPer=0;
            int minusPer=0;

            minusPer = byChapter - nChapter;

            int enchantLevel=0;
            if (eKind == E_Item_Kind.RING || eKind == E_Item_Kind.NECKLACE)
                enchantLevel = 0;
            else
                enchantLevel = nItemEnchantLevel;

            plusPer = minusPer * 0.2f;

            // A chapter gap of 5 or more would reach -100% or below. It is held at -95%, so a gap
            // of 5 in the example above gives 40 instead of 0.
            if (plusPer <= -1.0f)
                plusPer = -0.95f;

            int Exp = (baseExp + enchantLevel) * (155 + baseExp + enchantLevel) + (int)((baseExp + enchantLevel) * (155 + baseExp + enchantLevel) * plusPer);
            return Exp;
        }        

        public int UpgradeCosts() {
            switch (eRating) {
                case E_Rating.D:    return (10);
                case E_Rating.C:    return (20);
                case E_Rating.B:    return (30);
                case E_Rating.A:    return (50);
                // Rating A and any other rating cost the same 50.
                default:            return (50);
            }
        }

        public stIngameItemData Clone() {
			
            stIngameItemData tmp = new stIngameItemData();
            tmp.LIndex1  = this.LIndex1;
            tmp.LIndex2  = this.LIndex2;

            tmp.szName      = this.szName;
            tmp.nUID        = this.nUID;

            tmp.byJob       = this.byJob;
            tmp.byChapter   = this.byChapter;

            tmp.eKind       = this.eKind;
            tmp.eRating     = this.eRating;
            tmp.eQuality    = this.eQuality;

            // The raw shifted field is copied, so no offset is applied twice. The same holds in
            // Copy.
            tmp.basicAbility = this.basicAbility;

            tmp.nItemEnchantLevel   = this.nItemEnchantLevel;
            tmp.nItemEnchantEXP     = this.nItemEnchantEXP;

            tmp.nBundleCnt = this.nBundleCnt;

            // A new array is built, so resizing or replacing slots on the clone leaves the source
            // array unchanged. A null stOption makes this line throw.
            stItemOption[] newOption = new stItemOption[this.stOption.Length];
            for (int i = 0; i < this.stOption.Length; i++) {
                newOption[i] = this.stOption[i];
            }
            tmp.stOption = newOption;

            return tmp;
        }

        public void Copy(stIngameItemData copy) {
            this.LIndex1 = copy.LIndex1;
            this.LIndex2 = copy.LIndex2;

            this.szName = copy.szName;
            this.nUID = copy.nUID;

            this.byJob = copy.byJob;
            this.byChapter = copy.byChapter;

            this.eKind = copy.eKind;
            this.eRating = copy.eRating;
            this.eQuality = copy.eQuality;

            this.basicAbility = copy.basicAbility;

            this.nItemEnchantLevel = copy.nItemEnchantLevel;
            this.nItemEnchantEXP = copy.nItemEnchantEXP;

            this.nBundleCnt = copy.nBundleCnt;

            stItemOption[] newOption = new stItemOption[copy.stOption.Length];
            for (int i = 0; i < copy.stOption.Length; i++) {
                newOption[i] = copy.stOption[i];
            }
            this.stOption = newOption;
        }
	}

    /// <summary>
    /// Maps a piece id to a card id by subtracting 30000, so piece 30012 makes card 12.
    /// </summary>
    public class IngameMPData
    {
        public int id;
        public int bundle;
        public IngameMPData(int id, int bundle=0){
            this.id = id;
            this.bundle = bundle;
        }

        public int GetMakeCardID()
        {
            return id - 30000;
        }
        public static int GetMakeCardID(int pieceID)
        {
            return pieceID - 30000;
        }
        public bool IsMakeAble(int cardID)
        {
            return id == cardID + 30000 ? true : false;
        }
    }

}
