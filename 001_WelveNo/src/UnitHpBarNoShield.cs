/*
 * Keeps a health bar beside a Unit: the bar's x scale follows the unit's health fraction, and the
 * bar fades in when health changes and out after two quiet seconds. Awake caches the base bar
 * width and the child renderers, and Init must run before Update does anything, since it binds the
 * unit and computes the offset. Show and Hide share _showingProgress and one DOTween id, so a fade
 * can reverse midway.
 */
using DG.Tweening;
using UnityEngine;

class UnitHpBarNoShield : MonoBehaviour{
    public SpriteRenderer barHp;
    private float _hpScale;

    float _lastHp;
    float _noChangeTimer;

    public SpriteRenderer iconHp;
    public GameObject panel;

    public Color normalColor;
    public Color disableColor;
    public Color riskColor;
    public Color recoveryColor;

    [HideInInspector]
    public Unit unit;

    bool _init;
    Vector3 _offset;
    bool _show;
    float _showingProgress;

    CibaGradientNumber _gnHp = new CibaGradientNumber(1f, 0.75f, 0.5f);
    int playerTurretPos;

    SpriteRenderer[] _allRenderers;

    void Awake(){
        _hpScale = barHp.transform.localScale.x;
        _allRenderers = GetComponentsInChildren<SpriteRenderer>();
    }

    public void Init(Unit u, int playerTurretPos = -1){
        unit = u;
        this.playerTurretPos = playerTurretPos;
        if (playerTurretPos == -1){
            // With no turret position the bar scales by unit width over 100, floored at 0.5: a
            // unit 40 wide gives 0.4, raised to 0.5. The cached scale is multiplied in place, so
            // each Init call scales it again.
            float unitWidth = unit.bound.extents.x*2f;
            float unitScale = unit.bound.extents.x*2f/100f;
            if (unitScale < 0.5f)
                unitScale = 0.5f;
            _hpScale *= unitScale;
            panel.transform.localPosition = new Vector3(-unitWidth/2 + 7, 0);
            _offset = new Vector3(0, unit.bound.extents.y + 75f, 0);
        }
        else{
            // Turret bars use a fixed width of 150 (scale 1.5), turn the panel -90 degrees so the
            // bar runs vertically, and counter-rotate the icon so it stays upright.
            var width = 150f;
            float unitScale = width/100f;
            _hpScale *= unitScale;
            panel.transform.localPosition = new Vector3(0, width/2- 7);
            panel.transform.localEulerAngles = new Vector3(0, 0, -90);
            iconHp.transform.localEulerAngles = new Vector3(0, 0, 90);
            _offset = new Vector3(-200, 0, 0);
        }

        transform.parent = u.transform;
        _UpdatePos();

        _show = false;
        panel.SetActive(false);

        _init = true;

        _lastHp = 1f;

        _gnHp.Init(1f);
    }

    /// <summary>
    /// Only after Init, re-enabling drops any running fade and restarts hidden at full health;
    /// _showingProgress is not reset, so the next fade starts from its old value.
    /// </summary>
    void OnEnable(){
        if (_init){
            DOTween.Kill(this);

            _show = false;
            panel.SetActive(false);

            _gnHp.Init(1f);
            _lastHp = 1f;
        }
    }

    void OnDisable(){
        DOTween.Kill(this);
    }

    /// <summary>
    /// Clearing the world rotation each frame stops the parent unit's rotation from tilting the
    /// bar; turret positions above 1 leave the transform untouched.
    /// </summary>
    private void _UpdatePos(){
        if (playerTurretPos < 0){
            transform.position = unit.position + _offset;
            transform.eulerAngles = Vector3.zero;
        }
        else if(playerTurretPos == 0){
            transform.position = unit.position + _offset;
            transform.eulerAngles = Vector3.zero;
        }
        else if (playerTurretPos == 1)
        {
            transform.position = unit.position + _offset;
            transform.eulerAngles = Vector3.zero;
        }
    }

    void Update(){
        if (!VSOption.battleShowHpBar){
            return;
        }
        if (unit != null && unit.isValid){
            _UpdatePos();

            float d = 0f;

            // The cast makes integer health divide as a fraction: 30 of 120 gives 0.25, which is
            // below 0.33 and so uses riskColor.
            float p = (float) unit.curHp/unit.hp;

            _gnHp.Set(p);
            barHp.transform.localScale = new Vector3(_gnHp.Get()*_hpScale, barHp.transform.localScale.y, 1f);
            _gnHp.Update(Time.deltaTime);

            d += Mathf.Abs(p - _lastHp);
            _lastHp = p;

            if (p < 0.33f){
                barHp.color = CibaColor.Alpha(riskColor, barHp.color.a);
            }
            else{
                barHp.color = CibaColor.Alpha(normalColor, barHp.color.a);
            }

            // Any change restarts the quiet timer and shows the bar; more than two seconds without
            // change starts a fade-out.
            if (d > 0f){
                _noChangeTimer = 0f;
                if (!_show){
                    Show();
                }
            }
            else{
                _noChangeTimer += Time.deltaTime;
                if (_noChangeTimer > 2f && _show){
                    Hide();
                }
            }
        }
        else{
            if (_show){
                Hide(0.5f);
            }
        }
    }

    void Show(){
        if (_show){
            return;
        }

        DOTween.Kill(this);

        _show = true;
        panel.SetActive(true);

        // Fade-in time is proportional to what is left: from progress 0.4 it takes (1 - 0.4) * 0.5
        // = 0.3 seconds.
        DOVirtual.Float(_showingProgress, 1f, (1f - _showingProgress)*0.5f, f => {
                _showingProgress = f;

                for (int i = 0; i < _allRenderers.Length; i++){
                    _allRenderers[i].color = CibaColor.Alpha(_allRenderers[i].color, f);
                }
            })
            .SetId(this);
    }

    void Hide(float duration = 1f){
        if (!_show){
            return;
        }

        // Killing the id first stops a running fade-in; fade-out lasts progress times duration,
        // e.g. 0.6 * 1 = 0.6 s, and deactivates the panel only when it completes.
        DOTween.Kill(this);

        _show = false;
        DOVirtual.Float(_showingProgress, 0f, _showingProgress*duration, f => {
                _showingProgress = f;
                for (int i = 0; i < _allRenderers.Length; i++){
                    _allRenderers[i].color = CibaColor.Alpha(_allRenderers[i].color, f);
                }
            })
            .SetId(this)
            .OnComplete(() => { panel.SetActive(false); });
    }
}
