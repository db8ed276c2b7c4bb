/*
 * Forwards JSON trail commands to every TrailEffect under this object, and collects them again
 * when the character model finishes loading so that effects on the new model are included.
 */
using UnityEngine;

public class TrailEffectHandler : MonoBehaviour {

	private TrailRenderer[] m_trailRenderers;
	
    private TrailEffect[] m_trailEffects;

	private TrailData trailData;

	private void Start()
    {
		this.GetComponent<CharacterNetworkObject>().OnModelLoaded += OnModelLoaded;
		m_trailEffects =  GetComponentsInChildren<TrailEffect>();
	}

	private void OnModelLoaded()
    {
		m_trailEffects = GetComponentsInChildren<TrailEffect>();
	}

    public void ActivateTrail(string data)
    {
		trailData = null;
		try
		{
			// JsonUtility reads the enum as its number, so {"side":2,"seconds":0.5} targets Right
			// for half a second; on a parse failure trailData stays null and the method returns.
			trailData = JsonUtility.FromJson<TrailData>(data);
		}
		catch(System.Exception ex)
		{
			Logger.LogError("TrailData json format broken. It should look like {\"side\":2,\"seconds\":0.5} ). \t\n" + ex.Message);
		}
	
		if (m_trailEffects == null || trailData == null)
			return;
		for (int i = 0; i < m_trailEffects.Length; i++) 
		{
			m_trailEffects[i].Activate(trailData);
		}
	}
}
