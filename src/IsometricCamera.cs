using UnityEngine;

/// <summary>
/// On the main camera: keeps offset from its target every frame and shakes on demand.
/// </summary>
public class IsometricCamera : MonoBehaviour
{
    public Vector3 offset = new Vector3(-10, 14, -10);

    private Transform _target;
    private float _shakeIntensity;
    private float _shakeTime;
    private float _shakeLeft;

    public void SetTarget(Transform target)
    {
        _target = target;
    }

    /// <summary>
    /// Shakes by up to intensity/10 units, fading to rest over time seconds.
    /// </summary>
    public void ShakeCamera(float intensity, float time)
    {
        _shakeIntensity = intensity;
        _shakeTime = time;
        _shakeLeft = time;
    }

    void LateUpdate()
    {
        if (_target == null) return;
        Vector3 position = _target.position + offset;
        if (_shakeLeft > 0)
        {
            _shakeLeft -= Time.deltaTime;
            position = position + Random.insideUnitSphere * (_shakeIntensity * 0.1f * Mathf.Clamp01(_shakeLeft / _shakeTime));
        }
        transform.position = position;
    }
}
