/*
 * Daily quests tab. On Awake it creates five QuestEntity rows under questContainer, with rewards
 * of 10 to 14 Cash.
 */
using Talteno.UI;
using UnityEngine;
using UnityEngine.UI;

public class ProfileQuestsTab : UIOpenableElement {

	[SerializeField] QuestEntity questPrefab;
	[SerializeField] Transform questContainer;
	
	void Awake () {
		FillDailyQuests();
	}

	void FillDailyQuests() {
		for (var i = 0; i < 5; i++) {
			QuestEntity quest = Instantiate<QuestEntity>(questPrefab);
			// i=1 gives "11 <sprite name=Cash>" and a row not marked completed; rows 0, 2 and 4
			// are marked completed.
			quest.FillEntity("Defeat 50 enemies", (10 + i).ToString() + " <sprite name=Cash>", i % 2 == 0);
			quest.transform.SetParent(questContainer);
			quest.transform.localPosition = Vector3.zero;
			quest.transform.localScale = Vector3.one;
			quest.transform.localRotation = Quaternion.identity;
		}
	}

	public override void Open (bool immidiate = false) {
		base.Open(immidiate);
	}

}
