/*
 * Profile portraits tab. PortraitEnity shows a character image loaded from Resources by ID.
 * ProfilePortraitsTab fills the avatars list with thirty entries drawn at random from seven IDs,
 * and its two tabs switch between the avatars and emotes lists. Open scrolls both lists to the top
 * and shows avatars.
 */
using Talteno.UI;
using UnityEngine;
using UnityEngine.UI;

public class PortraitEnity : MonoBehaviour
{
	[SerializeField] Image image;
	[SerializeField] Image border;

	public void FillEnity(string imageID) {
		// If no sprite exists under this path, Resources.Load returns null and the image gets no
		// sprite.
		image.sprite = Resources.Load<Sprite>("Images/Characters/" + imageID);
	}
}

public class ProfilePortraitsTab : UIOpenableElement {

	enum PortaitCategoryType {
		Avatars,
		Emotes
	}

	[SerializeField] SelectableTab avatarsSelector;
	[SerializeField] SelectableTab emotesSelector;

	[SerializeField] PortraitEnity portraitEnity;
	[SerializeField] ScrollRect avatarsScrollRect;
	[SerializeField] ScrollRect emotesScrollRect;

	/// <summary>
	/// Each ID must match a sprite name under Images/Characters for its portrait to show.
	/// </summary>
	string[] debugProfiles = new string[] {"Acab", "Chudy", "Gangsta", "Ninja", "Randy", "Rodrigo", "Wrestler"};

	void Awake () {
		avatarsSelector.OnClick += (btn) => {SelectPortraitCategory(PortaitCategoryType.Avatars); };
		emotesSelector.OnClick += (btn) => {SelectPortraitCategory(PortaitCategoryType.Emotes); };
		Fill();
	}

	void Fill() {
		if (avatarsScrollRect == null || portraitEnity == null) {
			return;
		}

		// Thirty picks from seven IDs with replacement, so repeated portraits are expected.
		for (var i = 0; i < 30; i++) {
			var profile = debugProfiles[UnityEngine.Random.Range(0, debugProfiles.Length)];
			var avatar = Instantiate<PortraitEnity>(portraitEnity);
			avatar.FillEnity(profile);
			// SetParent keeps the world position, so the local transform is reset to seat the
			// entry in the content.
			avatar.transform.SetParent(avatarsScrollRect.content);
			avatar.transform.localPosition = Vector3.zero;
			avatar.transform.localScale = Vector3.one;
			avatar.transform.localRotation = Quaternion.identity;
		}
		avatarsScrollRect.verticalNormalizedPosition = 1;
		// The emotes list receives no entries here; only its scroll position is set.
		emotesScrollRect.verticalNormalizedPosition = 1;
	}

	void SelectPortraitCategory(PortaitCategoryType type) {
		switch (type) {
			case PortaitCategoryType.Avatars:
				avatarsSelector.selected = true;
				emotesSelector.selected = false;
				avatarsScrollRect.gameObject.SetActive(true);
				emotesScrollRect.gameObject.SetActive(false);
				break;

			case PortaitCategoryType.Emotes:
				avatarsSelector.selected = false;
				emotesSelector.selected = true;
				avatarsScrollRect.gameObject.SetActive(false);
				emotesScrollRect.gameObject.SetActive(true);
				break;
		}
	}

	public override void Open(bool immidiate = false) {
		base.Open(immidiate);
		avatarsScrollRect.verticalNormalizedPosition = 1;
		emotesScrollRect.verticalNormalizedPosition = 1;
		// Every open returns to the avatars category.
		SelectPortraitCategory(PortaitCategoryType.Avatars);
	}
}
