/*
 * Shows a monster book: all card data in a scroll view of six-card rows, with five rows built at a
 * time, and a left panel showing the selected card's monster model, skill name, cooldown,
 * description and skill icon. SetActive(true) loads the card list, works out the row count and
 * resets the scroll; the scroll view then calls ReplaceTrigger, which refills the visible rows.
 * nSelectIndex, an index into the card list, links the grid, the selection frame, the left panel
 * and the skill preview button. Hiding destroys the whole window.
 */
using UnityEngine;
using UnityEngine.UI;
using FenneVo;
using System.Collections.Generic;

public class UI_MonsterBook : UI_Root
{
    /// <summary>
    /// Visible rows and cards per row; MonsterGroubIcon holds 5 × 6 = 30 images.
    /// </summary>
    private const int nScrollMax = 5;
    private const int nKindMaxCount = 6;

    public Image SkillIcon;
    private Image PlayIcon;
    public Text[] LeftViewText = new Text[4];	// 0 : 몬스터 이름	1 : 스킬 이름	2 : 스킬 쿨타임	 3 : 설명
    public Transform[] TransMonsterGroub = new Transform[nScrollMax];
    private Text[] MonsterGroubNmae = new Text[nScrollMax];
    private Image[] MonsterGroubIcon = new Image[nScrollMax * nKindMaxCount];
    public SoaScrollView ScrollView;
    public GameObject SelectImage;
    
    public Transform MonsterPos;

    [HideInInspector]
    public int nSelectIndex = 0;

    private List<stClientCardData> book;
    private Transform trfMonster;

    private bool bActive;
    private int monsterGroubCount;

    /// <summary>
    /// Flattens the icons row by row: row 2, column 3 becomes index 2 × 6 + 3 = 15, the same
    /// numbering OnSelectButtonUp receives. Each row transform needs at least six children that
    /// carry an Image.
    /// </summary>
    protected override void Awake()
    {
        for (int i = 0; i < nScrollMax; ++i)
        {
            for (int j = 0; j < nKindMaxCount; ++j)
            {
                int k = i * nKindMaxCount + j;
                MonsterGroubIcon[k] = TransMonsterGroub[i].GetChild(j).GetComponent<Image>();
            }
            MonsterGroubNmae[i] = TransMonsterGroub[i].GetComponentInChildren<Text>();
        }
        PlayIcon = SkillIcon.transform.GetChild(0).GetComponent<Image>();
        PlayIcon.enabled = false;
        ScrollView.Replace = ReplaceTrigger;
        base.Awake();
        SetActiveObj(true);

        // Reparenting keeps the world scale by default, so localScale is reset to one afterwards.
        MyTransform.SetParent(cPopupMgr.Window);
        MyTransform.localScale = Vector3.one;
    }

    public override void SetActive(bool bActive)
    {
        // A repeated call with the same state does nothing.
        if (this.bActive == bActive) return;

        this.bActive = bActive;
        SelectImage.SetActive(false);
        // The value -1 makes LeftViewSetting take its clearing branch. The nSelectIndex < 0 test
        // comes first, so book.Count is not read while book is still null on the first show.
        nSelectIndex = -1;
        LeftViewSetting();
        if (bActive)
        {
            book = CardData.GetList();
            // Rounded up so a trailing partial row is kept: 20 cards give 4 rows, the last holding
            // 2 cards.
            monsterGroubCount = (book.Count + nKindMaxCount - 1) / nKindMaxCount;
            ScrollView.SetMaxItemCount(monsterGroubCount);
            ScrollView.ResetIndex(0);
            Vector3 pos = new Vector3(transform.position.x, transform.position.y, -10);
            Camera.main.transform.position = pos;
        }
        else
        {

            for (int i = 0; i < MonsterGroubIcon.Length; i++)
            {
                MonsterGroubIcon[i].sprite = null;
            }

            book.Clear();
            book = null;

            EffectManager.Instance.DestroyAll();
            AssetManager.UnloadUnusedAssets();
            // The window destroys its own game object on hide, so this instance is not shown
            // again.
            Destroy(gameObject);
        }
    }

    public override void OnBackPressed()
    {
        cPopupMgr.SetActiveWindow(E_UI_Index.MONSTERBOOK, false);
        cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, true);
    }

    public void OnBaseButtonUp(int _nBtn)
    {
        switch (_nBtn)
        {
            case 0:
                OnBackPressed();
                break;
            case 1:
                cPopupMgr.SetActiveWindow(E_UI_Index.MONSTERBOOK, false);
                cPopupMgr.SetActiveWindow(E_UI_Index.CARD, true);
                break;
        }
    }

    /// <summary>
    /// An out-of-range selection clears the panel. Otherwise the old model is replaced by a new
    /// instance of "PrefabMonster/Mon" plus the MonsterID, so MonsterID 7 loads
    /// "PrefabMonster/Mon7".
    /// </summary>
    private void LeftViewSetting()
    {
        if (nSelectIndex < 0 || nSelectIndex >= book.Count)
        {
            if (trfMonster != null)
            {
                Destroy(trfMonster.gameObject);
            }
            for (int i = 0; i < 4; i++)
            {
                LeftViewText[i].text = string.Empty;
            }
            SkillIcon.sprite = null;
            SkillIcon.color = Color.clear;
            PlayIcon.enabled = false;
            return;
        }

        if (trfMonster != null)
        {
            Destroy(trfMonster.gameObject);
        }

        try
        {
            trfMonster = GameObject.Instantiate(AssetManager.Load<GameObject>(string.Format("PrefabMonster/Mon{0}", book[nSelectIndex].MonsterID))).transform;            
        }
        catch(System.Exception)
        {
            throw;
        }
        
        
       
        
        // The model is scaled 1.3 times in x and y and has its Gravity component removed before it
        // is placed at MonsterPos.
        trfMonster.localScale = new Vector3(1.3f, 1.3f, 1.0f);
        Gravity tempScript = trfMonster.GetComponent<Gravity>();
        Destroy(tempScript);
        trfMonster.position = MonsterPos.position;

        stClientSkillData skillData;
        SkillData.GetData(book[nSelectIndex].nCardSkillUID, out skillData);

        LeftViewText[0].text = book[nSelectIndex].szName;
        LeftViewText[1].text = skillData.szName;
        LeftViewText[2].text = skillData.fCoolTime.ToString();

        stClientSkillDescriptData descriptData;
        SkillDescriptData.GetData(book[nSelectIndex].nCardSkillUID, out descriptData);
        LeftViewText[3].text = descriptData.szDescript;
        SkillIcon.sprite = cPopupMgr.GetSkillImg(book[nSelectIndex].nCardSkillUID);

        SkillIcon.color = Color.white;
        PlayIcon.enabled = true;
    }

    /// <summary>
    /// Screen row i shows data row StandIndex + i - 1, so the first visible row is the one before
    /// StandIndex. With StandIndex 3, rows 2 to 6 are shown, and row 2 starts at card 12. Rows
    /// outside 0 to monsterGroubCount - 1, and empty cells past the last card, get card image 0 in
    /// grey.
    /// </summary>
    private void SetMonsterIconSetting()
    {
        SelectImage.SetActive(false);
        for (int i = 0; i < nScrollMax; ++i)
        {
            int nIndex = ScrollView.StandIndex + i - 1;

            if (0 <= nIndex && nIndex < monsterGroubCount)
            {
                int nMonsterIndex = nIndex * nKindMaxCount;
                // The row label is the name of the row's first card.
                MonsterGroubNmae[i].text = book[nMonsterIndex].szName;
                for (int j = 0; j < nKindMaxCount; ++j)
                {
                    int k = i * nKindMaxCount + j;
                    if (nMonsterIndex + j >= book.Count)
                    {
                        MonsterGroubIcon[k].sprite = cPopupMgr.GetCardImg(0);
                        MonsterGroubIcon[k].color = new Color(0.3f, 0.3f, 0.3f);
                        continue;
                    }
                    MonsterGroubIcon[k].sprite = cPopupMgr.GetCardImg(book[nMonsterIndex + j].nUID);

                    // Monsters the character has collected show in full colour; the others are
                    // greyed to 0.3.
                    MonsterGroubIcon[k].color = CharacterStorage.Current.IsCollectionCard(book[nMonsterIndex + j].MonsterID) ? Color.white : new Color(0.3f, 0.3f, 0.3f);
                    if (nSelectIndex == (nMonsterIndex + j))
                    {
                        SelectImage.SetActive(true);
                        Transform trfSelect = SelectImage.transform;
                        trfSelect.SetParent(MonsterGroubIcon[k].transform);
                        trfSelect.localPosition = Vector2.zero;
                    }
                }
            }
            else
            {
                for (int j = 0; j < nKindMaxCount; ++j)
                {
                    int k = i * nKindMaxCount + j;
                    MonsterGroubIcon[k].sprite = cPopupMgr.GetCardImg(0);
                    MonsterGroubIcon[k].color = new Color(0.3f, 0.3f, 0.3f);
                }
            }
        }
    }

    private void ReplaceTrigger(int StandIndex)
    {
        SetMonsterIconSetting();
    }

    public void OnSelectButtonUp(int _nBtn)
    {
        // Undoes the one-row offset. With StandIndex 2 and button 8 (screen row 1, column 2), the
        // index is 2 × 6 + 8 - 6 = 14, the card drawn in that cell. Presses on grey placeholders
        // fall outside the list and are ignored.
        int nIndex = ScrollView.StandIndex * nKindMaxCount + (_nBtn - nKindMaxCount);
        if (nIndex < 0 || nIndex >= book.Count) return;

        nSelectIndex = nIndex;
        SelectImage.SetActive(true);
        Transform trfSelect = SelectImage.transform;
        trfSelect.SetParent(MonsterGroubIcon[_nBtn].transform);
        trfSelect.localPosition = Vector2.zero;

        LeftViewSetting();
    }

    public void SkillButtonUp()
    {
        if (nSelectIndex < 0 || nSelectIndex >= book.Count) return;
        // Plays the selected card's skill preview, always at rating B.
        cPopupMgr.ExcuteCardSkill(book[nSelectIndex].nUID, book[nSelectIndex].nCardSkillUID, FenneVo.E_Rating.B);
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
        trfMonster = null;
        MonsterPos = null;

        for (int i = 0; i < LeftViewText.Length; i++)
        {
            LeftViewText[i].font = null;
        }
        
        LeftViewText = null;
        SkillIcon.sprite = null;
        SkillIcon = null;
        PlayIcon.sprite = null;
        PlayIcon = null;        
        ScrollView = null;
        TransMonsterGroub = null;
        MonsterGroubIcon = null;
        for (int i = 0; i < MonsterGroubNmae.Length; i++)
        {
            MonsterGroubNmae[i].font = null;
        }
        MonsterGroubNmae = null;
        SelectImage = null;
        book = null;
    }
}
