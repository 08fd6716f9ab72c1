/*
 * Shows a network warning icon once trouble has built up over one unscaled second. A disconnect or
 * failed login fills the timer three times as fast, about a third of a second, while pending
 * requests take a full second.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipsIconNetProblem : MonoBehaviour
{
    public GameObject icon;

    private float timer = 0.0f;

    void Awake()
    {
        icon.SetActive(false);
    }

    void Update()
    {
        if (!GameClient.isConnectionOK || !GameClient.isLoginOK)
        {
            timer += 3.0f * Time.unscaledDeltaTime;
        }
        else if (GameClient.isInWaiting)
        {
            timer += Time.unscaledDeltaTime;
        }
        else
        {
            timer = 0.0f;
        }
        if (timer > 1.0f)
        {
            icon.SetActive(true);
        }
        else
        {
            icon.SetActive(false);
        }
    }
}
