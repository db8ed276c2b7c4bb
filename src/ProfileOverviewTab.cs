/*
 * Profile overview tab. It sets a title dropdown to the stored selection index and logs the chosen
 * option's text whenever the selection changes.
 */
using Talteno.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ProfileOverviewTab : UIOpenableElement {
	[SerializeField] UIProfileStat profileStatPrefab;
	[SerializeField] TMP_Dropdown titleDropDown;

	int m_seletcedTitle;

	void Awake () {
		InitDropDown();
	}

	void InitDropDown() {
		if (titleDropDown == null) {
			return;
		}
		// Assigned before the listener is added, so this initial value is not logged.
		titleDropDown.value = m_seletcedTitle;
		titleDropDown.onValueChanged.AddListener(OnDropDownValueChanged);
	}

	void InitStats() {
		
	}

	void OnDropDownValueChanged(int index) {
		Logger.Log(titleDropDown.options[index].text);
	}

	public override void Open (bool immidiate = false) {
		base.Open(immidiate);
	}

}
