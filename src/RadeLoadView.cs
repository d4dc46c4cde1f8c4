/*
 * Raid loading screen: Awake enables the difficulty icon, writes each party member's level and
 * name into the slot given by their nIndex, and shows the boss name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 라데급 StageLoading에서 사용
/// </summary>
public class RadeLoadView : MonoBehaviour {
	// 난이도 아이콘 이미지
	public Transform TransLevelIcon;
	private Image[] LevelIcon = new Image[3];
	// 플레이어 위치
	public Transform[] TransPlayerPos = new Transform[4];
	// 레벨
	public Text[]   LevelText = new Text[4];
	// 유저 닉네임
	public Text[]   NameText = new Text[4];
	// 보스 이름
	public Text bossName;
	
	public void Awake()
	{
		for (int i = 0; i < TransLevelIcon.childCount; i++)
		{
			LevelIcon[i] = TransLevelIcon.GetChild(i).GetComponent<Image>();
		}

		// LevelIcon holds up to three children of TransLevelIcon; the difficulty value indexes
		// them directly.
		LevelIcon[(int)GlobalController.LevelOfDifficulty].enabled = true;

		int index = CharacterStorage.Current.nIndex;
		LevelText[index].text = CharacterStorage.Current.level.ToString();
		NameText[index].text = CharacterStorage.Current.name;

		foreach (var item in CharacterStorage.OtherCharacter)
		{
			index = item.Value.nIndex;
			
			LevelText[index].text = item.Value.level.ToString();
			NameText[index].text = item.Value.name;
		}

		// Raid stages are stored as negative numbers, so the stage is negated for this lookup.
		bossName.text = ChapterData.GetRadeBossName(-GlobalController.LoadStage);
	}
	
	public void OnDestroy()
	{
		TransLevelIcon = null;
		LevelIcon      = null;
		TransPlayerPos = null;
		LevelText      = null;
		NameText = null;
	}
}
