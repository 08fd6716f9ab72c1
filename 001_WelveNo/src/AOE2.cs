/*
 * Plays a one-shot area attack whose visual is an "Attack" effect rather than a scaled sprite.
 * OnNew reads the shake flag and an optional render cap from the bullet parameters. OnInit places
 * the object, scales the effect by aoeRadius clamped to that cap, and starts two coroutines. The
 * first frees the object after the effect's play duration, or after 0.25 seconds when no effect is
 * returned. The second runs the same two-pass damage step as AOE after 0.15 seconds, hitting
 * shields first and then units no other shield covers.
 */
using UnityEngine;
using System.Collections;


public class AOE2 : MonoBehaviour, IBullet
{
    public bool shake = false;
	public float effectDuration = 0;

    /// <summary>
    /// This caps only the drawn size. The damage cast still uses the full aoeRadius. OnNew can
    /// replace the value through the "maxRenderSize" parameter.
    /// </summary>
    float maxRenderSize = 1000; 
	protected float m_EffectTimer;
	protected AttackInfo m_Info;
	protected Unit m_Unit;
	protected int m_Faction;
	protected int m_PlayerId;
    protected TargetPick targetPick = new TargetPick();
    protected AttackUtils.AttackRangeFilter m_Filter = new AttackUtils.AttackRangeFilter();

	Model model;

	public virtual void OnFree()
	{
		
	}
	public virtual void Free()
	{
 		OnFree();
        model.Free();
		BulletManager.Free(gameObject);
	}
    public virtual void OnNew(Model model, InfoBullet infoBullet, int faction)
    {
        this.model = model;
        m_Faction = faction;

        shake = infoBullet.param.GetBool("shake", false);
        maxRenderSize = infoBullet.param.GetFloat("maxRenderSize", maxRenderSize);
    }

	public void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        m_Info = info;
		
		transform.position = p;

        m_EffectTimer = effectDuration;
        m_Unit = fromUnit;
        m_PlayerId = playerId;

        Effect eff = model.PlayEffect("Attack");
        if(eff != null)
        {
            float size = info.aoeRadius;
            // For example, with the default cap of 1000, a radius of 1500 draws the effect at
            // scale 1000, while a radius of 300 draws it at 300.
            if(size> maxRenderSize)
            {
                size = maxRenderSize;
            }
            // The scale here equals the radius and is applied on all three axes, unlike AOE, which
            // scales by the diameter.
            eff.transform.localScale = new Vector3(size, size, size);
            StartCoroutine(_DelayFree(eff.GetPlayDuration()));
        }
        else
        {
            // With no effect, the 0.25-second fallback still comes after the 0.15-second attack
            // delay, so the damage pass runs before Free.
            StartCoroutine(_DelayFree(0.25f));
        }
        StartCoroutine(_DelayAttack());
        VSAudioPlayer.Play(VSAudio.EffectAOE, 1f);
	}

    IEnumerator _DelayFree(float time)
    {
        yield return new WaitForSeconds(time);
        Free();
    }


    protected const float TAKE_ATTACK_DELAY = 0.15f;
    protected virtual void _TakeAttack()
    {
        m_Filter.Clear();
        targetPick.Clear();
        // A zero-direction cast tests only the circle, restricted to units of the side opposing
        // this player.
        RaycastHit2D[] hit = Physics2D.CircleCastAll(transform.position, m_Info.aoeRadius, Vector2.zero, Mathf.Infinity, LayerManager.GetLayer(m_PlayerId).oppUnitMask);
        for (int i = 0, iend = hit.Length; i < iend; ++i)
        {
            if (!targetPick.From(ref hit[i]))
                continue;
            // 隔列攻擊
            targetPick.ToShield();
            if (targetPick.shield != null)
            {
                if (m_Filter.Test(targetPick))
                {
                    m_Info.AttackOn(targetPick, transform.position, m_Unit, m_Faction);
                }
            }
        }
        // Shield hits were handled in the loop above. Here they are skipped, along with units that
        // another shield covers.
        for (int i = 0, iend = hit.Length; i < iend; ++i)
        {
            if (!targetPick.From(ref hit[i]))
                continue;
            // 隔列攻擊
            targetPick.ToShield();
            if (targetPick.shield != null)
            {
                continue;
            }
            // 隔列攻擊
            var tempu = targetPick.ownUnit;
            if (tempu.IsProjectByOtherShield())
                continue;
            if (m_Filter.Test(targetPick))
            {
                m_Info.AttackOn(targetPick, transform.position, m_Unit, m_Faction);
            }
        }
    }

    IEnumerator _DelayAttack()
    {
        yield return new WaitForSeconds(TAKE_ATTACK_DELAY);
        _TakeAttack();
    }
}
