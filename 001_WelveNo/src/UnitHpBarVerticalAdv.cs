/*
 * Keeps a health bar and an optional shield bar beside a Unit, 200 units to its right and above or
 * below it depending on where the unit stands. Each frame the health and shield fractions scale
 * the bar sprites, and any change fades the panel in, while two quiet seconds fade it out. Init
 * must run first and fixes whether the shield is tracked; Show and Hide share _showingProgress and
 * one DOTween id.
 */
using DG.Tweening;
using UnityEngine;

class UnitHpBarVerticalAdv : MonoBehaviour{
    public SpriteRenderer barHp;
    private float _hpScale;

    public SpriteRenderer barShield;
    float _shieldScale;

    float _lastHp;
    float _lastShield;
    float _noChangeTimer;

    public SpriteRenderer iconHp;
    public SpriteRenderer iconShield;
    public GameObject panelShield;
    public GameObject panelBars;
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

    Shield shield;

    CibaGradientNumber _gnHp = new CibaGradientNumber(1f, 0.75f, 0.5f);
    CibaGradientNumber _gnShield = new CibaGradientNumber(1f, 0.75f, 0.5f);

    SpriteRenderer[] _allRenderers;

    void Awake(){
        _hpScale = barHp.transform.localScale.x;
        _shieldScale = barShield.transform.localScale.x;
        _allRenderers = GetComponentsInChildren<SpriteRenderer>();
    }

    public void Init(Unit u){
        unit = u;
        // Units below y = 0 get the bar 150 units above them, others 150 below: a unit at y = -300
        // shows it at y = -150.
        if (u.transform.position.y < 0){
            _offset = new Vector3(200f, 150f, 0f);
        }
        else{
            _offset = new Vector3(200f, -150f, 0f);
        }
        transform.parent = u.transform;
        _UpdatePos();

        // Only a shield present with positive hp at Init is tracked; without one the shield panel
        // stays hidden.
        shield = null;
        if (unit.shield != null && unit.shield.hp > 0){
            shield = unit.shield;
        }

        _lastHp = 1f;
        _lastShield = 1f;

        panelShield.SetActive(shield != null);

        _show = false;
        panel.SetActive(false);

        _init = true;
    }

    /// <summary>
    /// After Init, re-enabling resets both gradients and last values to full and hides the panel
    /// without a fade.
    /// </summary>
    void OnEnable(){
        if (_init){
            DOTween.Kill(this);

            _show = false;
            panel.SetActive(false);

            _gnHp.Init(1f);
            _lastHp = 1f;
            _gnShield.Init(1f);
            _lastShield = 1f;
        }
    }

    void OnDisable(){
        DOTween.Kill(this);
    }

    private void _UpdatePos(){
        transform.position = unit.position + _offset;
        transform.eulerAngles = Vector3.zero;
    }

    void Update(){
        // Turning the option off while visible fades out almost at once; while it stays off,
        // Update does nothing.
        if (_show && !VSOption.battleShowHpBar){
            Hide(0.01f);
            _show = false;
            return;
        }

        if (!VSOption.battleShowHpBar){
            return;
        }

        if (!VSOption.battleShowHpBar){
            return;
        }
        if (unit != null && unit.isValid){
            _UpdatePos();

            float d = 0f;

            // The cast divides as floats, e.g. 30 of 120 is 0.25, below the 0.33 risk threshold;
            // colour changes keep the current alpha so fades are not undone.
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

            // p is reused for the shield ratio, and its change joins d, so shield damage alone
            // also reveals the panel.
            if (shield != null){
                p = (float) shield.curHp/shield.hp;
                _gnShield.Set(p);
                barShield.transform.localScale = new Vector3(_gnShield.Get()*_shieldScale, barShield.transform.localScale.y, 1f);
                _gnShield.Update(Time.deltaTime);

                d += Mathf.Abs(p - _lastShield);
                _lastShield = p;

                // A working shield shows its icon, coloured by ratio; a shield that is not working
                // hides the icon and leaves the bar's colour as it was.
                if (shield.IsWork()){
                    if (!iconShield.enabled)
                        iconShield.enabled = true;
                    iconShield.color = CibaColor.Alpha(normalColor, iconShield.color.a);
                    if (p < 0.33f){
                        barShield.color = CibaColor.Alpha(riskColor, barShield.color.a);
                    }
                    else{
                        barShield.color = CibaColor.Alpha(normalColor, barShield.color.a);
                    }
                }
                else{
                    if (iconShield.enabled)
                        iconShield.enabled = false;
                }
            }

            // Changes above 0.0001 reset the quiet timer; after more than two seconds without one,
            // Hide fades over progress * 1 s.
            if (d > 0.0001f){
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

        // Fade-in time is (1 - progress) * 0.5, e.g. 0.3 s from progress 0.4.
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

        // Killing by id first stops a running fade-in; the panel is deactivated only when the
        // fade-out completes.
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
