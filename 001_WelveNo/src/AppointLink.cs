/*
 * A beam that links the owner unit to a target, drawn as a stretched coloured quad with a hit
 * effect at each end. OnNew reads the parameters, builds the quad mesh and creates both effects,
 * and Init records the owner, its scale and the range. Link sets the target, runs the start
 * callbacks, checks with a test-only raycast that the target can be reached, then plays the
 * effects and shows the mesh. Update then repeats the raycast each frame, lays the beam from the
 * owner's edge to the hit point, grows it over the first dsc seconds, and ends the link once the
 * ray no longer finds the target. Outside growth, _TakeLink fires the take callbacks every dsc
 * seconds.
 */
using System;
using UnityEngine;

public class AppointLink : MonoBehaviour, IBullet {
    private string infoHitEffect;
    protected int hpRecoverPerSec;
    protected Unit m_myUnit;
    protected bool m_InLink;
    protected bool m_InTakeDoing;
    protected float m_GrowthTimer;

    protected Vector3[] m_Vertices;
    protected Vector2[] m_UV;
    protected Color[] m_Colors;
    protected float m_SpeedAdd;

    protected HitLance2Effect m_HitEffect2;
    protected HitLance2Effect m_HitEffect1;

    protected MeshRenderer _renderer;
    protected MeshFilter _filter;

    protected int _faction;
    private Color _color;

    protected float width = 64;
    protected Vector3 _orginScale;
    private float distance;
    protected string hitEffectType = "MedicLink";

    public Action<Unit> onStartLink;
    public Action<Unit> onEndLink;
    protected float linkEndPoint1BoundRate = 0.75f;
    protected float linkEndPoint2BoundOutRate = 0.25f;
    protected float dsc = 0.5f;
    protected float m_GrowthTime = 0.25f;
    private float _dscTimer;
    private readonly TargetPick _targetPick = new TargetPick();
    public Func<Unit, bool> onTakeLink;
    public Unit target { get; protected set; }

    /// <summary>
    /// inTakeDoing also requires that the last take tick reported true.
    /// </summary>
    public bool inLink => m_InLink && target != null && target.isValid;
    public bool inTakeDoing => m_InLink && m_InTakeDoing && target != null && target.isValid;

    protected void OnStartLink(Unit target) { }

    protected void OnEndLink(Unit target) { }

    /// <summary>
    /// Because this hook returns true and the callback result is OR-ed into it, every take tick
    /// sets m_InTakeDoing to true.
    /// </summary>
    protected bool OnTakeLink(Unit target) {
        return true;
    }

    public virtual void OnFree() { }

    public virtual void Free() {
        OnFree();
    }

    public virtual void OnNew(Model model, InfoBullet infoBullet, int faction) {
        _faction = faction;
        // Range of the link raycast; Init can only raise it.
        distance = infoBullet.param.GetFloat("distance");
        linkEndPoint1BoundRate = infoBullet.param.GetFloat("linkEndPoint1BoundRate", linkEndPoint1BoundRate);
        linkEndPoint2BoundOutRate = infoBullet.param.GetFloat("linkEndPoint2BoundOutRate", linkEndPoint2BoundOutRate);
        // dsc is both the growth duration (Link copies it into m_GrowthTime) and the interval
        // between take ticks.
        dsc = infoBullet.param.GetFloat("dsc", 0.5f);
        infoHitEffect = model.infoModel.param.GetStr("hitEffect");
        width = model.infoModel.param.GetFloat("width");

        _filter = gameObject.GetComponent<MeshFilter>();
        _renderer = gameObject.GetComponent<MeshRenderer>();
        var mesh = _filter.mesh;
        _renderer.sortingLayerName = "Flyer";
        _renderer.sortingOrder = -10;
        _color = model.color;

        m_HitEffect2 = EffectManager.CreateEffect<HitLance2Effect>("Hit", infoHitEffect, _color, Common.factions[_faction].style,
            Const.FAR_AWAY, null);
        m_HitEffect2.SortOrder(_renderer, 1);
        m_HitEffect1 = EffectManager.CreateEffect<HitLance2Effect>("Hit", infoHitEffect, _color, Common.factions[_faction].style,
            Const.FAR_AWAY, null);
        m_HitEffect1.SortOrder(_renderer, 1);

        var triangles = new int[6];
        m_Vertices = new Vector3[4];
        m_Colors = new Color[4];
        m_UV = new Vector2[4];
        // The quad spans x from -width/2 to width/2 and y from 0 to 1, so its pivot sits at the
        // owner end and localScale.y becomes the beam length.
        m_Vertices[0] = new Vector3(-width / 2, 0, 0);
        m_Vertices[1] = new Vector3(width / 2, 0, 0);
        m_Vertices[2] = new Vector3(-width / 2, 1, 0);
        m_Vertices[3] = new Vector3(width / 2, 1, 0);

        m_Colors[0] = _color;
        m_Colors[1] = _color;
        m_Colors[2] = _color;
        m_Colors[3] = _color;

        // Two triangles, 0-3-1 and 0-2-3, cover the quad.
        triangles[0] = 0;
        triangles[1] = 3;
        triangles[2] = 1;

        triangles[3] = 0;
        triangles[4] = 2;
        triangles[5] = 3;

        mesh.vertices = m_Vertices;
        mesh.triangles = triangles;
        mesh.uv = m_UV;
        mesh.colors = m_Colors;

        _renderer.enabled = false;
        m_InLink = false;
        target = null;
        m_GrowthTimer = 0;
    }

    public virtual void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo attackInfo) { }

    public virtual void Init(Unit fromUnit, float fireDistance) {
        // Stored so that _OnUpdateMesh scales relative to the scale the beam had at Init.
        _orginScale = transform.localScale;
        m_myUnit = fromUnit;
        if (fireDistance > distance) distance = fireDistance;
    }

    public virtual void Update() {
        if (Common.pause) return;
        if (!m_InLink) return;
        if (target == null || !target.isValid) {
            if (m_InLink) EndLink();
            return;
        }
        // During growth only a test-only raycast is done, so no take tick fires until the beam is
        // fully grown.
        if (m_GrowthTimer > 0) {
            if (_TakeLink(true)) {
                var diff = (Vector3)_targetPick.point - m_myUnit.position;
                diff.z = 0;
                transform.up = diff;
                // The beam starts inside the owner's edge: with radius 2 and rate 0.75 it starts
                // 1.5 units toward the target.
                var pos1 = m_myUnit.position + diff.normalized * m_myUnit.boundRadius * linkEndPoint1BoundRate;
                transform.position = pos1;
                // Length runs to the hit point and past it by part of the target's radius; for
                // example, 10 - 1.5 + 4*0.25 = 9.5.
                var length = diff.magnitude - m_myUnit.boundRadius * linkEndPoint1BoundRate + _targetPick.ownUnit.boundRadius * linkEndPoint2BoundOutRate;
                diff.Normalize();
                if (m_HitEffect1 != null) m_HitEffect1.transform.position = pos1;
                if (m_HitEffect2 != null) m_HitEffect2.transform.position = pos1 + diff * length;
                // Growth fraction: with dsc 0.5 and 0.4 left on the timer, (0.5-0.4)/0.5 = 0.2.
                var gro = Mathf.Lerp(0, 1, (m_GrowthTime - m_GrowthTimer) / m_GrowthTime);

                _OnUpdateMesh(gro, length);

                m_GrowthTimer -= Time.deltaTime;
                // Clamped to zero so the next frame takes the steady branch.
                if (m_GrowthTimer <= 0) m_GrowthTimer = 0;
            } else EndLink();
        } else {
            if (_TakeLink()) {
                var diff = (Vector3)_targetPick.point - m_myUnit.position;
                diff.z = 0;
                transform.up = diff;
                var pos1 = m_myUnit.position + diff.normalized * m_myUnit.boundRadius * linkEndPoint1BoundRate;
                transform.position = pos1;
                var length = diff.magnitude - m_myUnit.boundRadius * linkEndPoint1BoundRate + _targetPick.ownUnit.boundRadius * linkEndPoint2BoundOutRate;
                diff.Normalize();
                if (m_HitEffect1 != null) m_HitEffect1.transform.position = pos1;
                if (m_HitEffect2 != null) m_HitEffect2.transform.position = pos1 + diff * length;
                // -1 tells _OnUpdateMesh that the beam is fully grown.
                _OnUpdateMesh(-1, length);
            } else EndLink();
        }
    }

    protected virtual void _OnUpdateMesh(float growth, float length) {
        // Growth scales the width and the alpha together; once grown, both stay at 1.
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

    public virtual void EndLink() {
        // While out of battle or stopped, EndLink changes nothing, so calls from OnEnable and
        // OnDisable keep the current state.
        if (!Common.isInBattle) return;
        if (VSBattle.isGameStop) return;
        m_InLink = false;
        if (_renderer != null) _renderer.enabled = false;
        OnEndLink(target);
        onEndLink?.Invoke(target);
        target = null;
        _dscTimer = 0;
        if (m_HitEffect2 != null) m_HitEffect2.Stop();
        if (m_HitEffect1 != null) m_HitEffect1.Stop();
    }

    public bool Link(Unit t) {
        if (!Common.isInBattle) return false;
        if (VSBattle.isGameStop) return false;
        target = t;
        OnStartLink(target);
        onStartLink?.Invoke(target);
        m_GrowthTimer = m_GrowthTime = dsc;
        m_InLink = true;
        m_InTakeDoing = false;
        _dscTimer = 0;
        // If the target can't be reached, EndLink runs, so onEndLink fires right after onStartLink
        // and Link returns false.
        if (!_TakeLink(true)) {
            EndLink();
            return false;
        }
        if (m_HitEffect2 != null) m_HitEffect2.Play();
        if (m_HitEffect1 != null) m_HitEffect1.Play();
        _renderer.enabled = true;
        return true;
    }

    private readonly RaycastHit2D[] __tempHits = new RaycastHit2D[Const.CAST_HIT_CACHE_COUNT];

    public bool _TakeLink(bool testOnly = false) {
        var diff = target.position - m_myUnit.position;
        diff.z = 0;
        // The ray runs from the owner toward the target, limited to distance; the loop stops at
        // the first hit that IsTarget_OnlyMain accepts for the target.
        var count = Physics2D.RaycastNonAlloc(m_myUnit.position, diff, __tempHits, distance, LayerManager.GetLayer(target).unitMask);
        _targetPick.Clear();
        for (var i = 0; i < count; i++)
            if (_targetPick.IsTarget_OnlyMain(target, ref __tempHits[i]))
                break;
        if (testOnly) {
            if (_targetPick) return true;
            return false;
        }
        // Link zeroes the timer, so the first steady frame ticks at once; after that, adding dsc
        // makes ticks come every dsc seconds, for example every 0.5 s.
        _dscTimer -= Time.deltaTime;
        if (_targetPick) {
            if (_dscTimer <= 0) {
                m_InTakeDoing = OnTakeLink(target);
                if (onTakeLink != null) m_InTakeDoing |= onTakeLink(target);
                _dscTimer += dsc;
            }
            return true;
        }
        return false;
    }

    private void OnDestroy() {
        // The two effects are freed only when the beam object is destroyed.
        if (m_HitEffect1 != null) m_HitEffect1.Free();
        m_HitEffect1 = null;
        if (m_HitEffect2 != null) m_HitEffect2.Free();
        m_HitEffect2 = null;
    }

    private void OnEnable() {
        EndLink();
    }

    private void OnDisable() {
        EndLink();
    }
}
