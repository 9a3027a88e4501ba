/*
 * Displays one league row. OnPositionChanged receives the row index and reads that league from the
 * open DivisionResultsPopup, or else from the ranking window. Fill then writes the league's icon,
 * localized name, bonus texts and active or inactive styling. Refresh replays the last index so
 * the row can be redrawn after its data changes.
 */
namespace GUI
{
	using UnityEngine;
	using System;
	using UnityEngine.UI;

	public class DivisionElement : MonoBehaviour, IBarrelChanged
	{
		//UI
		public Image divisionImage;
		public Text divisionNameText;
		public Text divisionBonusText;
		public Text divisionBonusPercent;
		public Image playerAvatar;
		public Animator divisionAnimator;
		public AnimationEventWrapper animationEventWrapper;

		//Attributes
		public int leagueId;

		//UI Attributes
		public Image background;
		public Image arrow;
		public Text divisionBonusLabel;

		public Sprite bgActive;
		public Sprite bgInactive;
		public Sprite arrowActive;
		public Sprite arrowInactive;
		public Material defaultBackgroundMaterial;

		//Attributes
		int lastPosition;

		RankingWindow rankingWindow;

		public void Refresh()
		{
			OnPositionChanged(lastPosition);
		}

		/// <summary>
		/// The current league is matched by order in the results popup but by id against
		/// LeaguesManager in the ranking window; when the ranking window shows another ranking
		/// type, the row is left unfilled.
		/// </summary>
		public void OnPositionChanged(int i)
		{
			lastPosition = i;

			if (Singleton<WindowManager>.Get.Current() is DivisionResultsPopup)
			{
				DivisionResultsPopup divisionResultsPopup = (Singleton<WindowManager>.Get.Current() as DivisionResultsPopup);
				Fill(divisionResultsPopup.divisions[i], divisionResultsPopup.currentLeagueOrder == divisionResultsPopup.divisions[i].order);
			}
			else
			{
				if (rankingWindow == null)
				{
					rankingWindow = MainScreenWindow.Get.RankingWindow;
				}

				if (rankingWindow.CurrentRankingType == RankingType.Divisions)
				{
					Fill(rankingWindow.divisions[i], Singleton<LeaguesManager>.Get.CurrentLeagueModel().id == rankingWindow.divisions[i].id);
				}
			}
		}

		public void Fill(LeagueModel leagueModel, bool currentLeague)
		{
			divisionImage.sprite = Resources.Load<Sprite>(leagueModel.icon);
			divisionNameText.text = L.Loc(leagueModel.name);
			// Bonus is a fraction: 0.15 becomes 15, and Math.Round rounds halves to even, so 0.125
			// becomes 12.
			divisionBonusText.text = leagueModel.bonus != 0 ? L.Loc("league_bonus_desc", "%_amount", ((int)Math.Round(100d * leagueModel.bonus)).ToString()) : L.Loc("league_bonus_none");
			divisionBonusPercent.text = string.Format("+{0}%", (int)Math.Round(100d * leagueModel.bonus));
			divisionBonusPercent.transform.parent.gameObject.SetActive(leagueModel.bonus != 0);

			if (currentLeague)
			{
				FacebookManager.Get.SetMyAvatar(playerAvatar);
			}

			// Only the material chosen here persists, since the sprite is reassigned below from
			// currentLeague alone.
			if ((background.sprite != null) == currentLeague)
			{
				background.material = null;
				background.sprite = bgActive;
			}
			else
			{
				background.material = defaultBackgroundMaterial;
				background.sprite = bgInactive;
			}
			background.sprite = currentLeague ? bgActive : bgInactive;
			arrow.sprite = currentLeague ? arrowActive : arrowInactive;
			ColorController colorController = GlobalManager.instance.colorController;
			divisionBonusLabel.color = currentLeague ? colorController.greenSlotColor : colorController.darkBlueColor;
			playerAvatar.transform.parent.gameObject.SetActive(currentLeague);

			// The arrow is hidden on the row matching the model's last division.
			arrow.gameObject.SetActive(leagueModel.id != Singleton<Model>.Get.lastDivision.id);

			this.leagueId = leagueModel.id;
		}
	} 
}
