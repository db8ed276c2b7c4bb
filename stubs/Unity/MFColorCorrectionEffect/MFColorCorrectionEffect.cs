// Stand-in for MFColorCorrectionEffect (a third-party color correction image effect), for running without Unity.
using UnityEngine;

public class MFColorCorrectionEffect : MonoBehaviour { }
