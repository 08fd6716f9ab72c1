/*
 * A pickup drop whose icon sways and pulses in place. Once pick names a collector, it flies toward
 * the collector with growing speed and destroys itself on arrival. Nothing moves while the game is
 * paused.
 */
using UnityEngine;

public class Item : MonoBehaviour {

	public Sprite billSprite;
	public Sprite moneySprite;
	public Sprite partSprite;

	public const float PICK_RADIUS_SCALE = 1.1f;		//	pick radius scale based on unit's bound radius
	public const float GAME_WIN_PICK_DIST = 600f;

	private ItemData m_ItemData;
	private GameObject m_Collector;
	private float m_MoveSpeed = 400f;
	private Transform m_Icon;
	private float m_Speed = 30f;

	private const float MOVE_SPEED_A = 800f;
	private const float END_DISTANCE_SQAURE = 400f;
	private const float RORATE_SPEED_A = 30f;

	public ItemData itemData
	{
		get
		{
			return m_ItemData;
		}
		set
		{
			// Uses m_Icon, which Awake looks up. Item types other than Part, Bill and Money leave
			// the current sprite as it is.
			m_ItemData = value;
			if (m_ItemData.type == ItemType.Part) {
				m_Icon.GetComponent<SpriteRenderer>().sprite = partSprite;
			}
			else if(m_ItemData.type == ItemType.Bill) {
                m_Icon.GetComponent<SpriteRenderer>().sprite = billSprite;
			}
			else if(m_ItemData.type == ItemType.Money) {
                m_Icon.GetComponent<SpriteRenderer>().sprite = moneySprite;
			}
		}
	}

	void Awake()
	{
		m_Collector = null;
		m_Icon = transform.Find("Icon");
	}

	void Update () {
		if (Common.pause) {
			return;
		}

		if (m_Collector != null) {
			// Arrival means coming within 1.1 times the collector's bound radius, so a radius of
			// 100 gives a cutoff of 110. The collector must carry a Unit component.
			float radius = m_Collector.GetComponent<Unit>().boundRadius * PICK_RADIUS_SCALE;
			Vector3 diff = m_Collector.transform.position - transform.position;
			if (diff.sqrMagnitude < radius * radius) {
				Destroy(gameObject);
			}
			else {
				diff.Normalize();
				transform.position += diff * m_MoveSpeed * Time.deltaTime;
				m_MoveSpeed += MOVE_SPEED_A * Time.deltaTime;
			}
		}

		float z = m_Icon.eulerAngles.z;
		z += m_Speed * Time.deltaTime;
		// The spin speed is pushed back whenever the angle lies between 0 and 180 and pushed
		// forward otherwise, so the icon swings to and fro around upright.
		m_Speed += ((z > 0) && (z < 180) ? -RORATE_SPEED_A : RORATE_SPEED_A) * Time.deltaTime;
		m_Icon.transform.eulerAngles = new Vector3(0.0f, 0.0f, z);
		float x;
		// x is the angle's distance from upright, so 350 degrees gives 10 and a scale of about
		// 1.11.
		if (z > 0 && z < 180)
		{
			x = z;
		}
		else if (z < 0) 
		{
			x = -z;
		}
		else
		{
			x = 360 - z;
		}
		float scale = 1.0f + x / 90;
		m_Icon.transform.localScale = new Vector3(scale, scale, 1.0f);
	}

	public void pick(GameObject who) {
		m_Collector = who;
	}

	public bool isPicked() {
		return m_Collector != null;
	}


}
