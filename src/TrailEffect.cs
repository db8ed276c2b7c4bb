/*
 * Turns a trail renderer's emission on for a set number of seconds when an activation targets this
 * effect's side, and keeps it off otherwise.
 */
using System.Collections;
using UnityEngine;

[RequireComponent (typeof (TrailRenderer))]
public class TrailEffect : MonoBehaviour {

	public enum TrailSideType
	{
		Left = 1,
		Right = 2,
		Both = 3
	}

	[SerializeField] private TrailSideType side;
	
	private TrailRenderer _trailRenderer;
	private TrailRenderer trailRenderer
    {
		get 
		{
			if (_trailRenderer == null)
            {
				_trailRenderer =  GetComponent<TrailRenderer>();
				// Runs only on first access, which is in Awake through Deactivate, so the material
				// copy and the emitting reset happen before any activation.
				_material = new Material(_trailRenderer.material);
				_trailRenderer.material = _material;

				trailRenderer.emitting = false;
			}
			return _trailRenderer;
		} 
	}
	private Material _material;
	
	private WaitForSeconds waitForSeconds;
	
	void Awake () 
	{
		Deactivate();
	}
	
	public void Activate(TrailData data) 
	{
		// A Left effect reacts to Left or Both data and ignores Right.
		if (data.side == side || data.side == TrailSideType.Both) 
		{
			waitForSeconds = new WaitForSeconds(data.seconds);
			// Stopping the running routine first makes a new activation restart the timer, so an
			// older routine cannot cut it short.
			StopAllCoroutines();
			StartCoroutine(ActivateRoutine());
		}	
	}
	
	public void Deactivate() 
	{
		trailRenderer.emitting = false;
	}
	
	private IEnumerator ActivateRoutine()
    {
		trailRenderer.emitting = true;
		yield return waitForSeconds;
		Deactivate();
	}
}
