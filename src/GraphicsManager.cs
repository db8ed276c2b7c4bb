/*
 * When game settings report a quality change, sets Unity's quality level to it, except in the
 * editor.
 */
using UnityEngine;

public class GraphicsManager : Singleton<GraphicsManager> {

	// Use this for initialization
	void Start () {
		GameData.settings.OnQualityChanged += OnQualityChange;
	}

	void OnQualityChange(SettingsDataModel.QualitySettings qualitySettings){
		if(!Application.isEditor){
			QualitySettings.SetQualityLevel((int)qualitySettings);
		}
	}
}
