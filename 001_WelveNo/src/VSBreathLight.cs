/*
 * Holds a cycle length plus min and max values; VSButtonState switches it on and off.
 */
using UnityEngine;

public class VSBreathLight : MonoBehaviour
{
    public float circle = 3;
    public float min = 0.5f;
    public float max = 0.8f;
    void OnEnable()
    {
        Update();
    }
    void Update()
    {

    }
}
