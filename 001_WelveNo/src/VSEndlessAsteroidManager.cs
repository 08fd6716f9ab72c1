/*
 * Launches asteroids from two separate pools, each on its own coroutine after a random 0–3 second
 * start delay. Each loop picks a random starting index and scans its pool in a circle for the
 * first asteroid not in flight, then flies it. It then waits 5–12 seconds, and after that waits
 * until the launched asteroid's x passes 400. If every asteroid is busy, nothing launches that
 * round and only the timed wait applies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VSEndlessAsteroidManager : MonoBehaviour
{
    public VSEndlessAsteroid[] group1;
    public VSEndlessAsteroid[] group2;

    void Awake()
    {
        StartCoroutine(_Create1(Random.Range(0f, 3f)));
        StartCoroutine(_Create2(Random.Range(0f, 3f)));
    }

    private IEnumerator _Create2(float delay)
    {
        // _Create2 waits one extra frame before its delay, which _Create1 does not do.
        yield return null;
        yield return new WaitForSeconds(delay);

        while (true)
        {
            VSEndlessAsteroid last=null;

            int aIndex = Random.Range(0, group2.Length);
            for (int i = 0; i < group2.Length; i++)
            {
                // With 4 asteroids and aIndex 2, the scan order is 2, 3, 0, 1, so every slot is
                // checked once.
                int j = (aIndex + i) % group2.Length;
                if (!group2[j].inFly)
                {
                    last = group2[j];
                    group2[j].Fly();
                    break;
                }
            }

            yield return new WaitForSeconds(Random.Range(5f, 12f));

            if (last != null)
            {
                // The next launch from this pool waits on this asteroid's position, so the
                // coroutine stays here until that condition holds.
                yield return new WaitUntil(()=>last.transform.localPosition.x>400);
            }
        }
    }

    private IEnumerator _Create1(float delay)
    {
        yield return new WaitForSeconds(delay);

        while (true)
        {
            VSEndlessAsteroid last = null;

            int aIndex = Random.Range(0, group1.Length);
            for (int i = 0; i < group1.Length; i++)
            {
                int j = (aIndex + i) % group1.Length;
                if (!group1[j].inFly)
                {
                    last = group1[j];
                    group1[j].Fly();
                    break;
                }
            }

            yield return new WaitForSeconds(Random.Range(5f, 12f));

            if (last != null)
            {
                yield return new WaitUntil(() => last.transform.localPosition.x > 400);
            }
        }
    }
}
