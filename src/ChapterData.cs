/*
 * Loads the chapter table into static lookups and answers area, chapter and stage queries from
 * them. ReadData walks one binary asset with a single shared offset. It builds the area, chapter
 * and stage dictionaries, each area's chapter list and each chapter's stage list, and then works
 * out which stages give each monster card piece. Every query reads only these dictionaries, so
 * ReadData must run first, and calling it again rebuilds everything. Names and descriptions are
 * not stored here but fetched from LanguageData by key. GetPDData is separate and deserializes a
 * per-scene asset on each call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;
using FenneVo;

public class ChapterData
{
    static Dictionary<int, AreaInfo> areaDic = new Dictionary<int, AreaInfo>();
    static Dictionary<int, ChapterInfo> chapterDic = new Dictionary<int, ChapterInfo>();
    static Dictionary<int, StageInfo> stageDic = new Dictionary<int, StageInfo>();
    /// <summary>
    /// Maps a monster card piece UID to the stages that give it. It is filled by ReadData's second
    /// pass, and a UID of 0 never becomes a key.
    /// </summary>
    static Dictionary<int, stMonsterPiece_ConnectStage> Dic_MonsterPieceConnectStage = new Dictionary<int, stMonsterPiece_ConnectStage>();

    /// <summary>
    /// Counts distinct chapter indices, so a chapter index repeated in the data counts once here.
    /// </summary>
    public static int TotalChapterCount
    {
        get { return chapterDic.Count; }
    }

    public static void ReadData()
    {
        // Clearing first makes a repeated call replace the previous data instead of merging with
        // it.
        stageDic.Clear();
        chapterDic.Clear();
        areaDic.Clear();
        Dic_MonsterPieceConnectStage.Clear();

        TextAsset textAsset = AssetManager.Load<TextAsset>("Data/ChapterData");
        // One cursor is shared by every read below, and each converter call moves it past what it
        // consumed, so the reads must stay in the exact order the asset was written.
        int offset = 0;

        // The layout is: area count, then per area its index and chapter count, then per chapter
        // its index, a length value and its stage records.
        int AreaCount = LanvatiaConverter.ByteToValue<int>(textAsset.bytes, ref offset);
        for (int i = 0; i < AreaCount; i++)
        {
            AreaInfo AreaData = new AreaInfo();
            AreaData.index = LanvatiaConverter.ToInt(textAsset.bytes, ref offset);
            // A repeated area index keeps the first entry in areaDic, but the loop still reads the
            // duplicate's chapters so the offset stays aligned. Those chapters then land only in
            // the duplicate's own ChapterList and in chapterDic.
            if (areaDic.ContainsKey(AreaData.index) == false)
                areaDic.Add(AreaData.index, AreaData);

            int ChapterCount = LanvatiaConverter.ToInt(textAsset.bytes, ref offset);
            for (int j = 0; j < ChapterCount; j++)
            {
                ChapterInfo ChapterData = new ChapterInfo();
                ChapterData.index = LanvatiaConverter.ToInt(textAsset.bytes, ref offset);
                // Added to the list before the duplicate check, so GetChapterCount counts repeated
                // chapter indices while TotalChapterCount does not.
                AreaData.ChapterList.Add(ChapterData);
                if (chapterDic.ContainsKey(ChapterData.index) == false)
                    chapterDic.Add(ChapterData.index, ChapterData);

                int iBufferSize1 = LanvatiaConverter.ToInt(textAsset.bytes, ref offset);
                // The int read just before is passed on as ByteToStruct's length argument, and
                // every returned stage goes into this chapter's list.
                StageInfo[] StageData = LanvatiaConverter.ByteToStruct<StageInfo>(textAsset.bytes, ref offset, iBufferSize1);
                ChapterData.stageList.AddRange(StageData);
                for (int k = 0; k < StageData.Length; k++)
                {
                    // Only the first stage with a given number enters stageDic.
                    if (stageDic.ContainsKey(StageData[k].number) == false)
                        stageDic.Add(StageData[k].number, StageData[k]);
                }
            }
        }

        //자세한 스테이지 정보를 동록해둔다.
        foreach(KeyValuePair<int, StageInfo> var in stageDic)
        {
            //몬스터 하드 카드조각 등록
            if(var.Value.nMonsterCardPieceUID_Hard != 0)
            {
                // Pieces are grouped by UID: the first stage with a given Hard UID creates the
                // entry, and later stages add to it.
                if (Dic_MonsterPieceConnectStage.ContainsKey(var.Value.nMonsterCardPieceUID_Hard) == false)
                {
                    Dic_MonsterPieceConnectStage[var.Value.nMonsterCardPieceUID_Hard] = new stMonsterPiece_ConnectStage();
                }
                stMonsterPiece_ConnectStage stMonsterPieceData = Dic_MonsterPieceConnectStage[var.Value.nMonsterCardPieceUID_Hard];

                // There is one navigation entry per stage per piece. If a stage has the same UID
                // for Hard and Hell, the Hard branch creates the entry first and the Hell branch
                // below skips it, so only bDifficulty[1] is set.
                if (stMonsterPieceData.Dic_NavigationStageInfo.ContainsKey(var.Key) == false)
                {
                    stNavigationStageInfo stageInfo = new stNavigationStageInfo();
                    stageInfo.stageNumber = var.Value.number;
                    stageInfo.chapterInNumber = var.Value.chapterInNumber;
                    // WhereIsStage needs areaDic and every chapter's stage list complete, which is
                    // why this pass runs only after the whole asset is read.
                    ChapterData.WhereIsStage(var.Value.number, out stageInfo.nAreaIndex, out stageInfo.nChapterIndex);
                    // Index 1 marks the Hard source; the Hell branch sets index 2 instead.
                    stageInfo.bDifficulty[1] = true;
                    stMonsterPieceData.Dic_NavigationStageInfo[var.Key] = stageInfo;
                }
            }
            //몬스터 헬카드조각 등록
            if(var.Value.nMonsterCardPieceUID_Hell != 0)
            {
                if (Dic_MonsterPieceConnectStage.ContainsKey(var.Value.nMonsterCardPieceUID_Hell) == false)
                {
                    Dic_MonsterPieceConnectStage[var.Value.nMonsterCardPieceUID_Hell] = new stMonsterPiece_ConnectStage();
                }
                stMonsterPiece_ConnectStage stMonsterPieceData = Dic_MonsterPieceConnectStage[var.Value.nMonsterCardPieceUID_Hell];

                if (stMonsterPieceData.Dic_NavigationStageInfo.ContainsKey(var.Key) == false)
                {
                    stNavigationStageInfo stageInfo = new stNavigationStageInfo();
                    stageInfo.stageNumber = var.Value.number;
                    stageInfo.chapterInNumber = var.Value.chapterInNumber;
                    ChapterData.WhereIsStage(var.Value.number, out stageInfo.nAreaIndex, out stageInfo.nChapterIndex);
                    stageInfo.bDifficulty[2] = true;
                    stMonsterPieceData.Dic_NavigationStageInfo[var.Key] = stageInfo;
                }
            }
        }
    }


    /// <summary>
    /// Appends the piece's stages to the caller's list without clearing it, and the list must
    /// already exist. Returns false and leaves the list unchanged when the UID has no stages.
    /// </summary>
    public static bool Get_MonsterPieceConnectStage(int nMonsterPieceUID, ref List<stNavigationStageInfo> _list_Stage)
    {
        if (ChapterData.Dic_MonsterPieceConnectStage.ContainsKey(nMonsterPieceUID))
        {
            stMonsterPiece_ConnectStage stMonsterPieceData = ChapterData.Dic_MonsterPieceConnectStage[nMonsterPieceUID];
            foreach (KeyValuePair<int, stNavigationStageInfo> var in stMonsterPieceData.Dic_NavigationStageInfo)
            {
                _list_Stage.Add(var.Value);
            }
            return true;
        }
        return false;
    }

    public static bool IsArea(int Index)
    {
        return areaDic.ContainsKey(Index);
    }

    public static bool IsChapter(int Index)
    {
        return chapterDic.ContainsKey(Index);
    }

    public static bool IsStage(int number)
    {
        return stageDic.ContainsKey(number);
    }

    public static int GetAreaCount()
    {
        return areaDic.Count;
    }

    /// <summary>
    /// Counts the area's ChapterList, which includes chapters whose index repeats; an unknown area
    /// gives 0.
    /// </summary>
    public static int GetChapterCount(int areaIndex)
    {
        AreaInfo outData;
        if(areaDic.TryGetValue(areaIndex, out outData))
        {
            return outData.ChapterList.Count;
        }

        return 0;
    }

    public static int GetStageCount(int chapterIndex)
    {
        ChapterInfo outData;
        if (chapterDic.TryGetValue(chapterIndex, out outData))
        {
            return outData.stageList.Count;
        }

        return 0;
    }

    /// <summary>
    /// Builds a localization key from a prefix and the index, so area 3 looks up "area_name_3". The
    /// other name and description getters follow the same pattern.
    /// </summary>
    public static string GetAreaName(int areaIndex)
    {
        return LanguageData.LoadString("area_name_" + areaIndex);
    }

    public static string GetChapterName(int chapterIndex)
    {
        return LanguageData.LoadString("chapter_name_" + chapterIndex);
    }

    public static string GetStageName(int stageNumber)
    {
        return LanguageData.LoadString("stage_name_" + stageNumber);
    }

    public static string GetChapterDescript(int chapterIndex)
    {
        return LanguageData.LoadString("chapter_descript_" + chapterIndex);
    }

    public static string GetStageDescript(int stageNumber)
    {
        return LanguageData.LoadString("stage_descript_" + stageNumber);
    }

    /// <summary>
    /// Finds a stage's area and chapter by position. It sums stage counts chapter by chapter, in
    /// the order areaDic and each ChapterList enumerate, and stops at the first chapter where the
    /// running total reaches stageNumber. With chapters of 10 and 12 stages, stage 15 gives totals
    /// of 10 then 22, so it lands in the second chapter. A number of 0 or less matches the first
    /// chapter, and a number past the total yields area 0, chapter 0.
    /// </summary>
    public static void WhereIsStage(int stageNumber, out int areaIndex, out int chapterIndex)
    {
        int addCount = 0;
        foreach (KeyValuePair<int, AreaInfo> listA in areaDic)
        {
            foreach (ChapterInfo listC in listA.Value.ChapterList)
            {
                addCount += listC.stageList.Count;
                if (addCount >= stageNumber)
                {
                    areaIndex = listA.Value.index;
                    chapterIndex = listC.index;
                    return;
                }
            }
        }

        areaIndex = 0;
        chapterIndex = 0;
    }
    public static int GetChapterInStageNumber(int stageNumber)
    {
        StageInfo outStage;
        if (stageDic.TryGetValue(stageNumber, out outStage))
        {
            return outStage.chapterInNumber;
        }

        return 0;
    }

    public static StageInfo GetStageInfo(int stageNumber)
    {
        StageInfo outStageInfo;
        stageDic.TryGetValue(stageNumber, out outStageInfo);

        return outStageInfo;
    }

    /// <summary>
    /// Uses the chapter whose index is one less than the argument and takes its last stage's number
    /// for the key. For example, argument 5 reads chapter 4, and if that chapter's last stage is 40
    /// the key is "stage_boss_name_40". Returns an empty string when that chapter is missing, and
    /// the chapter must have at least one stage.
    /// </summary>
    public static string GetRadeBossName(int radeStageNumber)
    {
        int BeforeChapter = radeStageNumber - 1;
        ChapterInfo chapter;
        if (chapterDic.TryGetValue(BeforeChapter, out chapter))
        {
            List<StageInfo> stageList = chapter.stageList;
            return LanguageData.LoadString(string.Format("stage_boss_name_{0}", stageList[stageList.Count - 1].number));
        }
        return string.Empty;
    }
    
    /// <summary>
    /// Loads "Data/pddata/pd" plus the scene name and deserializes it with BinaryFormatter on every
    /// call, with no caching. The result is null if the stream holds anything other than a
    /// List&lt;PDBlockData&gt;.
    /// </summary>
    public static List<PDBlockData> GetPDData(string sceneName)
    {
        TextAsset asset = AssetManager.Load<TextAsset>("Data/pddata/pd" + sceneName);

        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream m = new MemoryStream(asset.bytes);

        List<PDBlockData> data = bf.Deserialize(m) as List<PDBlockData>;
        m.Close();
        return data;
    }
}
