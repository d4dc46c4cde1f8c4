/*
 * Shows a list of obtained items as rows of cards and flips them open one after another. Awake
 * collects the card viewers. Init then sizes the rows in SetRect, sets the row count, lays out the
 * cards with Replace and starts OpenCard. screenTouch stays active during this, so a tap calls
 * OnScreenTouch and opens all remaining cards at once. Viewer i shows content i + (StandIndex - 1)
 * * lineCout, a mapping that Replace, Init and OnScreenTouch share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.zalronix.p2;
using FenneVo;
using UnityEngine;
using UnityEngine.UI;

public class Pop_ObtainItem : UI_Root
{
	public RectTransform scrollRect;

	public SoaScrollView scrollView;

	public Text descript;

	public GameObject screenTouch;

	public Sprite[] rating;

	private List<OneMessage.CommenContent> contents;

	private SoaCardViewer[] cardViewers;

	/// <summary>
	/// Cards per row, set by SetRect: the item count when there are 5 or fewer items, otherwise 5.
	/// </summary>
	private int lineCout;

	/// <summary>
	/// How many cards OpenCard has begun to open; OnScreenTouch carries on from there.
	/// </summary>
	private int animateCount;

	protected override void Awake()
	{
		MyGameObject = base.gameObject;
		MyTransform = base.transform;
		scrollView.Replace = ReplaceTrigger;
		cardViewers = scrollView.GetComponentsInChildren<SoaCardViewer>();
		SetActive(active: true);
	}

	public override void SetActive(bool active)
	{
		if (active)
		{
			if ((bool)(Component)PopupMgr.Instance)
			{
				MyTransform.SetParent(PopupMgr.Instance.transform);
				MyTransform.localScale = Vector2.one;
				MyTransform.position = new Vector2(0f, -9f);
				PopupMgr.Instance.SetSiblingIndex(MyTransform);
				OpenSoundPlay();
			}
			else
			{
				GlobalController.Instance.SetSubLayerChild(MyTransform);
				MyTransform.localScale = Vector2.one;
				MyTransform.localPosition = Vector2.zero;
			}
			screenTouch.SetActive(value: true);
		}
		else
		{
			contents = null;
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public override void OnBackPressed()
	{
		if ((bool)(Component)PopupMgr.Instance)
		{
			PopupMgr.Instance.ShowPopup(E_UI_Index.OBTAINITEM, bShow: false);
		}
		else
		{
			SetActive(active: false);
		}
	}

	public void Init(string text, IconMgr iconMgr, List<OneMessage.CommenContent> contents)
	{
		descript.text = text;
		for (int i = 0; i < cardViewers.Length; i++)
		{
			cardViewers[i].SetIconMgr(iconMgr);
			cardViewers[i].Init(GlobalController.mainFont, rating);
			cardViewers[i].SetState(SoaCardViewer.State.Hide);
		}
		this.contents = contents;
		SetRect();
		// Rows needed, rounded up: 12 items at 5 per row give 3 rows.
		int maxItemCount = Mathf.CeilToInt((float)contents.Count / (float)lineCout);
		scrollView.SetMaxItemCount(maxItemCount);
		Replace();
		for (int j = 0; j < cardViewers.Length; j++)
		{
			int num = j + (scrollView.StandIndex - 1) * lineCout;
			if (num < 0)
			{
				continue;
			}
			if (num >= contents.Count)
			{
				break;
			}
			cardViewers[j].SetState(SoaCardViewer.State.Appear);
		}
		// Started by name so that OnScreenTouch can stop it with StopCoroutine("OpenCard"), which
		// only stops coroutines started by string.
		StartCoroutine("OpenCard");
	}

	private IEnumerator OpenCard()
	{
		yield return new WaitForSeconds(0.5f);
		int cnt = 0;
		while (cnt < contents.Count)
		{
			animateCount++;
			// The first two rows open at viewer cnt + lineCout, one row below the top. After that,
			// each new row scrolls the view down by one row and sets the bottom viewer row to
			// Appear. Card cnt then opens in viewer 2 * lineCout + cnt % lineCout, so at 5 per row
			// cards 12 and 17 both open in viewer 12.
			int num = lineCout * 2;
			if (cnt >= num)
			{
				if (cnt % lineCout == 0)
				{
					scrollView.AutoScroll(scrollView.StandIndex + 1);
					// Only as many viewers as there are cards left are set to Appear.
					for (int i = 0; i < lineCout && contents.Count >= animateCount + i; i++)
					{
						cardViewers[i + lineCout * 2].SetState(SoaCardViewer.State.Appear);
					}
				}
				num = cnt % lineCout + num;
			}
			else
			{
				num = cnt + lineCout;
			}
			cardViewers[num].SetState(SoaCardViewer.State.Open);
			yield return new WaitForSeconds(0.15f);
			cnt++;
		}
		screenTouch.SetActive(value: false);
	}

	private void SetRect()
	{
		int count = contents.Count;
		if (count <= 5)
		{
			lineCout = count;
			// A single row halves both the scroll view size and the height of the visible rect.
			scrollView.AutoSort(lineCout, 260f);
			scrollView.SetViewSize(scrollRect.sizeDelta.y / 2f);
			scrollRect.sizeDelta = new Vector2(scrollRect.sizeDelta.x, scrollRect.sizeDelta.y / 2f);
		}
		else
		{
			lineCout = 5;
		}
	}

	private void ReplaceTrigger(int standIndex)
	{
		Replace();
	}

	public void Replace()
	{
		for (int i = 0; i < cardViewers.Length; i++)
		{
			int num = i + (scrollView.StandIndex - 1) * lineCout;
			if (num < 0 || num >= contents.Count)
			{
				cardViewers[i].SetIcon(null);
				cardViewers[i].SetState(SoaCardViewer.State.Hide);
			}
			else
			{
				cardViewers[i].SetIcon(contents[num]);
				cardViewers[i].SetState(SoaCardViewer.State.Show);
			}
		}
	}

	public void OnButtonUP()
	{
		OnBackPressed();
	}

	public void OnScreenTouch()
	{
		screenTouch.SetActive(value: false);
		StopCoroutine("OpenCard");
		// Starts at the first viewer whose card OpenCard had not yet reached.
		for (int i = animateCount - (scrollView.StandIndex - 1) * lineCout; i < cardViewers.Length; i++)
		{
			int num = i + (scrollView.StandIndex - 1) * lineCout;
			if (num < 0)
			{
				continue;
			}
			if (num >= contents.Count)
			{
				break;
			}
			cardViewers[i].SetState(SoaCardViewer.State.Open);
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}
}
