/*
 * Makes a background light pulse on its own schedule: after each enable it waits a random 0.2 to
 * 2.2 seconds, then starts the Animator at a random speed and drifts its scale between 0.7 and
 * 1.3.
 */
using UnityEngine;

public class VSUnitBGLight : MonoBehaviour
{
    private bool begin;
    private float destScale;

    void OnEnable()
    {
        Invoke("_Start", Random.Range(0.2f, 2.2f));
    }
    void _Start()
    {
        begin = true;
        GetComponent<Animator>().SetBool("Begin", true);
        GetComponent<Animator>().SetFloat("Speed", Random.Range(0.3f, 0.5f));
        destScale = Random.Range(0.7f, 1.3f);
    }
    void OnDisable()
    {
        // Cancels a start that is still pending, so a quick disable and enable does not queue two
        // starts.
        CancelInvoke("_Start");
    }
    void Update()
    {
        if (begin)
        {
            float scale = transform.localScale.x;
            // A new target is picked once the scale is within 0.01 of the old one; at 0.1 per
            // scaled second, going from 1.0 to 1.3 takes 3 seconds.
            if (Mathf.Abs(destScale - scale) < 0.01f)
            {
                destScale = Random.Range(0.7f, 1.3f);
            }
            scale = Mathf.MoveTowards(scale, destScale, Time.deltaTime * 0.1f);
            transform.localScale = new Vector3(scale, scale, 1);
        }
    }

}
