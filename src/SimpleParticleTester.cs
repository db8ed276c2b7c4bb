/*
 * Spawns particle prefabs on demand from public methods. Each spawn goes at this object's position
 * plus an offset, rotated by this object's rotation combined with the prefab's own. The three
 * Skill01 variants share the first offset, while Skill02 and Skill04 each use their own.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SimpleParticleTester : MonoBehaviour
{

    //translation offset
    public Vector3 PositionOffset1 = new Vector3(0f, 0f, 0f);
    public Vector3 PositionOffset2 = new Vector3(0f, 0f, 0f);
    public Vector3 PositionOffset4 = new Vector3(0f, 0f, 0f);

    //rotation offset
    public Quaternion RotationOffset = Quaternion.Euler(0f, 0f, 0f);

    //particles prefabs
    public GameObject Skill01a;
    public GameObject Skill01b;
    public GameObject Skill01c;
    public GameObject Skill02;
    public GameObject Skill04;
    private Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void RunFX01a()
    {
        // The prefab's authored rotation is applied inside this object's frame, so it turns with
        // the object.
        Instantiate(Skill01a, transform.position + PositionOffset1, transform.rotation * Skill01a.transform.rotation);
    }

    public void RunFX01b()
    {
        Instantiate(Skill01b, transform.position + PositionOffset1, transform.rotation * Skill01b.transform.rotation);
    }

    public void RunFX01c()
    {
        Instantiate(Skill01c, transform.position + PositionOffset1, transform.rotation * Skill01c.transform.rotation);
    }

    public void RunFX02()
    {
        // Offsets are added in world space, so they do not rotate with the object.
        Instantiate(Skill02, transform.position + PositionOffset2, transform.rotation * Skill02.transform.rotation);
    }

    public void RunFX04()
    {
        Instantiate(Skill04, transform.position + PositionOffset4, transform.rotation * Skill04.transform.rotation);

    }
}
