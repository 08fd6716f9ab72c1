/*
 * Draws a floating health and shield bar over one unit, fading it in while the values change and
 * out once they settle. Init binds the unit, sizes and places the panel for either an equipped
 * unit or a turret slot, and parents the bar to the unit. Update then reads the health and shield
 * ratios each frame, scales and colours the bars, and sums how far the ratios moved. Any movement
 * calls Show and resets a timer, and two seconds without change call Hide. Show and Hide share
 * _showingProgress and a tween tagged with this component, so each new fade starts from the
 * current alpha and replaces the one running.
 */
using UnityEngine;
using DG.Tweening;

class UnitHpBar : MonoBehaviour
{
    public SpriteRenderer barHp;
    float _hpScale;
    public SpriteRenderer barShield;
    float _shieldScale;
    /// <summary>
    /// Ratios from the previous frame. Init sets both to 1, so on the first frame any missing
    /// health or shield counts as a change and shows the bar.
    /// </summary>
    float _lastHp;
    float _lastShield;
    float _noChangeTimer;

    public SpriteRenderer iconHp;
    public SpriteRenderer iconShield;
    public GameObject panelShield;
    public GameObject panel;

    public Color normalColor;
    public Color disableColor;
    public Color riskColor;
    public Color recoveryColor;

    CibaGradientNumber _gnHp = new CibaGradientNumber(1, 0.75f, 0.5f);
    CibaGradientNumber _gnShield = new CibaGradientNumber(1, 0.75f, 0.5f);

    Shield shield;
    [HideInInspector]
    public Unit unit;
    bool _init;
    Vector3 _offset;

    bool _show;
    float _showingProgress;
    SpriteRenderer[] _allRenderers;

    int playerTurretPos; //-1:equip 0:left 1:right

    /// <summary>
    /// Captures the prefab bar widths before Init multiplies them, so Awake must have run before
    /// Init is called.
    /// </summary>
    void Awake()
    {
        _hpScale = barHp.transform.localScale.x;
        _shieldScale = barShield.transform.localScale.x;
        _allRenderers = GetComponentsInChildren<SpriteRenderer>();
    }

    /// <summary>
    /// A playerTurretPos of -1 sizes the bar from the unit's bound; 0 or 1 uses a fixed vertical
    /// layout.
    /// </summary>
    public void Init(Unit u, int playerTurretPos = -1)
    {
        unit = u;
        this.playerTurretPos = playerTurretPos;
        if (playerTurretPos == -1)//equip
        {
            //set scale
            float width = unit.bound.extents.x * 2;
            // Example: an extents.x of 80 gives width 160 and barScale 1.6. An extents.x of 20
            // gives 0.4, which the floor below raises to 0.5 so that small units still get a
            // readable bar.
            float barScale = unit.bound.extents.x * 2 / 100f; //Standard:100
            if (barScale < 0.5f)
                barScale = 0.5f;
            _hpScale *= barScale;
            _shieldScale *= barScale;

            //set panel pos
            panel.transform.localPosition = new Vector3(-width / 2 + 7, 0, 0);
            // The panel starts 7 units inside the bound's left edge, so a width of 160 puts it at
            // x = -73. The bar sits 75 units above the top of the bound.
            _offset = new Vector3(0, unit.bound.extents.y + 75, 0);
        }
        else
        {
            float height = 150; //Standard:100
            float barScale = height / 100f; //Standard:100
            _hpScale *= barScale;
            _shieldScale *= barScale;

            panel.transform.localPosition = new Vector3(0, height / 2 - 7, 0);
            // Rotating the panel by -90 degrees turns the bar vertical. The icons get +90 so that
            // they still read upright.
            panel.transform.localEulerAngles = new Vector3(0, 0, -90);
            //set icon rotation
            iconShield.transform.localEulerAngles = new Vector3(0, 0, 90);
            iconHp.transform.localEulerAngles = new Vector3(0, 0, 90);

            _offset = new Vector3(-200, 0, 0);
        }

        //parent
        transform.parent = u.transform;
        _UpdatePos();

        shield = null;
        // Only a shield with a positive maximum at bind time is tracked, which keeps Update's
        // division by shield.hp off zero at that point.
        if (unit.shield != null && unit.shield.hp > 0)
            shield = unit.shield;

        _lastHp = 1;
        _lastShield = 1;

        panelShield.SetActive(shield != null);
        _show = false;
        panel.SetActive(false);

        _init = true;
    }

    public void OnEnable()
    {
        // A first enable before Init does nothing. On a later re-enable, any fade tagged with this
        // component is stopped and the bar restarts hidden at full health.
        if (_init)
        {
            DG.Tweening.DOTween.Kill(this);
            _show = false;
            panel.SetActive(false);

            _gnHp.Init(1);
            _lastHp = 1;
        }
    }

    public void OnDisable()
    {
        DG.Tweening.DOTween.Kill(this);
    }

    /// <summary>
    /// Places the bar at the unit plus the Init offset and zeroes its world rotation, so the bar
    /// stays level even though it is parented to the unit.
    /// </summary>
    void _UpdatePos()
    {
        if (playerTurretPos < 0)
        {
            transform.position = unit.position + _offset;
            transform.eulerAngles = Vector3.zero;
        }else if(playerTurretPos == 0)
        {
            transform.position = unit.position + _offset;
            transform.eulerAngles = Vector3.zero;
        }else if (playerTurretPos == 1)
        {
            transform.position = unit.position + _offset;
            transform.eulerAngles = Vector3.zero;
        }
    }

    void Update()
    {
        if (!VSOption.battleShowHpBar)
            return;
        if (unit != null && unit.isValid)
        {
            _UpdatePos();

            float deltaSum = 0;
            //hp
            float hp = unit.curHp / (float)unit.hp;
            _gnHp.Set(hp);
            barHp.transform.localScale = new Vector3(_gnHp.Get() * _hpScale, barHp.transform.localScale.y, 1);
            _gnHp.Update(Time.deltaTime);
            // Each ratio adds its absolute change to deltaSum. The colour lines pass the
            // renderer's current alpha to CibaColor.Alpha, so recolouring works alongside the fade
            // that Show and Hide drive through alpha. For example, 30 of 100 health gives 0.3,
            // which is below 0.33, so the bar turns riskColor.
            deltaSum += Mathf.Abs(hp - _lastHp);
            _lastHp = hp;

            //color
            if (hp < 0.33f)
                barHp.color = CibaColor.Alpha(riskColor, barHp.color.a);
            else
                barHp.color = CibaColor.Alpha(normalColor, barHp.color.a);

            //shield
            if (shield != null)
            {
                hp = shield.curHp / (float)shield.hp;
                _gnShield.Set(hp);
                barShield.transform.localScale = new Vector3(_gnShield.Get() * _shieldScale, barShield.transform.localScale.y, 1);
                _gnShield.Update(Time.deltaTime);
                deltaSum += Mathf.Abs(hp - _lastShield);
                _lastShield = hp;

                if (shield.IsWork())
                {
                    if (!iconShield.enabled) iconShield.enabled = true;
                    iconShield.color = CibaColor.Alpha(normalColor, iconShield.color.a);
                    if (hp < 0.33f)
                        barShield.color = CibaColor.Alpha(riskColor, barShield.color.a);
                    else
                        barShield.color = CibaColor.Alpha(normalColor, barShield.color.a);
                }
                else
                {
                    // A shield that isn't working hides its icon on turret slots but greys it with
                    // disableColor on equipped units. In both cases the bar turns recoveryColor.
                    if (playerTurretPos >= 0)
                    {
                        //不显示
                        if (iconShield.enabled) iconShield.enabled = false;
                    }
                    else
                    {
                        iconShield.color = CibaColor.Alpha(disableColor, iconShield.color.a);
                    }
                    barShield.color = CibaColor.Alpha(recoveryColor, barShield.color.a);
                }
            }
            else
            {
                //hide icon
                if (iconShield.enabled) iconShield.enabled = false;
                //clear bar
                barShield.transform.localScale = new Vector3(0, barShield.transform.localScale.y, 1);                
            }

            //show?
            if (deltaSum > 0)
            {
                _noChangeTimer = 0;
                if (!_show)
                    Show();
            }
            else
            {
                _noChangeTimer += Time.deltaTime;
                if (_noChangeTimer > 2 && _show)
                    Hide();
            }
        }
        else
        {
            // Without a valid unit, the bar still follows the unit's position. A bar that is shown
            // fades out with factor 0.25, four times shorter than Hide's default.
            _UpdatePos();

            if (_show)
                Hide(0.25f);
        }
    }
    

    /// <summary>
    /// Returns at once while the bar is shown. Otherwise it kills the running fade and tweens from
    /// the current progress to 1 over (1 - progress) * 0.5 seconds, e.g. 0.3 seconds when a
    /// fade-out was stopped at 0.4.
    /// </summary>
    void Show()
    {
        if (_show)
            return;
        DG.Tweening.DOTween.Kill(this);

        _show = true;
        panel.SetActive(true);
        DG.Tweening.DOVirtual.Float(_showingProgress, 1, (1 - _showingProgress) * 0.5f,
            (f) =>
            {
                _showingProgress = f;
                for(int i=0;i< _allRenderers.Length; ++i)
                    _allRenderers[i].color = CibaColor.Alpha(_allRenderers[i].color, f);
            }).SetId(this);
    }

    /// <summary>
    /// Tweens alpha from the current progress to 0 over progress * duration seconds (0.4 seconds
    /// from 0.4 with the default), then deactivates the panel when the tween completes. A Show in
    /// between kills this tween, so the panel stays active.
    /// </summary>
    void Hide(float duration = 1)
    {
        if (!_show)
            return;
        DG.Tweening.DOTween.Kill(this);

        _show = false;
        DG.Tweening.DOVirtual.Float(_showingProgress, 0, _showingProgress * duration,
            (f) =>
            {
                _showingProgress = f;
                for (int i = 0; i < _allRenderers.Length; ++i)
                    _allRenderers[i].color = CibaColor.Alpha(_allRenderers[i].color, f);
            }).SetId(this).OnComplete(
            ()=> { panel.SetActive(false); }
            );
    }
}
