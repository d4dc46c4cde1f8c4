using FenneVo;
using UnityEngine;

public partial class UI_Event
{
	/// <summary>
	/// The twin of ReplaceTrigger_EventKind for the detail rows: row i shows entry
	/// StandIndex + i - 1 of list_DisplayAchievementInfo (row 0 is skipped at the top), with its
	/// title, text, progress, the first three rewards of its post and its state. Progress kinds
	/// are AchievemenInfoManager's: 0 claimed, 1 claimable, 2 in progress, 3 claim sent.
	/// </summary>
	private void ReplaceTrigger_EventDetailsKind(int StandIndex)
	{
		for (int i = 0; i < this.nMaskInEventDetailsKindScollCount; i++)
		{
			int nListIndex = StandIndex + i - 1;
			if (nListIndex < 0)
			{
				continue;
			}
			bool bShow = nListIndex < this.list_DisplayAchievementInfo.Count;
			this.Image_EventDetailsKindBackGround[i].enabled = bShow;
			this.Text_EvnetDetailsKind_Title[i].enabled = bShow;
			this.Text_EvnetDetailsKind_Explication[i].enabled = bShow;
			this.Image_EvnetDetailsKindGage[i].enabled = bShow;
			this.Text_EvnetDetailsKind_Gage[i].enabled = bShow;
			this.Btn_Completion[i].interactable = false;
			this.Image_Completion[i].enabled = false;

			ClientPost[] posts = null;
			if (bShow)
			{
				stGetAchievementInfo info = this.list_DisplayAchievementInfo[nListIndex];
				this.Text_EvnetDetailsKind_Title[i].text = info.strTitle;
				this.Text_EvnetDetailsKind_Explication[i].text = info.strExplanation;
				// Cast to float so 3 of 10 gives 0.3, as the achievement screen does.
				this.EvnetDetailsKindBar[i].SetGauge((float)info.nMinCount / (float)info.nMaxCount, false, 0);
				this.Text_EvnetDetailsKind_Gage[i].text = info.nMinCount.ToString() + " / " + info.nMaxCount.ToString();
				// OnButtonUp sends a claim only for kind 1, so only that row's button is live.
				this.Btn_Completion[i].interactable = info.nProgressKind == 1;
				this.Image_Completion[i].enabled = info.nProgressKind == 0;
				posts = RewardPostData.GetPost(info.nPostUID);
			}

			for (int k = 0; k < 3; k++)
			{
				if (posts != null && k < posts.Length)
				{
					this.SetItemImage(ref this.soaItemIcon[i, k], posts[k].IconID, posts[k].Count, E_Rating.D, this.cPopupMgr, true);
				}
				else
				{
					this.soaItemIcon[i, k].SetItemIcon(this.GetZeroIcon(), this.GetZeroIcon(), -1, E_Rating.D, null);
				}
			}
		}
	}
}
