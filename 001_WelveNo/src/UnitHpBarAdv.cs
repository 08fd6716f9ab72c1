/*
 * Shows a floating bar with a unit's health, shield and armor, fading it in while the values
 * change and out after two quiet seconds. Init binds the unit and picks the shield and armor to
 * track: a simple unit supplies one armor, while the parts of an assembled unit are searched for
 * left, right and back armor. Update reads each tracked ratio per frame, scales and colours its
 * bar, and sums the change, and that sum drives Show and Hide. The two fades share
 * _showingProgress and a tween tagged with this component, so each new fade continues from the
 * current alpha. Turning the display option off while the bar is shown fades it out almost at
 * once.
 */
using UnityEngine;
using DG.Tweening;

class UnitHpBarAdv : MonoBehaviour
{
    public SpriteRenderer barHp;
    float _hpScale;
    public SpriteRenderer barShield;
    float _shieldScale;
    public SpriteRenderer barArmorSimple;
    float _armorSimpleScale;

    public SpriteRenderer iconHp;
    public SpriteRenderer iconShield;
    public SpriteRenderer iconArmor;
    float _lastHp;
    float _lastShield;
    float _lastArmorSimple;
    float _noChangeTimer;

    public GameObject panelArmor;
    public GameObject panel;

    public Color normalColor;
    public Color disableColor;
    public Color riskColor;
    public Color recoveryColor;

    CibaGradientNumber _gnHp = new CibaGradientNumber(1, 0.75f, 0.5f);
    CibaGradientNumber _gnShield = new CibaGradientNumber(1, 0.75f, 0.5f);
    CibaGradientNumber _gnArmorSimple = new CibaGradientNumber(1, 0.75f, 0.5f);

    Shield shield;

    Armor armorLeft;
    Armor armorBack;
    Armor armorRight;
    Armor armorSimple;

    [HideInInspector]
    public Unit unit;
    bool _init;
    Vector3 _offset;

    bool _show;
    float _showingProgress;
    SpriteRenderer[] _allRenderers;

    void Awake()
    {
        _hpScale = barHp.transform.localScale.x;
        _shieldScale = barShield.transform.localScale.x;
        _armorSimpleScale = barArmorSimple.transform.localScale.x;
        _allRenderers = GetComponentsInChildren<SpriteRenderer>();
    }

    public void Init(Unit u)
    {
        unit = u;
        
        //parent
        transform.parent = u.transform;
        // The offset is the bound's extents plus a fixed margin, which places the bar past the
        // unit's upper-right corner. For example, extents (100, 50, 0) give (275, 200, 0).
        _offset = unit.bound.extents + new Vector3(175, 150, 0);
        _UpdatePos();

        // Both icons are enabled again here because Update disables them when the shield or simple
        // armor is missing.
        iconShield.enabled = true;
        iconArmor.enabled = true;
        shield = null;
        armorBack = null;
        armorLeft = null;
        armorRight = null;
        armorSimple = null;

        // Only a shield with a positive maximum at bind time is tracked, which keeps the division
        // by shield.hp in Update off zero at that point.
        if (unit.shield != null && unit.shield.hp > 0)
            shield = unit.shield;
        if (unit.unitClass == UnitClass.Simple)
        {
            // A simple unit exposes a single armor, and the armor panel is shown only when it
            // exists.
            armorSimple = (unit as SimpleUnit).armor;
            panelArmor.SetActive(armorSimple != null);
        }
        else
        {
            // Each slot takes its part's partImp as Armor. A part whose partImp is not an Armor
            // leaves the slot null, and a later part in the same slot replaces an earlier one. The
            // armor panel is shown when any slot is filled.
            var parts = (unit as AssembleUnit).allParts;
            for (int i=0;i< parts.Length;++i)
            {
                switch(parts[i].partSub)
                {
                    case PartSub.ArmorLeft:
                        armorLeft = parts[i].partImp as Armor;
                        break;
                    case PartSub.ArmorRight:
                        armorRight = parts[i].partImp as Armor;
                        break;
                    case PartSub.ArmorBack:
                        armorBack = parts[i].partImp as Armor;
                        break;
                }
            }
            if (armorLeft == null && armorRight == null && armorBack == null)
            {
                panelArmor.SetActive(false);
            }
            else
            {
                panelArmor.SetActive(true);
            }
        }
        
        _show = false;
        panel.SetActive(false);

        _init = true;

        // Starting the last ratios at 1 makes the first Update treat any missing value as a change
        // and show the bar.
        _lastHp = 1;
        _lastShield = 1;
        _lastArmorSimple = 1;
    }

    void _UpdatePos()
    {
        // Follows the unit's transform each frame and zeroes the world rotation, so the bar stays
        // level while it is parented to the unit.
        transform.position = unit.transform.position + _offset;
        transform.eulerAngles = Vector3.zero;
    }

    public void OnEnable()
    {
        // Runs only after Init. A re-enable kills any tagged fade, hides the panel and resets
        // every gradient number and last ratio to full.
        if (_init)
        {
            DG.Tweening.DOTween.Kill(this);
            _show = false;
            panel.SetActive(false);

            _gnHp.Init(1);
            _lastHp = 1;
            _gnShield.Init(1);
            _lastShield = 1;
            _gnArmorSimple.Init(1);
            _lastArmorSimple = 1;
        }
    }

    public void OnDisable()
    {
        DG.Tweening.DOTween.Kill(this);
    }

    void Update()
    {
        // Hide(0.01f) fades over progress * 0.01 seconds, i.e. 0.01 seconds from full alpha, so
        // switching the option off removes the bar almost immediately. Later frames stop at the
        // check below.
        if (_show && !VSOption.battleShowHpBar)
        {
            Hide(0.01f);
            _show = false;
            return;
        }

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
                    iconShield.color = CibaColor.Alpha(normalColor, iconShield.color.a);
                    if (hp < 0.33f)
                        barShield.color = CibaColor.Alpha(riskColor, barShield.color.a);
                    else
                        barShield.color = CibaColor.Alpha(normalColor, barShield.color.a);
                }
                else
                {
                    iconShield.color = CibaColor.Alpha(disableColor, iconShield.color.a);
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

            //armor
            if (armorSimple != null)
            {
                // Armor uses curArmorHp over armorHp and the same 0.33 risk threshold as health.
                // Armor that isn't working turns its bar recoveryColor and greys the icon.
                hp = armorSimple.curArmorHp / (float)armorSimple.armorHp;
                _gnArmorSimple.Set(hp);
                barArmorSimple.transform.localScale = new Vector3(_gnArmorSimple.Get() * _armorSimpleScale, barArmorSimple.transform.localScale.y, 1);
                _gnArmorSimple.Update(Time.deltaTime);
                deltaSum += Mathf.Abs(hp - _lastArmorSimple);
                _lastArmorSimple = hp;

                if (armorSimple.IsWork())
                {
                    iconArmor.color = CibaColor.Alpha(normalColor, iconArmor.color.a);
                    if (hp < 0.33f)
                        barArmorSimple.color = CibaColor.Alpha(riskColor, barArmorSimple.color.a);
                    else
                        barArmorSimple.color = CibaColor.Alpha(normalColor, barArmorSimple.color.a);
                }
                else
                {
                    iconArmor.color = CibaColor.Alpha(disableColor, iconArmor.color.a);
                    barArmorSimple.color = CibaColor.Alpha(recoveryColor, barArmorSimple.color.a);
                }
            }
            else
            {
                //hide icon
                if (iconArmor.enabled) iconArmor.enabled = false;
                //clear bar
                barArmorSimple.transform.localScale = new Vector3(0, barArmorSimple.transform.localScale.y, 1);
            }

            //show?
            if (deltaSum > 0.0001f)
            {
                // A summed change below 0.0001 is ignored, so float noise does not keep the bar
                // visible. A real change resets the quiet timer and shows the bar.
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
        }else
        {
            // With a missing or invalid unit, the position is no longer updated, and a bar that is
            // shown fades out with factor 0.5.
            if (_show)
                Hide(0.5f);
        }
    }
    void Show()
    {
        if (_show)
            return;
        DG.Tweening.DOTween.Kill(this);

        _show = true;
        panel.SetActive(true);
        // Tweens from the current progress to 1 over (1 - progress) * 0.25 seconds, e.g. 0.15
        // seconds from 0.4. The kill before it makes this the only tween tagged with this
        // component.
        DG.Tweening.DOVirtual.Float(_showingProgress, 1, (1 - _showingProgress) * 0.25f,
            (f) =>
            {
                _showingProgress = f;
                for(int i=0;  i< _allRenderers.Length; ++i)
                {
                    _allRenderers[i].color = CibaColor.Alpha(_allRenderers[i].color, f);
                }
            }).SetId(this);
    }

    void Hide(float duration = 1)
    {
        if (!_show)
            return;
        DG.Tweening.DOTween.Kill(this);

        _show = false;
        // Tweens alpha to 0 over progress * duration seconds and deactivates the panel on
        // completion. A Show before then kills this tween, so the panel stays active.
        DG.Tweening.DOVirtual.Float(_showingProgress, 0, _showingProgress * duration,
            (f) =>
            {
                _showingProgress = f;
                for (int i = 0; i < _allRenderers.Length; ++i)
                {
                    _allRenderers[i].color = CibaColor.Alpha(_allRenderers[i].color, f);
                }
            }).SetId(this).OnComplete(
            () => { panel.SetActive(false); }
            );
    }
}
