/*
 * Declares fixed-layout records for the client's data tables. Sequential layout with Pack = 1 puts
 * the fields in declaration order with no padding, and each MarshalAs sets the width of one field,
 * so a block of bytes can be marshalled straight into one record. Field order, field types and
 * SizeConst values therefore define the record format: changing any of them shifts every later
 * field and changes the record size.
 */
using System.Runtime.InteropServices;

namespace FenneVo
{
    // 툴 -> 클라 변환 구조체: 스킬 한 줄 (Data/ClientSkillData, AES 암호화)
    // stExportSkillData의 필드 순서에 이름과 클라이언트 전용 값을 더한 것.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    public struct stClientSkillData
    {
        /// <summary>
        /// With Pack = 1 and the default ANSI strings the record is 97 bytes: 4 for nUID and 31 for
        /// szName, then the one-byte values, bools and four-byte floats and enums below, with no
        /// padding between them.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int nUID;

        /// <summary>
        /// An inline 31-byte ANSI buffer; the marshaller keeps room for the terminating null, so at
        /// most 30 characters survive a round trip.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string szName;

        [MarshalAs(UnmanagedType.U1)]
        public byte byKind;

        [MarshalAs(UnmanagedType.R4)]
        public float fCoolTime;

        [MarshalAs(UnmanagedType.U1)]
        public byte byApplyObjectCount;

        /// <summary>
        /// One byte in the record: zero reads as false, and any other value reads as true.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool bAngerIgnore;

        [MarshalAs(UnmanagedType.R4)]
        public float fLaunchDistance;

        [MarshalAs(UnmanagedType.R4)]
        public float fLaunchSpeed;

        [MarshalAs(UnmanagedType.R4)]
        public float fAttack;

        [MarshalAs(UnmanagedType.R4)]
        public float fBuffTime;

        /// <summary>
        /// Each buff type takes four bytes and is paired with the float that follows it.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public E_Buff_Type eBuffType1;
        [MarshalAs(UnmanagedType.R4)]
        public float BuffValue1;

        [MarshalAs(UnmanagedType.U4)]
        public E_Buff_Type eBuffType2;
        [MarshalAs(UnmanagedType.R4)]
        public float BuffValue2;

        [MarshalAs(UnmanagedType.U1)]
        public byte byDownValue;

        [MarshalAs(UnmanagedType.R4)]
        public float fScaleChage_x;
        [MarshalAs(UnmanagedType.R4)]
        public float fScaleChage_y;

        [MarshalAs(UnmanagedType.R4)]
        public float fMaxRange;
        [MarshalAs(UnmanagedType.R4)]
        public float fMinRange;

        [MarshalAs(UnmanagedType.R4)]
        public float SlowTimeOfHit;

        // 수치만 보태는 하위 스킬 (스킬 오브젝트를 바꾸지 않음)
        [MarshalAs(UnmanagedType.I1)]
        public bool bOfferingData;

        [MarshalAs(UnmanagedType.I1)]
        public bool bPnetrationDownIgnore;

        // 참조형 필드는 변경되지 않는 문자열뿐이므로 값 복사가 곧 깊은 복사다.
        public stClientSkillData Clone()
        {
            return this;
        }
    };

    // 툴 -> 클라 변환 구조체: 몬스터 카드 한 줄 (Data/ClientCardData)
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    public struct stClientCardData
    {
        /// <summary>
        /// 52 bytes per record: nUID, the 31-byte name, three four-byte ids, a one-byte attribute
        /// and the cool time.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int nUID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string szName;
        [MarshalAs(UnmanagedType.I4)]
        public int nAttack;
        [MarshalAs(UnmanagedType.I4)]
        public int nCardSkillUID;
        [MarshalAs(UnmanagedType.I4)]
        public int nBuffUID;
        /// <summary>
        /// Only one unsigned byte is stored, so the attribute values in the data must fit in 0 to
        /// 255.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public E_Attribute eCardAttribute;
        [MarshalAs(UnmanagedType.R4)]
        public float fCoolTime;

        // 몬스터 프리팹 번호는 카드 UID - 10000 (PopupMgr.MonsterSummons와 같은 규칙)
        public int MonsterID { get { return nUID - 10000; } }
    };

    // 툴 -> 클라 변환 구조체: 상점 상품 (stServerExportShopInfo의 클라이언트판)
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    public struct stClientExportShopInfo
    {
        [MarshalAs(UnmanagedType.I4)]
        public int nShopItemUID;

        /// <summary>
        /// The 91-byte and 60-byte inline buffers hold at most 90 and 59 characters; with the
        /// four-byte fields the record is 167 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 91)]
        public string ProductID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]
        public string szSellItemName;

        [MarshalAs(UnmanagedType.I4)]
        public int nSellCondition;

        [MarshalAs(UnmanagedType.I4)]
        public int nSellMoney;

        // 구매시 VIP 경험치에서 빼는 값
        [MarshalAs(UnmanagedType.I4)]
        public int nCasy;
    }

    // 툴 -> 클라 변환 구조체: 레벨별 필요 플레이 포인트 (Data/NeedPlayPointData)
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    public struct stNeedPlayPoint
    {
        /// <summary>
        /// No level field is stored, so a record's level comes from where it sits in the data.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int nNeedPlayPoint;
    }

    // 툴 -> 클라 변환 구조체: 스테이지 (Data/ChapterData)
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    public struct StageInfo
    {
        /// <summary>
        /// 16 bytes: four four-byte integers in this order.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int number;
        [MarshalAs(UnmanagedType.I4)]
        public int chapterInNumber;
        [MarshalAs(UnmanagedType.I4)]
        public int nMonsterCardPieceUID_Hard;
        [MarshalAs(UnmanagedType.I4)]
        public int nMonsterCardPieceUID_Hell;
    }

    // 보상 우편 한 항목 (Data/ClientRewardPostData)
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    public struct ClientPost
    {
        /// <summary>
        /// Kind is marshalled as a four-byte integer, so the whole entry is 12 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public E_KindDiv Kind;
        [MarshalAs(UnmanagedType.I4)]
        public int IconID;
        [MarshalAs(UnmanagedType.I4)]
        public int Count;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    public struct ServerPost
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    public struct AdvertisingShop
    {
    }
}
