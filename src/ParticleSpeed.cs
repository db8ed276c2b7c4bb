using UnityEngine;

public class ParticleSpeed : MonoBehaviour
{
    private ParticleSystem ps;
    public float ParticleSpd = 1;
    // Start is called before the first frame update
    void Start()
    {
        ps = GetComponentInChildren<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame so ParticleSpd changes in the inspector take effect at once; 1 is
        // normal speed.
        var main = ps.main;
        main.simulationSpeed = ParticleSpd;
    }
}
