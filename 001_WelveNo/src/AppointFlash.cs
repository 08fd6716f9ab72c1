/*
 * Draws a flash beam as a single quad stretched from this object toward an appointed target,
 * stepping through a horizontal strip of texture frames while it shows. OnNew reads the width,
 * frame count, duration, V range, length adjustment and hit effect from config and builds the
 * quad, and OnInit records the resting scale and the owning unit. Attack picks the target along
 * transform.up, shows the beam, starts the timer and schedules damage for halfway through the
 * effect. Update then advances frames and re-measures the length each frame, and EndAttack hides
 * the beam when the timer runs out or the target is lost. OnNew and OnInit must both run before
 * Attack, which reads the mesh, renderer and owner they set.
 */
using UnityEngine;

public class AppointFlash : MonoBehaviour, IBullet {
    /// <summary>
    /// Counts down from effectDuration while the flash is active; inAttack is true only while this
    /// is above zero.
    /// </summary>
    protected float m_AttackTimer;
    protected Unit m_Target;
    protected AttackInfo m_Info;
    protected int m_Faction;
    /// <summary>
    /// infoDistance keeps the configured pick range, and distance is the range for the current
    /// attack.
    /// </summary>
    protected float infoDistance;
    protected string hitEffect = string.Empty;
    protected float distance;

    /// <summary>
    /// Number of frames laid side by side along U; textureV0 and textureV1 bound the V range every
    /// frame shares.
    /// </summary>
    protected int subTextureCount = 4;
    protected float textureV0;
    protected float textureV1 = 1f;
    protected float effectDuration;
    /// <summary>
    /// Added to the measured target distance so the drawn beam can reach slightly past or short of
    /// the hit point.
    /// </summary>
    protected float lengthAdjust;

    protected Unit m_myUnit;
    protected MeshFilter _filter;
    protected MeshRenderer _renderer;
    protected Vector3[] _vertices;
    protected Vector2[] _uv;
    protected float width = 32f;
    protected float attackDistance;
    /// <summary>
    /// Captured in OnInit; every later scale is computed from it, so repeated attacks never
    /// compound.
    /// </summary>
    protected Vector3 _orginScale;
    protected float xScaleRandom;
    protected TargetPick _targetPick = new TargetPick();

    public bool inAttack {
        get { return m_AttackTimer > 0f; }
    }

    public virtual void OnFree() {
    }

    public virtual void Free() {
    }

    /// <summary>
    /// Only fromUnit is used, and the current localScale is taken as the resting scale, so this
    /// must run before any attack rescales the object.
    /// </summary>
    public void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info) {
        _orginScale = transform.localScale;
        m_myUnit = fromUnit;
    }

    public void Init(Unit unit) {
        OnInit(Vector3.zero, Vector3.zero, unit, -1, null);
    }

    public void OnNew(Model model, InfoBullet infoBullet, int faction) {
        distance = infoDistance = infoBullet.param.GetFloat("distance", 0f);
        width = model.infoModel.param.GetFloat("width", 0f);
        // A width on the bullet overrides the model width only when positive; the -1 default means
        // none was set.
        float infobulletWidth = infoBullet.param.GetFloat("width", -1);
        if (infobulletWidth > 0) {
            width = infobulletWidth;
        }
        subTextureCount = model.infoModel.param.GetInt("subTextureCount", 0);
        effectDuration = model.infoModel.param.GetFloat("playDuration", 0f);
        textureV1 = model.infoModel.param.GetFloat("textureV1", 0f);
        textureV0 = model.infoModel.param.GetFloat("textureV0", 0f);
        lengthAdjust = model.infoModel.param.GetFloat("lengthAdjust", 0f);
        hitEffect = model.infoModel.param.GetStr("hitEffect", string.Empty);

        m_Faction = faction;

        _filter = gameObject.GetComponent<MeshFilter>();
        Mesh mesh = _filter.mesh;
        _renderer = gameObject.GetComponent<MeshRenderer>();
        _renderer.sortingLayerName = "Flyer";
        int[] triangles = new int[6];
        _vertices = new Vector3[4];
        _uv = new Vector2[4];

        // Quad is width wide, centred on local x = 0, and runs from y = 0 to y = 1, so the beam
        // grows from the pivot along transform.up and localScale.y sets its length.
        _vertices[0] = new Vector3(-width / 2, 0, 0);
        _vertices[1] = new Vector3(width / 2, 0, 0);
        _vertices[2] = new Vector3(-width / 2, 1, 0);
        _vertices[3] = new Vector3(width / 2, 1, 0);

        _UpdateSubTextureUV(0);

        int j;
        // Runs once with j = 0, giving triangles (0,3,1) and (0,2,3), which cover the quad.
        for (j = 0; j < 1; j++) {
            triangles[j * 6 + 0] = j * 4;
            triangles[j * 6 + 1] = j * 4 + 3;
            triangles[j * 6 + 2] = j * 4 + 1;
            triangles[j * 6 + 3] = j * 4;
            triangles[j * 6 + 4] = j * 4 + 2;
            triangles[j * 6 + 5] = j * 4 + 3;
        }

        mesh.vertices = _vertices;
        mesh.triangles = triangles;
        mesh.uv = _uv;
        _renderer.enabled = false;
        mesh.RecalculateBounds();
    }

    /// <summary>
    /// Each frame covers 1/subTextureCount of U, so subTextureCount must be positive; for example,
    /// with 4 frames, frame 2 spans U 0.5 to 0.75.
    /// </summary>
    private void _UpdateSubTextureUV(int curSub) {
        float dt = 1f / subTextureCount;

        _uv[0] = new Vector2(curSub * dt, textureV0);
        _uv[1] = new Vector2((curSub + 1) * dt, textureV0);
        _uv[2] = new Vector2(curSub * dt, textureV1);
        _uv[3] = new Vector2((curSub + 1) * dt, textureV1);
    }

    void OnEnable() {
        // The null check is needed because Unity can call this before OnNew has fetched the
        // renderer.
        if (_renderer != null) {
            _renderer.enabled = false;
        }
    }

    void OnDisable() {
        if (_renderer != null) {
            _renderer.enabled = false;
        }
    }

    void Update() {
        // While paused, neither the timer nor the animation moves, so the flash resumes where it
        // stopped.
        if (Common.pause) {
            return;
        }
        if (m_AttackTimer > 0) {
            if (m_Target == null || !m_Target.isValid) {
                EndAttack();
                return;
            }
            // Elapsed fraction is mapped to a frame index, and Lerp clamps t to 0..1. For example,
            // duration 1, timer 0.6 and 4 frames give t = 0.39, Lerp 1.56 and frame 1; the 0.01
            // keeps the last instant on frame 3 instead of 4.
            int curIdx = Mathf.FloorToInt(Mathf.Lerp(0, subTextureCount, ((effectDuration - m_AttackTimer) / effectDuration) - 0.01f));
            _UpdateSubTextureUV(curIdx);
            _filter.mesh.uv = _uv;

            Vector3 normal = transform.up;
            // The target is re-picked every frame. If a pick fails, the beam keeps its last length
            // and the attack runs on until the timer ends.
            if (_targetPick.PickAppointed_IgnoreShield(m_Target, transform.position, normal, distance)) {
                Vector3 dirwp = (Vector3)_targetPick.point - transform.position;
                dirwp.z = 0;
                attackDistance = dirwp.magnitude + lengthAdjust;
                // Width gets the per-attack random factor; length is the measured distance times
                // the resting y scale.
                transform.localScale = new Vector3(_orginScale.x * xScaleRandom, attackDistance * _orginScale.y, 1);
            }

            m_AttackTimer -= Time.deltaTime;
            if (m_AttackTimer <= 0) {
                EndAttack();
            }
        }
    }

    public void EndAttack() {
        m_Target = null;
        m_AttackTimer = 0;
        _renderer.enabled = false;
    }

    /// <summary>
    /// Returns false if the owner is invalid or the target can't be picked within range. It does
    /// not check inAttack, so a new call restarts the timer.
    /// </summary>
    public bool Attack(Unit fromUnit, Unit t, AttackInfo info) {
        if (!m_myUnit.isValid) {
            return false;
        }
        // A negative bulletDistance means the configured distance from OnNew is used.
        distance = info.bulletDistance < 0 ? infoDistance : info.bulletDistance;
        Vector3 normal = transform.up;

        m_Faction = fromUnit.faction;

        if (_targetPick.PickAppointed_IgnoreShield(t, transform.position, normal, distance)) {
            m_Target = t;
            m_Info = info;
            m_AttackTimer = effectDuration;

            _renderer.enabled = true;

            // Random width factor picked once per attack, from 0.85 to 1.15.
            xScaleRandom = Random.Range(0.85f, 1.15f);

            _UpdateSubTextureUV(0);
            _filter.mesh.uv = _uv;

            Vector3 dirwp = (Vector3)_targetPick.point - transform.position;
            dirwp.z = 0;
            attackDistance = dirwp.magnitude + lengthAdjust;
            transform.localScale = new Vector3(_orginScale.x * xScaleRandom, attackDistance * _orginScale.y, 1);

            // Damage lands after half of effectDuration, using the start position captured now.
            StartCoroutine(_TakeAttack(fromUnit, info, _targetPick, transform.position));
            return true;
        }
        return false;
    }

    private System.Collections.IEnumerator _TakeAttack(Unit fromUnit, AttackInfo info, TargetPick pick, Vector3 fromPos) {
        yield return new WaitForSeconds(effectDuration / 2);
        // m_Faction is read when the wait ends, not when the attack started.
        info.AttackOn(pick, fromPos, fromUnit, hitEffect, m_Faction);
    }
}
