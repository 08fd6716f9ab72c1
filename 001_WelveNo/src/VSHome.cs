/*
 * Three independent coroutines spawn AOE blasts around this unit forever, each waiting a random
 * 0.5 to 2 seconds between blasts.
 */
using UnityEngine;
using System.Collections;

public class VSHome : MonoBehaviour {
	// Use this for initialization
	void Start () {
		StartCoroutine (_ExplodeEffect ());
		StartCoroutine (_ExplodeEffect());
		StartCoroutine (_ExplodeEffect());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator _ExplodeEffect()
	{
		while(true)
		{
			yield return new WaitForSeconds (Random.Range (0.5f, 2f));
			var info = new AttackInfo ();
			// The integer form of Random.Range excludes its maximum, so the radius is 175 to 224.
			info.aoeRadius = Random.Range (175, 225);
			// The blast point is a random offset within the CircleCollider2D radius, raised by 100
			// on y.
			Vector3 position = transform.position + Random.insideUnitSphere * GetComponent<CircleCollider2D>().radius + new Vector3(0, 100f, 0);
			BulletManager.CreateAOE ("AOE", position.Z0 (), info, GetComponent<Unit>(), GetComponent<Unit>().faction, GetComponent<Unit>().playerId);
		}
	}
}
