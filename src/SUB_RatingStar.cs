/*
 * Shows a rating as up to five child star images: every star is hidden first, then the first stars
 * are lit in order, or only the fifth star for the top rating.
 */
using FenneVo;
using UnityEngine;
using UnityEngine.UI;

public class SUB_RatingStar : MonoBehaviour
{
	private Image[] RatingStarImage = new Image[5];

	private void Awake()
	{
		for (int i = 0; i < base.transform.childCount; i++)
		{
			RatingStarImage[i] = base.transform.GetChild(i).GetComponent<Image>();
		}
	}

	public void SetRatingStar(E_Rating eRating)
	{
		for (int i = 0; i < 5; i++)
		{
			RatingStarImage[i].enabled = false;
		}
		if (eRating == E_Rating.None)
		{
			return;
		}
		if (eRating == E_Rating.S)
		{
			RatingStarImage[4].enabled = true;
			return;
		}
		// A rating whose enum value is n lights stars 0 through n, which is n + 1 stars.
		for (int j = 0; j < (int)(eRating + 1); j++)
		{
			RatingStarImage[j].enabled = true;
		}
	}

	public void OnDestroy()
	{
		for (int i = 0; i < RatingStarImage.Length; i++)
		{
			if (RatingStarImage[i] != null)
			{
				RatingStarImage[i].sprite = null;
			}
		}
		RatingStarImage = null;
	}
}
