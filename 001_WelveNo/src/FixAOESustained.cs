/*
 * Provides a stationary area attacker that deals damage repeatedly for a set time. Init or OnInit
 * must first set the owning unit, faction and player. Attack then starts or extends the attack
 * window and plays the "Attack" effect. While the window is open, Update fires _TakeAttack every
 * dsc seconds. Each attack overlaps a circle of aoeRadius and hits shields first, then unshielded
 * units that no other shield protects.
 */
using UnityEngine;

public class FixAOESustained: MonoBehaviour,IBullet {
		
		protected float m_AttackTimer;
		protected float m_AttackCDTimer;
		protected AttackInfo m_Info;
		protected Unit m_Unit;
		protected int m_Faction;
		protected int m_PlayerId;
		/// <summary>
		/// One static buffer is shared by all instances; overlaps beyond 1024 colliders are
		/// dropped.
		/// </summary>
		static Collider2D[] __temp = new Collider2D[1024];
		
		Model model;
		
		protected TargetPick targetPick = new TargetPick();
        protected AttackUtils.AttackRangeFilter m_Filter = new AttackUtils.AttackRangeFilter();

		private float maxRenderSize = 1000;

		public virtual void OnNew(Model model, InfoBullet infoBullet, int faction) {
			this.model = model;
			this.m_Faction = faction;
			// Caps only the scale of the visual effect; the damage radius stays aoeRadius.
			maxRenderSize = infoBullet.param.GetFloat("maxRenderSize", maxRenderSize);
		}

		public virtual void OnFree() {
		}

		public virtual void Free() {
			OnFree();
		}

		public void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info) {
			m_Info = info;
			transform.position = p;
			this.m_Unit = fromUnit;
			this.m_Faction = fromUnit.faction;
			this.m_PlayerId = playerId;
		}
		
		public void Init(Unit fromUnit, int playerId) {
			// Clears the attack info; nothing ticks until Attack supplies new info, because
			// m_AttackTimer stays at zero until then.
			m_Info = null;
			this.m_Unit = fromUnit;
			this.m_Faction = fromUnit.faction;
			this.m_PlayerId = playerId;
		}

		public void Attack(AttackInfo info, float duration) {
			if (!m_Unit.isValid) return;
			
			m_Info = info;
			// While a window is running, a new call only swaps the info and resets the remaining
			// time to duration. The cooldown and effect carry on unchanged.
			if (m_AttackTimer > 0) {
				m_AttackTimer = duration;
				return;
			}
			m_Info = info;
			// The first hit lands one dsc after the window opens.
			m_AttackCDTimer = info.dsc;
			m_AttackTimer = duration;
			
			var effect = model.PlayEffect("Attack");
			if (effect != null) {
				float effectSize = info.aoeRadius;
				if (effectSize > maxRenderSize) {
					effectSize = maxRenderSize;
				}
				effect.transform.localScale = new Vector3(effectSize, effectSize, effectSize);
			}
		}
		
		void Update() {
			if (m_AttackTimer > 0) {
				m_AttackCDTimer -= Time.deltaTime;
				m_AttackTimer -= Time.deltaTime;
				if (m_AttackCDTimer < 0) {
					_TakeAttack();
					// Assigned rather than added, so overshoot past zero is lost and hits drift
					// slightly later on slow frames.
					m_AttackCDTimer = m_Info.dsc;
				}
				if (m_AttackTimer < 0) {
					// Zeroing the cooldown here is overwritten by the next Attack call, which sets
					// it to dsc again.
					m_AttackCDTimer = 0;
					model.StopEffect("Attack");
				}
			}
		}

		protected virtual void _TakeAttack() {
			m_Filter.Clear();
			targetPick.Clear();
			Vector2 pos = transform.position;
			// The enemy mask is looked up by player id here, not by the owning unit.
			int count = Physics2D.OverlapCircleNonAlloc(pos, m_Info.aoeRadius, __temp, LayerManager.GetLayer(this.m_PlayerId).oppUnitMask);
			for (int i = 0; i < count; ++i) {
				if (targetPick.From(__temp[i], pos)) {
					targetPick.ToShield();
					if(targetPick.shield != null) {
						if (m_Filter.Test(targetPick)) {
							m_Info.AttackOn(targetPick, transform.position, m_Unit, m_Faction);
						}
					}
				}
			}
			for (int i = 0; i < count; ++i) {
				if (targetPick.From(__temp[i], pos)) {
					targetPick.ToShield();
					if(targetPick.shield != null) continue;
					var u = targetPick.ownUnit;
					if (u.IsProjectByOtherShield()) continue;
					if (m_Filter.Test(targetPick)) {
						m_Info.AttackOn(targetPick, transform.position, m_Unit, m_Info.hitEffect, m_Faction);
					}
				}
			}
		}
	}
