/*
 * Fires a shot that flies toward a target point, then holds there as a pulsing damage zone and
 * ends by spawning a stronger area blast. Update drives it all from one timer, m_Timer, which
 * restarts at zero on arrival. Sprite scale and alpha are animated from that timer. Movement runs
 * until arrival. Every dsc seconds a circle cast hits shields first, then unshielded units, at the
 * radius computed that frame. About 3.15 s after arrival the final AOE is created and the object
 * is freed.
 */
using UnityEngine;

public class BulletIon : Bullet {
		protected AttackInfo m_Info;
		protected float m_Angle;
		
		public string aoeName = "AOE";
		
		Vector3 m_DestPos;
		bool m_Arrive = false;
		float m_Timer;
		
		protected AttackInfo m_AOEInfo = new AttackInfo();
		
		protected float m_DestroyTimer = 0;
		float m_AttackCDTimer = 0;
		/// <summary>
		/// Static, so every BulletIon shares this buffer; its contents are valid only until the
		/// next cast from any instance.
		/// </summary>
		static RaycastHit2D[] _hits = new RaycastHit2D[Const.CAST_HIT_CACHE_COUNT];
		SpriteRenderer sprite;
		ParticleSystem ps;

		AttackUtils.AttackRangeFilter m_Filter = new AttackUtils.AttackRangeFilter();
		
		/// <summary>
		/// Serves both as the starting sprite scale (20% of aoeRadius) and as the depth of the
		/// alpha pulse.
		/// </summary>
		private const float startRadiusScale = 0.2f;
        private int baseAttack;
        private Color orignColor;
        private SkillAttackDown skillAttackDown;

        public override void OnNew(Model model, InfoBullet infoBullet, int faction)
        {
			base.OnNew(model, infoBullet, faction);

			sprite = GetComponentInChildren<SpriteRenderer>();
			ps = GetComponentInChildren<ParticleSystem>();

			orignColor = sprite.color;
		}

		public override void OnInit(Vector3 p, Vector3 dir, Unit fromUnit,
			int playerId, AttackInfo info) {
			base.OnInit(p, dir, fromUnit, playerId, info);
			
			// The ramp in Update writes m_Info.attack, so it needs a private copy rather than the
			// caller's info.
			m_Info = info.Copy();
			// Taken from the copy before any ramp, so the final blast uses the base values:
			// aoeRadius 2 becomes 3, attack 10 becomes 20.
			m_AOEInfo = m_Info.Copy();
		    baseAttack = m_Info.attack;
            m_AOEInfo.aoeEffect = aoeName;
			m_AOEInfo.aoeRadius *= 1.5f;
			m_AOEInfo.attack *= 2;

		    // A null result stays null through the cast, and _TakeAttack then skips the AttackDown
		    // buff.
		    skillAttackDown = (SkillAttackDown)fromUnit.skillList.Get("AttackDown");
			
			m_Angle = VSUtils.DirToAngle(direction);
			if (info.targetLocked) {
				m_DestPos = info.targetLocked.position;
			}
			else {
				// Adds up to 5% random spread to the range; bulletDistance 10 lands between 9.5
				// and 10.5.
				m_DestPos = p + m_Info.bulletDistance * Random.Range(0.95f, 1.05f) * dir;
			}
			transform.localScale = Vector3.one;
			sprite.transform.localScale = new Vector3(startRadiusScale * info.aoeRadius, startRadiusScale * info.aoeRadius, startRadiusScale * info.aoeRadius);
			ps.transform.localScale = new Vector3(info.aoeRadius, info.aoeRadius, info.aoeRadius);
			ps.Play();
			
			// The first hit comes one dsc after launch, not on the first frame.
			m_AttackCDTimer = m_Info.dsc;
			
			m_Timer = 0;
			m_Arrive = false;
					
			VSAudioPlayer.Play(VSAudio.FireIon);
		}

		public override void SelfDestory() {
			ps.Stop();
			Free();
		}

		void Update () {
			if(Common.pause) {
				return;
			}
			if (collided) {
				return;
			}
			
			m_Timer += Time.deltaTime;
			
			int count;
			// Works only in the 2 s to 3.15 s window after arrival. count = ceil((t-2)/0.5), so
			// t=2.1 gives 1, t=2.6 gives 2 and t=3.1 gives 3; base attack 10 becomes 15, 20, 25.
			if(m_Arrive && m_Timer < 0.15f + 3f && m_Timer > 2f) {
				count = Mathf.CeilToInt((m_Timer - 2) / 0.5f);
                m_Info.attack = Mathf.CeilToInt(baseAttack * (1 + 0.5f * count)); //+ 50% 50% 50%
			}
			
			float radius = 0;
			
			
		    // Radius and sprite scale by phase. In flight, the sprite grows from 0.2 to 1 times
		    // aoeRadius over 0.5 s, then pulses between 90% and 100% every 0.5 s. After arrival
		    // the same pulse holds until 2 s; from 2 s to 3.15 s the area shrinks to 75% with a
		    // faster pulse.
		    if (m_Arrive)
		    {
		        if (m_Timer < 0.15f + 3f)
		        {
		            if (m_Timer > 2f)
		            {
		                // Runs from 0 to 1 over the 1.15 s between 2 s and 3.15 s.
		                var phase = (m_Timer - 2) / (0.15f + 3f - 2f);
		                radius = m_Info.aoeRadius * Mathf.Lerp(1, 0.75f, phase);

		                // PingPong over 0.1 divided by 0.1 gives a 0-1-0 wave every 0.2 s, so the
		                // sprite swells up to 7.5% above the attack radius.
		                phase = Mathf.PingPong(m_Timer - 0.5f, 0.1f) / 0.1f;
		                var helpRadius = radius * (1 + 0.075f * phase);
		                sprite.transform.localScale = new Vector3(helpRadius, helpRadius, helpRadius);
		            }
		            else
		            {
		                radius = m_Info.aoeRadius;

		                var phase = Mathf.PingPong(m_Timer - 0.5f, 0.25f) / 0.25f;
		                var helpRadius = radius * (1 - 0.1f * phase);
		                sprite.transform.localScale = new Vector3(helpRadius, helpRadius, helpRadius);
		            }
		        }
		    }
		    else if (m_Timer < 0.5f)
		    {
		        var phase = m_Timer / 0.5f;

		        radius = m_Info.aoeRadius * Mathf.Lerp(startRadiusScale, 1, phase);
		        sprite.transform.localScale = new Vector3(radius, radius, radius);
		    }
		    else
		    {
		        radius = m_Info.aoeRadius;

		        var phase = Mathf.PingPong(m_Timer - 0.5f, 0.25f) / 0.25f;
		        var helpRadius = radius * (1 - 0.1f * phase);
		        sprite.transform.localScale = new Vector3(helpRadius, helpRadius, helpRadius);
		    }

		    // Alpha follows the same phases: a fade-in from 50% to full over the first 0.5 s, then
		    // a dip to 80% and back over a 2 s cycle, and the original alpha once the final shrink
		    // starts.
		    if (m_Arrive)
		    {
		        if (m_Timer < 0.15f + 3f)
		        {
		            if (m_Timer > 2f)
		            {
		                var phase = (m_Timer - 2f) / (0.15f + 3f - 2f);
		                sprite.color = sprite.color.Alpha( orignColor.a);
		            }
		            else
		            {
		                var phase = Mathf.PingPong(m_Timer - 0.5f, 1);
		                var helpColor = (1 - startRadiusScale * phase) * orignColor.a;
		                sprite.color = sprite.color.Alpha(helpColor);
		            }
		        }
		    }
		    else if (m_Timer < 0.5f)
		    {              
		        var phase = m_Timer / 0.5f;
		        var helpColor = Mathf.Lerp(0.5f, 1, phase) * orignColor.a;
                sprite.color = sprite.color.Alpha(helpColor);
		    }
		    else
		    {
                var phase = Mathf.PingPong(m_Timer - 0.5f, 1);
                var helpColor = (1 - startRadiusScale * phase) * orignColor.a;
                sprite.color = sprite.color.Alpha(helpColor);  
            }
			
			if (!m_Arrive) {
				//move toward m_DestPos
				Vector3 destDir = m_DestPos - transform.position;
				destDir.z = 0;
				// Keeps moving while the target is still ahead along the current heading and
				// farther than one tenth of a second of travel; at speed 20 it stops within 2
				// units. Squared lengths avoid a square root.
				if (Vector3.Dot(destDir, direction) > 0 && (transform.position - m_DestPos).sqrMagnitude >= speed * speed * 0.1f * 0.1f) {
					VSUtils.RotateToDir(destDir, ref m_Angle, rotateSpeed);
						direction = VSUtils.AngleToDir(m_Angle);
						direction.z = 0;
						
					float d = Time.deltaTime * speed;
					transform.position += direction * d;
					}
				else {
					// Arrival also needs at least 1 s of flight. Resetting the timer makes every
					// later phase count from the moment of arrival.
					if (m_Timer > 1) {
						m_Arrive = true;
						m_Timer = 0;
					}
				}
			}
			
			if (m_Arrive) {
				// Spin speed rises linearly from 0 to 180 degrees per second over the hold,
				// opposite to the in-flight spin.
				if (m_Timer < 0.15f + 3f) {
					float phase = m_Timer / (0.15f + 3f);
					float rotation = Mathf.Lerp(0, 180, phase);
					sprite.transform.Rotate(new Vector3(0, 0, rotation * Time.deltaTime));
				}
			}
			else {
				//quickly rotate the aoe 180/s
				float rotation = -180;
				sprite.transform.Rotate(new Vector3(0, 0, rotation * Time.deltaTime));
			}
			
			//destroy self
			if(m_Arrive && m_Timer > 0.15f + 3f) {
				// Setting collided makes any later Update return at once, so the AOE is created
				// only one time.
				collided = true;
				BulletManager.CreateAOE(aoeName, transform.position, m_AOEInfo, myUnit, faction, playerId);
				Free();
				return;
			}
			
			//attack
			m_AttackCDTimer -= Time.deltaTime;
			if (m_AttackCDTimer < 0) {
				// Adding dsc instead of assigning it keeps the average hit rate steady despite
				// frame overshoot. Hits use this frame's radius, so the zone hits at its shrinking
				// size.
				m_AttackCDTimer += m_Info.dsc;
				_TakeAttack(transform.position, radius);
			}
		}
		
		/// <summary>
		/// The cast has zero direction, so it acts as a circle overlap at pos. The filter and
		/// targetPick are cleared once per tick, and both passes share them.
		/// </summary>
		void _TakeAttack(Vector3 pos, float r) {
			m_Filter.Clear();
			targetPick.Clear();
			int count = Physics2D.CircleCastNonAlloc(pos, r, Vector2.zero, _hits, float.PositiveInfinity, LayerManager.GetLayer(myUnit).oppUnitMask);
			for (int i = 0; i < count; ++i) {
				if (targetPick.From(ref _hits[i])) {
					targetPick.ToShield();
					if(targetPick.shield != null) {
						// This is the unit that owns the hit shield; it gets the AttackDown buff
						// unless it already has one by that name.
						var u = targetPick.ownUnit;
						if (m_Filter.Test(targetPick)) {
							m_Info.AttackOn(targetPick, transform.position, myUnit, faction);
				        
				            if (skillAttackDown != null && u.buffList.Get(skillAttackDown.name) == null)
				            {
				                Buff.CreateAndAdd(u, skillAttackDown, "AttackDown");
				            }
						}
					}
				}
			}
			for (int i = 0; i < count; ++i) {
				if (targetPick.From(ref _hits[i])) {
					targetPick.ToShield();
					if(targetPick.shield != null) continue;
					var u = targetPick.ownUnit;
					// Units covered by another unit's shield are skipped, because the first pass
					// already hit those shields.
					if (u.IsProjectByOtherShield()) continue;
					if (m_Filter.Test(targetPick)) {
						m_Info.AttackOn(targetPick, transform.position, myUnit, faction);
				        
				        if (skillAttackDown != null && u.buffList.Get(skillAttackDown.name) == null)
				        {
				            Buff.CreateAndAdd<BuffAttackDown>(u, skillAttackDown, "AttackDown");
				        }
				    }
				}
			}
		}
	}
