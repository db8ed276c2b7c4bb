/*
 * Keeps one canvas object alive across scene loads and publishes it in the static Instance, so
 * Show and Hide work from anywhere once Awake has run.
 */
using UnityEngine;
using TMPro;

public class InitCanvas : MonoBehaviour
{
    public static InitCanvas Instance;

    void Awake()
    {
        DontDestroyOnLoad(this);
        Instance = this;
    }

    public static void Show() { Instance.gameObject.SetActive(true); }
    public static void Hide() { Instance.gameObject.SetActive(false); }
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
}
