/*
 * Resets Unity's global time scale to normal speed whenever this component is enabled.
 */
using UnityEngine;

public class TimeScaleRecover : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }

    void OnEnable()
    {   
        Time.timeScale = 1;
    }
}
