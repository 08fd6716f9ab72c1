/*
 * Draws an impulse beam that widens toward an appointed target during a growth phase and narrows
 * during a disappear phase, with a hit effect kept at its far end. OnNew reads config, creates the
 * hit effect and builds a unit quad; Init stores the weapon, and OnInit records scale, layer and
 * owner and sets the effect timing. Attack picks the target, starts the growth timer and schedules
 * damage for half of playDuration. Update then drives the two timers in turn, and _EnterDisappear
 * switches phases and tells the weapon to hold rotation. OnNew must run before OnInit, which uses
 * m_HitEffect, and Init must set the weapon before any phase switch.
 */
using UnityEngine;
using System.Collections;
using Pathfinding;

public class AppointImpulse : MonoBehaviour, IBullet {
    protected Unit m_Target;
    protected AttackInfo m_Info;

    private float infoDistance;
    private string infoHitEffect;
    /// <summary>
    /// The last measured beam length, reused when a pick fails and throughout the disappear phase.
    /// </summary>
    private float lastAttackDistance;

    protected Unit m_myUnit;
    /// <summary>
    /// The growth timer counts down from m_GrowthTime, then the disappear timer counts down from
    /// fireRotateStopCD.
    /// </summary>
    protected float m_GrowthTimer;
    protected float m_DisappearTimer;
    protected Vector3[] m_Vertices;
    protected Vector2[] m_UV;
    public float width = 32f;

    protected float _dscTimer;
    protected float playDuration;

    protected HitImpulseEffect m_HitEffect;
    protected int m_Faction;
    protected Material material;
    protected float m_GrowthTime = 0.5f;
    protected float fireRotateStopCD = 0.2f;

    protected MeshRenderer _renderer;
    protected MeshFilter _filter;

    protected Vector3 _orginScale;

    private TargetPick _targetPick = new TargetPick();

    private Weapon weapon;

    public virtual void OnFree() {
    }

    public virtual void Free() {
        OnFree();
    }

    public virtual void OnNew(Model model, InfoBullet infoBullet, int faction) {
        m_Faction = faction;
        infoDistance = infoBullet.param.GetFloat("distance", 0f);
        width = model.infoModel.param.GetFloat("width", 0f);
        float infobulletWidth = infoBullet.param.GetFloat("width", -1);
        if (infobulletWidth > 0) {
            width = infobulletWidth;
        }
        infoHitEffect = model.infoModel.param.GetStr("hitEffect", string.Empty);
        playDuration = infoBullet.param.GetFloat("playDuration", 0f);
        fireRotateStopCD = infoBullet.param.GetFloat("weaponFireRotateStopCD", 0f);
        // The two phases together last playDuration. For example, a playDuration of 1.0 with a
        // stop of 0.3 gives growth 0.7 and disappear 0.3.
        m_GrowthTime = playDuration - fireRotateStopCD;
        _renderer = GetComponent<MeshRenderer>();
        _filter = GetComponent<MeshFilter>();

        Mesh mesh = _filter.mesh;
        _renderer.sortingLayerName = "Flyer";

        _renderer.sortingOrder = -10;

        Color color = model.color;

        // The hit effect is created once per bullet, reused by every attack and freed in
        // OnDestroy.
        m_HitEffect = EffectManager.CreateEffect<HitImpulseEffect>("Hit", infoHitEffect, color, Common.factions[m_Faction].style);

        m_HitEffect.SortOrder(_renderer, 1);

        int[] triangles = new int[6];
        m_Vertices = new Vector3[4];
        Color[] colors = new Color[4];
        m_UV = new Vector2[4];

        m_UV[0] = new Vector2(0, 0);
        m_UV[1] = new Vector2(1, 0);
        m_UV[2] = new Vector2(0, 1);
        m_UV[3] = new Vector2(1, 1);

        // All four corners share the model colour, and the UVs map the whole texture once.
        colors[0] = color;
        colors[1] = color;
        colors[2] = color;
        colors[3] = color;

        // Same geometry as the other beams: centred on x, running y 0 to 1, so localScale.y sets
        // the length.
        m_Vertices[0] = new Vector3(-width / 2, 0, 0);
        m_Vertices[1] = new Vector3(width / 2, 0, 0);
        m_Vertices[2] = new Vector3(-width / 2, 1, 0);
        m_Vertices[3] = new Vector3(width / 2, 1, 0);

        triangles[0] = 0; triangles[1] = 3; triangles[2] = 1;
        triangles[3] = 0; triangles[4] = 2; triangles[5] = 3;

        mesh.vertices = m_Vertices;
        mesh.triangles = triangles;
        mesh.uv = m_UV;
        mesh.colors = colors;
        _renderer.enabled = false;
        // Both timers are cleared, so Update draws nothing until Attack starts growth.
        m_GrowthTimer = 0f;
        m_DisappearTimer = 0f;
        m_Target = null;
    }

    public void Init(Unit fromUnit, Weapon weapon) {
        this.weapon = weapon;
        OnInit(Vector3.zero, Vector3.zero, fromUnit, -1, null);
    }

    public virtual void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info) {
        _orginScale = transform.localScale;
        gameObject.layer = LayerManager.GetLayer(fromUnit).flyerLayer;
        m_myUnit = fromUnit;
        // The hit effect's first phase lasts 75% of growth, and its second lasts the rotate-stop
        // time.
        m_HitEffect.SetTime(m_GrowthTime * 0.75f, fireRotateStopCD);
    }

    /// <summary>
    /// growth (0 to 1) scales the width and length scales the height, both relative to the resting
    /// scale.
    /// </summary>
    protected virtual void _OnUpdateMesh(float growth, float length) {
        transform.localScale = new Vector3(growth * _orginScale.x, length * _orginScale.y, 1f);
    }

    void OnEnable() {
        // Clearing on enable and disable keeps a pooled bullet from resuming a half-finished beam;
        // the null checks in _EndAttack cover calls before OnNew.
        _EndAttack();
    }

    void OnDisable() {
        _EndAttack();
    }

    protected virtual void Update() {
        if (Common.pause) {
            return;
        }
        if (m_GrowthTimer < 0 && m_DisappearTimer < 0) {
            return;
        }
        // The growth timer counts down, so this applies only after more than half of growth has
        // passed; a target lost earlier still lets the beam keep growing.
        if (m_GrowthTimer > 0f && m_GrowthTimer < m_GrowthTime * 0.5f) {
            if (m_Target == null || !m_Target.isValid) {
                _EnterDisappear();
            }
        }

        Mesh mesh = _filter.mesh;

        Vector3 normal = transform.up;
        // The aim direction is flattened to the XY plane so the end-point offset stays 2D.
        normal.z = 0;
        if (m_GrowthTimer > 0) {
            // Width rises from 0 to 1 over growth; with m_GrowthTime 0.7 and timer 0.35, alpha is
            // 0.5.
            float alpha = Mathf.Clamp01((m_GrowthTime - m_GrowthTimer) / m_GrowthTime);

            // The range comes straight from m_Info.bulletDistance, with no fallback to the
            // configured distance.
            _targetPick.PickAppointed(m_Target, transform.position, normal, m_Info.bulletDistance);

            m_GrowthTimer -= Time.deltaTime;
            if (_targetPick.picked) {
                Vector3 dirwp = (Vector3)_targetPick.point - transform.position;
                m_HitEffect.transform.position = _targetPick.point;
                dirwp.z = 0;
                lastAttackDistance = dirwp.magnitude;
                _OnUpdateMesh(alpha, lastAttackDistance);
                if (m_GrowthTimer <= 0) {
                    _EnterDisappear();
                }
            } else {
                m_HitEffect.transform.position = transform.position + normal * lastAttackDistance;
                _OnUpdateMesh(alpha, lastAttackDistance);
                _EnterDisappear();
            }
        } else if (m_DisappearTimer > 0) {
            // Width falls from 1 to 0 over playDuration - m_GrowthTime, which equals
            // fireRotateStopCD; with 0.3 and timer 0.15, alpha is 0.5.
            float alpha = Mathf.Clamp01((m_DisappearTimer) / (playDuration - m_GrowthTime));
            m_HitEffect.transform.position = transform.position + normal * lastAttackDistance;
            _OnUpdateMesh(alpha, lastAttackDistance);
            m_DisappearTimer -= Time.deltaTime;
            if (m_DisappearTimer <= 0) {
                m_DisappearTimer = 0;
                _EndAttack();
            }
        }
    }

    /// <summary>
    /// Does nothing if owner or target is invalid. If the pick fails, the target is cleared and
    /// growth never starts.
    /// </summary>
    public void Attack(Unit fromUnit, Unit t, AttackInfo info) {
        if (!m_myUnit.isValid || !t.isValid) {
            return;
        }

        Vector3 normal = transform.up;

        m_Faction = fromUnit.faction;

        _targetPick.PickAppointed(t, transform.position, normal, info.bulletDistance);
        m_Target = t;
        m_Info = info;
        if (_targetPick.picked) {
            m_GrowthTimer = m_GrowthTime;
            _renderer.enabled = true;
            Vector3 dirwp = (Vector3)_targetPick.point - transform.position;
            dirwp.z = 0;
            lastAttackDistance = dirwp.magnitude;
            // Width starts at scale 1 until the first Update applies the growth alpha.
            transform.localScale = new Vector3(1f, lastAttackDistance * _orginScale.y, 1);

            m_HitEffect.Play();
        } else {
            m_Target = null;
        }
        // Damage is scheduled on its own pickedAnValid flag, apart from the picked flag that
        // starts the visuals.
        if (_targetPick.pickedAnValid) {
            StartCoroutine(_TakeAttack(fromUnit, info, _targetPick, transform.position));
        }
    }

    /// <summary>
    /// Zeroing growth sends the next Update into the disappear branch; weapon must already be set
    /// by Init.
    /// </summary>
    private void _EnterDisappear() {
        m_GrowthTimer = 0;
        m_DisappearTimer = fireRotateStopCD;

        weapon.FireRotateStopCD(fireRotateStopCD);
        m_HitEffect.Stop();
    }

    private void _EndAttack() {
        m_Target = null;
        m_DisappearTimer = 0;
        m_GrowthTimer = 0f;
        if (_renderer != null) {
            _renderer.enabled = false;
        }
        if (m_HitEffect != null) {
            m_HitEffect.Stop();
        }
    }

    /// <summary>
    /// Damage lands after half of playDuration, using the start position captured when Attack ran.
    /// </summary>
    private System.Collections.IEnumerator _TakeAttack(Unit fromUnit, AttackInfo info, TargetPick pick, Vector3 fromPos) {
        yield return new WaitForSeconds(playDuration * 0.5f);
        info.AttackOn(pick, fromPos, fromUnit, m_Faction);
    }

    protected virtual void OnDestroy() {
        if (m_HitEffect != null) {
            m_HitEffect.Free();
        }
    }
}
