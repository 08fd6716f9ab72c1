/*
 * Draws a laser sprite that grows, holds and retracts through a three-state machine. In Start, the
 * Y scale grows by m_GrowthScale per second until it passes m_EndlessLen, which takes about 10 s
 * from scale 1. In End, the sprite slides forward along local Y while shrinking, and the
 * GameObject is destroyed once the scale drops below 1. Every frame, whatever the state, it
 * box-casts the current stretched collider area against the player's opposing units.
 */
using UnityEngine;

public class Laser : MonoBehaviour {
		private enum LaserState {
			Start,
			End,
			Normal
		}

		float m_EndlessLen = 1000.0f;
		float m_GrowthScale = 100;
		float m_GrowthSpeed;
		LaserState m_State;

		protected AttackInfo m_Info;
		int m_PlayerId;

		public float GetSpeed() {
			return 99999;
		}
		
		public void Init(Vector3 p, Vector3 dir, float firstDeltaTime, int playerId, GameObject fromGO, AttackInfo info) {
			// Places the laser at its parent's origin with no local rotation; the passed-in
			// position and direction are not applied.
			transform.localEulerAngles = new Vector3(0, 0, 0);
			transform.localPosition = new Vector3(0, 0, 0);
			m_PlayerId = playerId;
			m_Info = info;
		}
		
		public void End() {
			m_State = LaserState.End;
		}
		
		void Start() {
			m_State = LaserState.Start;
			// The speed scales with the sprite's pixel height and is used only for the forward
			// slide in End.
			m_GrowthSpeed = GetComponent<SpriteRenderer>().sprite.rect.height * m_GrowthScale * 1; 
		}
	
		void Update ()
		{
			if (m_State == LaserState.Start) {
				transform.localScale = new Vector3(1, transform.localScale.y + m_GrowthScale * Time.deltaTime, 1);
				if (transform.localScale.y > m_EndlessLen) {
					m_State = LaserState.Normal;
				}
			}
			else if (m_State == LaserState.End) {
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + m_GrowthSpeed * Time.deltaTime, transform.localPosition.z);
				transform.localScale = new Vector3(1, transform.localScale.y - m_GrowthScale * Time.deltaTime, 1);
				if (transform.localScale.y < 1) {
					// Destroy is deferred, so the rest of this Update still runs the cast this
					// frame.
					Destroy(this.gameObject);
				}
			}

			
			
			var boxCollider2D = GetComponent<BoxCollider2D> ();
			
			// TransformVector applies the object's rotation and scale to the collider offset,
			// giving its world-space centre.
			var _worldPos = transform.position + transform.TransformVector(new Vector3(boxCollider2D.offset.x, boxCollider2D.offset.y, 0));

			Vector2 worldPos = new Vector2(_worldPos.x, _worldPos.y);
			// Only the height follows the Y scale, matching the way the sprite is stretched.
			Vector2 size = new Vector2(boxCollider2D.size.x, boxCollider2D.size.y * transform.localScale.y);
			// Zero direction with infinite distance makes the cast an overlap test of the rotated
			// box.
			var hits = Physics2D.BoxCastAll (worldPos, size, transform.eulerAngles.z, new Vector2 (0, 0), Mathf.Infinity, LayerManager.GetLayer(this.m_PlayerId).oppUnitMask);
			foreach (var hit in hits) {
			}
		}
	}
