using RVO = Pathfinding.RVO;
using UnityEngine;
using System.Collections;

public class RVO2DAgentPlacer : MonoBehaviour {

	/** Number of agents to spawn. */
	public int agents = 100;

	public float ringSize = 100;

	/** Prefab to instantiate for each agent */
	public GameObject prefab;

	public float repathRate = 1.0f;

	public Vector3 goalOffset;

	public LayerMask mask;

	/** Use to convert angles from radians to degrees */
	const float rad2Deg = 360 / (Mathf.PI*2);
	
	IEnumerator Start () {

		/* Yield once to make sure +Start+ in RVOSimulator is executed first */
		yield return null;

		for (int i=0;i<agents;i++) {

			// Instantiate
			GameObject go = Object.Instantiate (prefab) as GameObject;

			// Convert to RVOAgent
			RVO2DPathAI agent = go.GetComponent<RVO2DPathAI>();
			
			if (agent == null) {
				Debug.LogError ("Prefab does not have an RVOExampleAgent component attached");
				yield break;
			}

			// Move to a child of this object to keep the Hierarchy clean
			go.transform.parent = transform;
			Vector3 pos;
			pos.x = 80.0f;
			pos.y = 10 * i;
			pos.z= 00.0f;

			go.transform.position = pos;

            agent.SetTarget(new Vector3(-80, 
				0.5f, 
				0.00f));
		}
	}

	public Color GetColor (float angle) {
		return HSVToRGB(angle*rad2Deg,0.8f,0.6f);
	}

    static Color HSVToRGB(float h, float s, float v)
    {
        float r = 0f;
        float g = 0f;
        float b = 0f;
        float chroma;
        float hi;
        float x;
        float m;

        chroma = s * v;
        hi = h / 60f;
        x = chroma * (1 - Mathf.Abs(hi % 2f - 1));

        if (hi < 1)
        {
            r = chroma;
            g = x;
        }
        else if (hi < 2)
        {
            r = x;
            g = chroma;
        }
        else if (hi < 3)
        {
            g = chroma;
            b = x;
        }
        else if (hi < 4)
        {
            g = x;
            b = chroma;
        }
        else if (hi < 5)
        {
            r = x;
            b = chroma;
        }
        else if (hi < 6)
        {
            r = chroma;
            b = x;
        }

        m = v - chroma;
        r += m;
        g += m;
        b += m;

        return new Color(r, g, b);
    }
}
