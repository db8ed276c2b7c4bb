/*
 * Holds a color correction effect field and defines no behavior of its own.
 */
using UnityEngine;

public class CameraGraphicsSetter : MonoBehaviour {

	MFColorCorrectionEffect colorCorrection;
}
