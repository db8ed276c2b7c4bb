/*
 * Estimates speed each frame from displacement over deltaTime, and plays the footstep clip when
 * FootStep is called only if that speed exceeds 0.5 units per second.
 */
using UnityEngine;

public class FootSteps : MonoBehaviour
{
	private Vector3 m_lastPosition;
	private float m_speed;

	void Update()
	{
		m_speed = Vector3.Magnitude(transform.position - m_lastPosition) / Time.deltaTime;
		m_lastPosition = transform.position;
	}


	public void FootStep()
	{
		if (m_speed > .5f)
		{
			AudioManager.Instance.PlaySFXGUI(SoundLibrary.GetClip(SoundLibraryKey.FootStep));
		}
	}

}
