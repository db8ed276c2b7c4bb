/*
 * Holds a Seeker and a private method that cancels its current path request.
 */
using Pathfinding;
using UnityEngine;

public class NavmeshExperiments : MonoBehaviour {

    Seeker seeker;
	void Start () {
        

    }

	
	void Update () {
	
	}

    private void Seach()
    {
        seeker.CancelCurrentPathRequest(true);
    }
}
