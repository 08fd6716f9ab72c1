/*
 * Runs a healing beam from its owner to one target. OnNew builds a one-unit-tall quad mesh and
 * creates the two endpoint effects. Init sets the owner, heal rate and range. Link adds a
 * MedicLink buff to the target and starts a 0.5 s growth phase. Each frame Update re-raycasts to
 * the target, aims and stretches the quad from owner to hit point, and places the effects at both
 * ends. Healing happens only after growth ends. A lost line of sight or an invalid target calls
 * EndLink, which cancels the buff and stops the effects.
 */
using UnityEngine;

public class MedicLink : MonoBehaviour,IBullet {
		public Unit target { get; protected set; }
		protected int hpRecoverPerSec;
		
		
		protected Unit m_myUnit;
		protected bool m_InLink = false;

		TargetPick _targetPick = new TargetPick();
		
		/// <summary>
		/// Also false once the target is gone or invalid, even if m_InLink has not yet been cleared
		/// by Update.
		/// </summary>
		public bool inLink {
			get {
				return m_InLink && target != null && target.isValid;
			}
		}

		/// <summary>
		/// m_InMedic is refreshed by each full _TakeLink and is true only while the target is below
		/// max hp.
		/// </summary>
		public bool inMedic {
			get {
				return m_InLink && m_InMedic && target != null && target.isValid;
			}
		}

		protected bool m_InMedic = false;
		
		protected float m_GrowthTimer = 0;
		/// <summary>
		/// Link overwrites this with 0.5 before every growth phase.
		/// </summary>
		protected float m_GrowthTime = 0.25f;
		
		protected Vector3[] m_Vertices;
		protected Vector2[] m_UV;
		protected Color[] m_Colors;
		protected float m_SpeedAdd = 0.0f;

        protected float width = 64;

		protected HitLance2Effect m_HitEffect2;
		protected HitLance2Effect m_HitEffect1;
		
		protected string hitEffectType = "MedicLink";
		
		public virtual void OnFree() { }

		public virtual void Free() {
			OnFree();
		}

		protected MeshRenderer _renderer;
		protected MeshFilter _filter;
		
			protected int _faction;
		protected Vector3 _orginScale;

		private float _dscTimer = 0;

		/// <summary>
		/// Heal interval in seconds; each tick heals half of hpRecoverPerSec.
		/// </summary>
		private const float dsc = 0.5f;

		private float distance;

		private string infoHitEffect;
		private Color _color;
		private RaycastHit2D[] __tempHits = new RaycastHit2D[Const.CAST_HIT_CACHE_COUNT];

		public virtual void OnNew(Model model, InfoBullet infoBullet, int faction) {
			_faction = faction;
			// Defaults to 0 here; Init raises it to the fire distance if that is larger.
			distance = infoBullet.param.GetFloat("distance", 0);
			infoHitEffect = model.infoModel.param.GetStr("hitEffect", string.Empty);
			width = model.infoModel.param.GetFloat("width", 0);
			
			_filter = gameObject.GetComponent<MeshFilter>();
			_renderer = gameObject.GetComponent<MeshRenderer>();

			// MeshFilter.mesh returns this filter's own mesh instance, so changing its colors
			// later does not affect other objects.
			Mesh mesh = _filter.mesh;
			
			_renderer.sortingLayerName = "Flyer";
			_renderer.sortingOrder = -10;
			
			_color = Common.factions[_faction].focusColor;
			
			// Both endpoint effects start far away and are moved into place by Update once a link
			// exists.
			m_HitEffect2 = EffectManager.CreateEffect<HitLance2Effect>("Hit", infoHitEffect , _color
                , Common.factions[_faction].style , Const.FAR_AWAY);
			m_HitEffect2.SortOrder(_renderer, 1);
			m_HitEffect1 = EffectManager.CreateEffect<HitLance2Effect>("Hit", infoHitEffect, _color
                , Common.factions[_faction].style, Const.FAR_AWAY);
			m_HitEffect1.SortOrder(_renderer, 1);
			
			int[] indices = new int[6];
			
			m_Vertices = new Vector3[4];
			m_Colors = new Color[4];
			m_UV = new Vector2[4];
			
			// The quad spans the width across X and 0 to 1 along Y, so scaling Y by the length
			// stretches it from the origin along transform.up.
			m_Vertices[0] = new Vector3(-width / 2, 0, 0);
			m_Vertices[1] = new Vector3(width / 2, 0, 0);
			m_Vertices[2] = new Vector3(-width / 2, 1, 0);
			m_Vertices[3] = new Vector3(width / 2, 1, 0);
			
			m_Colors[0] = _color;
			m_Colors[1] = _color;
			m_Colors[2] = _color;
			m_Colors[3] = _color;
			
			// Two triangles, (0,3,1) and (0,2,3), cover the quad.
			indices[0] = 0;
			indices[1] = 3;
			indices[2] = 1;
			indices[3] = 0;
			indices[4] = 2;
			indices[5] = 3;
			
			mesh.vertices = m_Vertices;
			mesh.triangles = indices;
			mesh.uv = m_UV;
			mesh.colors = m_Colors;
			
			// Stays hidden until Link succeeds.
			_renderer.enabled = false;

			m_InLink = false;
			target = null;
			m_GrowthTimer = 0;
		}

		public virtual void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo attackInfo) {
		}

		public virtual void Init(Unit fromUnit, int hpRecoverPerSec, float fireDistance) {
			_orginScale = transform.localScale;

			m_myUnit = fromUnit;
			// Uses the larger of the configured distance and the caller's fire distance.
			if (fireDistance > this.distance) {
				this.distance = fireDistance;
			}
			this.hpRecoverPerSec = hpRecoverPerSec;
		}
		
// Update is called once per frame
		public virtual void Update() {
			if(Common.pause) {
				return;
			}
			if (!m_InLink) {
				return;
			}
			
			if (target == null || !target.isValid) {
				if (m_InLink) {
					EndLink();
				}
				return;
			}
			
			
			if (m_GrowthTimer > 0) {
// 在增长
				if (_TakeLink(true)) {
					// The beam starts 0.75 owner radii out from the owner's centre and ends 0.25
					// target radii past the hit point. With distance 10, owner radius 2 and target
					// radius 4, it starts 1.5 out and len is 10-1.5+1 = 9.5.
					Vector3 dir = (Vector3)_targetPick.point - m_myUnit.position;
					dir.z = 0;
					transform.up = dir;
					var pos = m_myUnit.position + dir.normalized * m_myUnit.boundRadius * 0.75f;
					transform.position = pos;
					var len = dir.magnitude - m_myUnit.boundRadius * 0.75f + _targetPick.ownUnit.boundRadius * 0.25f;
					dir.Normalize();
					if (m_HitEffect1 != null) {
						m_HitEffect1.transform.position = pos;
					}
					if (m_HitEffect2 != null) {
						m_HitEffect2.transform.position = pos + dir * len;
					}
					// Goes from 0 to 1 as the timer counts down from 0.5; with 0.25 s left, growth
					// is 0.5.
					float growth = Mathf.Lerp(0, 1, (m_GrowthTime - m_GrowthTimer) / m_GrowthTime);
					_OnUpdateMesh(growth, len);
					
					m_GrowthTimer -= Time.deltaTime;
					if (m_GrowthTimer <= 0) {
						m_GrowthTimer = 0;
					}
				}
				else {
// 断开
					EndLink();
				}
			}
			else {
// 已和单位连接
				if (_TakeLink()) {
					Vector3 dir = ((Vector3)_targetPick.point - m_myUnit.position);
					dir.z = 0;
					transform.up = dir;
					var pos = m_myUnit.position + dir.normalized * m_myUnit.boundRadius * 0.75f;
					transform.position = pos;
					var len = dir.magnitude - m_myUnit.boundRadius * 0.75f + _targetPick.ownUnit.boundRadius * 0.25f;
					dir.Normalize();
					if (m_HitEffect1 != null) {
						m_HitEffect1.transform.position = pos;
					}
					if (m_HitEffect2 != null) {
						m_HitEffect2.transform.position = pos + dir * len;
					}
					// -1 tells _OnUpdateMesh to use full width.
					_OnUpdateMesh(-1, len);
				}
				else {
// 断开
					EndLink();
				}
			}


		}
		
		protected virtual void _OnUpdateMesh(float growth, float length) {
			// With growth at 1 the alpha is reset to full each frame. On the first growth frame
			// growth is 0, so the width is zero and the colors keep their previous alpha.
			if (growth < 0) growth = 1;
			transform.localScale = new Vector3(growth * _orginScale.x, length * _orginScale.y, 1);
			
			if (growth > 0) {
				m_Colors[0] = _color.Alpha(growth);
				m_Colors[1] = _color.Alpha(growth);
				m_Colors[2] = _color.Alpha(growth);
				m_Colors[3] = _color.Alpha(growth);
				_filter.mesh.colors = m_Colors;
			}
		}
		
		/// <summary>
		/// Can run on an already-ended link, since each step checks its own state. The buff is
		/// cancelled only on a target that is still valid.
		/// </summary>
		public virtual void EndLink() {
			m_InLink = false;
			if (_renderer != null) {
				_renderer.enabled = false;
			}
			if (target != null) {
				if (target.isValid) {
					target.buffList.CancelBuff("MedicLink");
				}
				target = null;
			}
			_dscTimer = 0;
			if(m_HitEffect2) {
				m_HitEffect2.Stop();
			}
			if(m_HitEffect1) {
				m_HitEffect1.Stop();
			}
		}

		public bool Link(Unit t) {
			target = t;
			// If the buff cannot be created the link is refused; EndLink clears target again.
			var buffMedicLink = Buff.Create<BuffMedicLink>(target, null, "MedicLink");
			if (buffMedicLink != null) {
				buffMedicLink.medicUnit = m_myUnit;
				Buff.InitAndAdd(buffMedicLink, target, null);
			}
			else {
				EndLink();
				return false;
			}

			// The growth timer and growth duration are both set to 0.5 s. Because _dscTimer is 0,
			// the first heal comes on the first full _TakeLink after growth.
			m_GrowthTimer = m_GrowthTime = .5f;
			m_InLink = true;
			m_InMedic = false;
			_dscTimer = 0;
			// If there is no line of sight at the start, EndLink removes the buff just added.
			if (!_TakeLink(true)) {
				EndLink();
				return false;
			}
			
			if(m_HitEffect2) {
				m_HitEffect2.Play();
			}
			if(m_HitEffect1) {
				m_HitEffect1.Play();
			}
			
			_renderer.enabled = true;
			return true;
		}

		public bool _TakeLink(bool testOnly = false) {
			Vector3 dir = target.position - m_myUnit.position;
			dir.z = 0;
			// Raycasts from owner toward target within range using the target's unit mask. It
			// stops at the first hit that IsTarget_OnlyMain accepts, and that hit leaves
			// _targetPick true.
			var count = Physics2D.RaycastNonAlloc(m_myUnit.position, dir, __tempHits, distance, LayerManager.GetLayer(target).unitMask);
			_targetPick.Clear();
			for (var i = 0; i < count; ++i) {
				if (_targetPick.IsTarget_OnlyMain(target, ref __tempHits[i])) {
					break;
				}
			}
			// Test mode, used during growth and by Link, checks the line of sight only, with no
			// timer or healing.
			if (testOnly) {
				if (_targetPick) {
					return true;
				}
				return false;
			}

			_dscTimer -= Time.deltaTime;
			if (_targetPick) {
				if (_dscTimer <= 0) {
// recover target hp
					if (target.curHp < target.hp) {
						// The cast to int truncates: a rate of 25 heals 12 per tick. The overflow
						// is clamped, so with curHp 95, hp 100 and v 12, curHp becomes 100 and the
						// popup shows 5.
						var v = (int) (this.hpRecoverPerSec * dsc);
						target.curHp += v;
						if (target.curHp > target.hp) {
							v -= (target.curHp - target.hp);
							target.curHp = target.hp;
						}
						if (v > 0) {
							BattleTextPopManager.DrawAddHp(v, target.faction, _targetPick.point, false, target.boundRadius);
						}
					}
					// Adding dsc keeps the heal cadence even when a frame overshoots the tick.
					_dscTimer += dsc;
				}
				m_InMedic = target.curHp < target.hp;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// The endpoint effects belong to this object and are freed with it.
		/// </summary>
		void OnDestroy() {
			if (m_HitEffect1 != null) {
				m_HitEffect1.Free();
			}
			m_HitEffect1 = null;
			if (m_HitEffect2 != null) {
				m_HitEffect2.Free();
			}
			m_HitEffect2 = null;
		}

		/// <summary>
		/// Enabling or disabling the object always starts it from an unlinked state.
		/// </summary>
		void OnEnable() {
			EndLink();
		}
		
		void OnDisable() {
			EndLink();
		}
	}
