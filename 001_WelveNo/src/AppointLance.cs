/*
 * Draws a sustained lance beam that stays locked on a target for a set duration and deals damage
 * at fixed intervals. _state runs 0 idle, 1 growing, 2 holding with a pulsing width, and 3 fading,
 * and _alpha carries the width into _OnUpdateMesh. Attack starts state 1 and the overall
 * _attackTimer only if a test raycast reaches the target. Each frame Update counts the timer down,
 * re-raycasts through _TakeAttack, which also applies damage every dsc seconds, and calls
 * _Disappear when time runs low, the target is lost or the ray misses. OnNew must run before
 * OnInit, which uses m_HitEffect and the attack info.
 */
using UnityEngine;
using Pathfinding;

public class AppointLance : MonoBehaviour, IBullet {
    public bool inAttack {
        get {
            // True only while time remains and the target is still valid.
            return this._attackTimer > 0f && this.target != null && this.target.isValid;
        }
    }

    [HideInInspector]
    public Unit target;
    protected AttackInfo m_Info;

    private float infoDistance;
    private string infoHitEffect;
    protected float distance;

    protected Unit m_myUnit;
    protected float _attackTimer;

    /// <summary>
    /// _stateTimer counts up in states 1 and 2 and counts down in state 3.
    /// </summary>
    protected float _stateTimer;
    protected int _state;
    /// <summary>
    /// Seconds until the next damage tick; Attack starts it at half of dsc.
    /// </summary>
    protected float _dscTimer;
    /// <summary>
    /// Half-period of the width pulse in state 2.
    /// </summary>
    private const float loopTime = 0.5f;
    protected float _duration;

    protected float _lastAttackDistance;
    protected float _alpha;

    protected Vector3[] m_Vertices;
    protected Vector2[] m_UV;
    public float width = 32f;

    protected HitLance2Effect m_HitEffect;
    protected int m_Faction;
    protected Material material;

    protected MeshRenderer _renderer;
    protected MeshFilter _filter;

    protected Vector3 _orginScale;
    /// <summary>
    /// Sets the fade length, the weapon rotation hold, and how early before expiry the fade begins.
    /// </summary>
    protected float _fireRotateStopCD = 0.6f;

    protected float _growthDuration = 0.5f;

    private TargetPick _targetPick = new TargetPick();
    private Weapon _weapon;

    public virtual void OnFree() {
    }

    public virtual void Free() {
        OnFree();
    }

    public virtual void OnNew(Model model, InfoBullet infoBullet, int faction) {
        m_Faction = faction;
        infoDistance = infoBullet.param.GetFloat("distance", 0f);
        infoHitEffect = model.infoModel.param.GetStr("hitEffect", string.Empty);
        width = model.infoModel.param.GetFloat("width", 0f);
        float infobulletWidth = infoBullet.param.GetFloat("width", -1);
        if (infobulletWidth > 0) {
            width = infobulletWidth;
        }
        _fireRotateStopCD = infoBullet.param.GetFloat("weaponFireRotateStopCD", 0f);
        _growthDuration = infoBullet.param.GetFloat("growthDuration", 0f);

        _renderer = GetComponent<MeshRenderer>();
        _filter = GetComponent<MeshFilter>();

        Mesh mesh = _filter.mesh;
        _renderer.sortingLayerName = "Flyer";

        _renderer.sortingOrder = -10;

        Color color = model.color;

        m_HitEffect = EffectManager.CreateEffect<HitLance2Effect>("Hit", infoHitEffect, color, Common.factions[m_Faction].style);

        m_HitEffect.SortOrder(_renderer, 1);

        int[] triangles = new int[6];
        m_Vertices = new Vector3[4];
        Color[] colors = new Color[4];
        m_UV = new Vector2[4];

        m_UV[0] = new Vector2(0, 0);
        m_UV[1] = new Vector2(1, 0);
        m_UV[2] = new Vector2(0, 1);
        m_UV[3] = new Vector2(1, 1);

        colors[0] = color;
        colors[1] = color;
        colors[2] = color;
        colors[3] = color;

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
        _attackTimer = 0f;
        target = null;
    }

    public void Init(Unit fromUnit, Weapon weapon, AttackInfo attackInfo) {
        this._weapon = weapon;
        OnInit(Vector3.zero, Vector3.zero, fromUnit, -1, attackInfo);
    }

    public virtual void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo attackInfo) {
        _orginScale = transform.localScale;
        gameObject.layer = LayerManager.GetLayer(fromUnit).flyerLayer;
        // Range is fixed here, not per Attack, and a negative bulletDistance falls back to the
        // configured distance; attackInfo must be non-null.
        distance = attackInfo.bulletDistance < 0 ? infoDistance : attackInfo.bulletDistance;
        m_myUnit = fromUnit;
        m_HitEffect.SetTime(_growthDuration * 0.75f, _fireRotateStopCD * 0.75f, 0.5f);
    }

    protected virtual void _OnUpdateMesh(float growth, float length) {
        transform.localScale = new Vector3(growth * _orginScale.x, length * _orginScale.y, 1f);
    }

    /// <summary>
    /// Called every frame in state 2 with the current pick; it does nothing in this class.
    /// </summary>
    protected virtual void _OnAttack(TargetPick targetPick) {
    }

    void OnEnable() {
        _Reset();
    }

    void OnDisable() {
        _Reset();
    }


    public virtual void Update() {
        if (Common.pause) {
            return;
        }
        Vector3 normal = transform.up;


        bool success = false;
        if (_attackTimer > 0f) {
            _attackTimer -= Time.deltaTime;
            // When the timer expires, the target is cleared, so the else branch below calls
            // _Disappear in the same frame.
            if (_attackTimer < 0f) {
                _attackTimer = 0f;
                target = null;
            } else if (_attackTimer < this._fireRotateStopCD) {
                _Disappear();
            }
            if (target != null && target.isValid) {
                // A missed ray or a dead target ends the attack and starts the fade.
                if (!_TakeAttack(normal, false)) {
                    if (_state == 1 && this._stateTimer > _growthDuration * 0.5f) {
                        _attackTimer = 0f;
                        target = null;
                        this._Disappear();
                    } else {
                        _attackTimer = 0f;
                        target = null;
                        _Disappear();
                    }
                }
                // On frames that _TakeAttack skips, this is the picked flag left by its last
                // raycast.
                success = _targetPick.picked;
            } else {
                if (_state == 1 && this._stateTimer > _growthDuration * 0.5f) {
                    _attackTimer = 0f;
                    target = null;
                    this._Disappear();
                } else {
                    _attackTimer = 0f;
                    target = null;
                    _Disappear();
                }
            }
        }

        if (_state == 1) {
            // The alpha is taken before the increment; with growth 0.5 and stateTimer 0.25 it is
            // 0.5. Past growthDuration, the beam moves to state 2.
            _alpha = this._stateTimer / this._growthDuration;
            _stateTimer += Time.deltaTime;
            if (_stateTimer > _growthDuration) {
                _state = 2;
                _stateTimer = 0;
            }
        } else if (_state == 2) {
            _OnAttack(_targetPick);
            _stateTimer += Time.deltaTime;
            _alpha = Mathf.PingPong(this._stateTimer, loopTime);
            // PingPong runs 0 to loopTime and back, and the result is mapped to 1 down to 0.4;
            // stateTimer 0.75 gives 0.25 and then alpha 0.7.
            _alpha = Mathf.Lerp(1f, 0.4f, _alpha / loopTime);
        } else if (_state == 3) {
            // Width shrinks with the time left, using a 0.15 s scale if the owner has died.
            if (m_myUnit.isDie) {
                _alpha = _stateTimer / 0.15f;
            } else {
                this._alpha = this._stateTimer / _fireRotateStopCD;
            }
            _stateTimer -= Time.deltaTime;
            // At the end of the fade, the beam goes idle and hides; Attack can start again only in
            // state 0.
            if (_stateTimer < 0) {
                _state = 0;
                _stateTimer = 0;
                if (_renderer != null) {
                    _renderer.enabled = false;
                }
            }
        }

        Mesh mesh = _filter.mesh;

        // The mesh follows this frame's pick when it succeeded, and otherwise keeps the last
        // length.
        if (_state > 0) {
            if (success) {
                Vector3 dirwp = (Vector3)_targetPick.point - transform.position;
                dirwp.z = 0;
                float length = _lastAttackDistance = dirwp.magnitude;

                if (m_HitEffect != null) {
                    m_HitEffect.transform.position = _targetPick.point;
                }
                _OnUpdateMesh(_alpha, length);
            } else {
                if (m_HitEffect != null) {
                    m_HitEffect.transform.position = transform.position + normal * _lastAttackDistance;
                }
                _OnUpdateMesh(_alpha, _lastAttackDistance);
            }
        }
    }

    public virtual void EndAttack() {
        this._Disappear();
        _attackTimer = 0f;
        target = null;
    }

    /// <summary>
    /// Acts only from growing or holding. The fade time is scaled by the current alpha, so the
    /// width shrinks from where it is; with alpha 0.5 and a stop of 0.6 the fade lasts 0.3 s.
    /// </summary>
    private void _Disappear() {
        if (_state == 1 || _state == 2) {
            _state = 3;
            if (m_myUnit.isDie) {
                _stateTimer = 0.15f * _alpha;
            } else {
                _stateTimer = this._fireRotateStopCD * _alpha;
            }
            if (_weapon != null) {
                _weapon.FireRotateStopCD(_fireRotateStopCD);
            }
            if (m_HitEffect != null) {
                m_HitEffect.Stop();
            }
        }
    }

    /// <summary>
    /// Returns to idle with every timer cleared, the beam hidden and the hit effect stopped.
    /// </summary>
    private void _Reset() {
        _state = 0;
        _alpha = 0f;
        target = null;
        _attackTimer = 0f;
        _stateTimer = 0f;
        _dscTimer = 0;
        if (_renderer != null) {
            _renderer.enabled = false;
        }
        if (m_HitEffect != null) {
            m_HitEffect.Stop();
        }
    }

    /// <summary>
    /// Rejected unless idle. The timer covers duration plus the half-dsc first-tick delay plus
    /// 0.01; for example, duration 2 and dsc 0.4 give 2.21.
    /// </summary>
    public virtual bool Attack(Unit t, AttackInfo info, float duration) {
        if (_state != 0) {
            return false;
        }

        _duration = duration;
        _alpha = 0f;

        _state = 1;
        _stateTimer = 0;
        _attackTimer = duration + info.dsc * 0.5f + 0.01f;
        target = t;
        m_Info = info;

        this._dscTimer = info.dsc * 0.5f;

        Vector3 normal = transform.up;
        // A test-only raycast deals no damage and skips the frame throttle; if it fails, the beam
        // is fully reset.
        if (!_TakeAttack(normal, true)) {
            this._Reset();

            return false;
        }

        Vector3 dirwp = (Vector3)_targetPick.point - transform.position;
        dirwp.z = 0;
        _lastAttackDistance = dirwp.magnitude;

        _renderer.enabled = true;

        m_HitEffect.Play();
        return true;
    }

    /// <summary>
    /// Outside test mode, the damage timer drops every frame but the ray is cast only on frames
    /// divisible by 3; other frames report success so the beam holds. Returns false when nothing is
    /// picked or the pick is not alive.
    /// </summary>
    public bool _TakeAttack(Vector3 v, bool testOnly) {
        if (m_Info == null) {
            CibaLog.Warning("m_Info == null : " + VSUtils.TraceName(this));
        }
        if (!testOnly && _dscTimer > 0) {
            _dscTimer -= Time.deltaTime;
        }

        if (!testOnly && Time.frameCount % 3 != 0) {
            return true;
        }

        var layer = LayerManager.GetLayer(target);
        // The cast length is the distance fixed in OnInit, and the hit mask comes from the
        // target's layer set.
        int hitCount = Physics2D.RaycastNonAlloc(transform.position, v, __tempHits, distance, layer.unitMask);

        _targetPick.Clear();
        for (int i = 0; i < hitCount; i++) {
            // The scan stops at the first working shield or at the target itself.
            if (__tempHits[i].collider.tag == "Shield" && _targetPick.From(ref __tempHits[i]) && _targetPick.shield != null && _targetPick.shield.IsWork()) {
                break;
            }
            if (_targetPick.IsTarget(target, ref __tempHits[i])) {
                break;
            }
        }

        // 如果正常拾取
        if (_targetPick) {
            _targetPick.ToShield();

            // The interval is added rather than the timer being reset, so overshoot carries over;
            // a timer of -0.02 with dsc 0.4 becomes 0.38.
            if (!testOnly && _dscTimer <= 0) {
                m_Info.AttackOn(_targetPick, transform.position, m_myUnit, m_Faction);
                _dscTimer += m_Info.dsc;
            }

            if (!_targetPick.isAlive) {
                return false;
            }
            return true;
        }

        // 没采中目标，应当结束。
        return false;
    }
    /// <summary>
    /// A static buffer shared by every lance; hits beyond its capacity are dropped by
    /// RaycastNonAlloc.
    /// </summary>
    private static RaycastHit2D[] __tempHits = new RaycastHit2D[Const.CAST_HIT_CACHE_COUNT];

    protected virtual void OnDestroy() {
        if (m_HitEffect != null) {
            m_HitEffect.Free();
        }
    }
}
