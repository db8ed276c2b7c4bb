/*
 * Profile tab with two scroll lists, current and completed achievements, switched by two
 * selectable tabs. Awake wires the tabs and fills each list with fifteen generated rows. Open
 * scrolls both lists to the top and shows the current list. SelectAchievementsList keeps the tab
 * highlight and the visible list in step, so one of each is active.
 */
using Talteno.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ProfileAchievementsTab : UIOpenableElement
{
	enum AchievementType {
		Current,
		Completed
	};

	[SerializeField] AchievementEntity achivementPrefab;

	[SerializeField] SelectableTab achievementsSelector;
	[SerializeField] SelectableTab completedSelector;

	[SerializeField] ScrollRect achivementsScrollRect;
	[SerializeField] ScrollRect completedScrollRect;
	
	void Awake ()
	{
		achievementsSelector.OnClick += (btn) => { SelectAchievementsList(AchievementType.Current); };
		completedSelector.OnClick += (btn) => { SelectAchievementsList(AchievementType.Completed); };

		FillAchievements();
		FillCompletedAchievements();
	}

	private void FillAchievements() {
		if (achivementsScrollRect == null || achivementPrefab == null) {
			return;
		}

		// Row i gets points 10+i and a reward of the same number followed by the TextMeshPro
		// sprite tag Cash; i=3 gives "13" and "13 <sprite name=Cash>". Even rows have the
		// background on, so rows alternate.
		for (var i = 0; i < 15; i++) {
			AchievementEntity achivement = Instantiate<AchievementEntity>(achivementPrefab);
			achivement.SetAchievement("Defeat 50 enemies", (10 + i).ToString(), (10 + i).ToString() + " <sprite name=Cash>", i % 2 == 0);
			// SetParent keeps the world position by default, so local position, scale and rotation
			// are reset afterwards to seat the row in the content.
			achivement.transform.SetParent(achivementsScrollRect.content);
			achivement.transform.localPosition = Vector3.zero;
			achivement.transform.localScale = Vector3.one;
			achivement.transform.localRotation = Quaternion.identity;
		}
		// A vertical normalized position of 1 is the top of the list.
		achivementsScrollRect.verticalNormalizedPosition = 1;
	}

	private void FillCompletedAchievements() {
		if (completedScrollRect == null || achivementPrefab == null) {
			return;
		}

		for (var i = 0; i < 15; i++) {
			AchievementEntity achivement = Instantiate<AchievementEntity>(achivementPrefab);
			achivement.SetAchievement("Defeat 50 enemies", (10 + i).ToString(), (10 + i).ToString() + " <sprite name=Cash>", i % 2 == 0);
			achivement.transform.SetParent(completedScrollRect.content);
			achivement.transform.localPosition = Vector3.zero;
			achivement.transform.localScale = Vector3.one;
			achivement.transform.localRotation = Quaternion.identity;
		}
		completedScrollRect.verticalNormalizedPosition = 1;
	}

	public override void Open (bool immidiate = false) {
		base.Open(immidiate);
		// Reset on every open so a reopened tab does not keep its previous scroll offset.
		achivementsScrollRect.verticalNormalizedPosition = 1;
		completedScrollRect.verticalNormalizedPosition = 1;
		SelectAchievementsList(AchievementType.Current);
	}

	void SelectAchievementsList(AchievementType type) {
		switch (type) {
			case AchievementType.Current:
				achievementsSelector.selected = true;
				completedSelector.selected = false;
				achivementsScrollRect.gameObject.SetActive(true);
				completedScrollRect.gameObject.SetActive(false);
				break;

			case AchievementType.Completed:
				achievementsSelector.selected = false;
				completedSelector.selected = true;
				achivementsScrollRect.gameObject.SetActive(false);
				completedScrollRect.gameObject.SetActive(true);
				break;
		}
	}
}
