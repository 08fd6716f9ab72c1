/*
 * Shake sets a timer on the single live instance. LateUpdate then offsets the camera randomly
 * around its origin, with a radius that shrinks linearly to zero, and finally restores the origin.
 */
using UnityEngine;

/// <summary>
///     战斗镜头: 爆炸时震动, 震动围绕初始位置衰减
/// </summary>
public class BattleCamera : MonoBehaviour
{
    public float shakeDuration = 0.3f;
    public float shakeDistance = 20f;

    /// <summary>
    /// The most recent Awake wins; OnDestroy clears it only if it still points here.
    /// </summary>
    private static BattleCamera _instance;
    private Vector3 _originPosition;
    private float _shakeTimer;

    public static void Shake()
    {
        if (_instance != null)
        {
            _instance._shakeTimer = _instance.shakeDuration;
        }
    }

    /// <summary>
    /// Use this to move the camera, since a shake always returns to _originPosition.
    /// </summary>
    public void InitPosition(Vector3 position)
    {
        _originPosition = position;
        transform.position = position;
    }

    void Awake()
    {
        _instance = this;
        _originPosition = transform.position;
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    void LateUpdate()
    {
        if (_shakeTimer <= 0)
        {
            return;
        }

        _shakeTimer -= Time.deltaTime;
        if (_shakeTimer > 0)
        {
            // With a duration of 0.3 and a distance of 20, the offset can reach 20 at the start
            // and at most 10 when 0.15 remains.
            Vector2 offset = Random.insideUnitCircle * shakeDistance * (_shakeTimer / shakeDuration);
            transform.position = _originPosition + new Vector3(offset.x, offset.y, 0);
        }
        else
        {
            transform.position = _originPosition;
        }
    }
}
