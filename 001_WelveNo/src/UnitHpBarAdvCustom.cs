/*
 * Draws a floating bar for an assembled unit, with separate bars for left, right and back armor
 * beside health and shield. Init reads the unit as an AssembleUnit, maps its parts to the three
 * armor slots and activates only the bars whose slot is filled. Update fills and colours each bar
 * from its ratio every frame and sets one armor icon from whether any armor still works. It also
 * sums the changes: a change shows the panel, and three quiet seconds hide it. Show and Hide share
 * _showingProgress and a tween tagged with this component, so each fade continues from the current
 * alpha.
 */
using UnityEngine;
using DG.Tweening;

class UnitHpBarAdvCustom : MonoBehaviour
{
    public SpriteRenderer barHp;
    float _hpScale;
    public SpriteRenderer barShield;
    float _shieldScale;

    public SpriteRenderer barArmorLeft;
    float _armorLeftScale;
    public SpriteRenderer barArmorRight;
    float _armorRightScale;
    public SpriteRenderer barArmorBack;
    float _armorBackScale;

    public SpriteRenderer iconHp;
    public SpriteRenderer iconShield;
    public SpriteRenderer iconArmor;
    float _lastHp;
    float _lastShield;
    float _lastArmorLeft;
    float _lastArmorRight;
    float _lastArmorBack;
    float _noChangeTimer;

    public GameObject panelArmor;
    public GameObject panel;

    public Color normalColor;
    public Color disableColor;
    public Color riskColor;
    public Color recoveryColor;

    CibaGradientNumber _gnHp = new CibaGradientNumber(1, 0.75f, 0.5f);
    CibaGradientNumber _gnShield = new CibaGradientNumber(1, 0.75f, 0.5f);

    CibaGradientNumber _gnArmorLeft = new CibaGradientNumber(1, 0.75f, 0.5f);
    CibaGradientNumber _gnArmorRight = new CibaGradientNumber(1, 0.75f, 0.5f);
    CibaGradientNumber _gnArmorBack = new CibaGradientNumber(1, 0.75f, 0.5f);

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
        _armorLeftScale = barArmorLeft.transform.localScale.x;
        _armorRightScale = barArmorRight.transform.localScale.x;
        _armorBackScale = barArmorBack.transform.localScale.x;
        // Each prefab bar width is captured once here. Update multiplies it by the value from the
        // matching gradient number.
        _allRenderers = GetComponentsInChildren<SpriteRenderer>();
    }

    public void Init(Unit u)
    {
        unit = u;
        
        //parent
        transform.parent = u.transform;
        // The offset puts the bar past the unit's upper-right corner by the bound's extents plus
        // 175 and 150. For example, extents (100, 50, 0) give (275, 200, 0).
        _offset = unit.bound.extents + new Vector3(175, 150, 0);
        _UpdatePos();

        shield = null;
        armorBack = null;
        armorLeft = null;
        armorRight = null;
        armorSimple = null;

        // A shield is tracked only if its maximum was positive at bind time, which keeps the
        // division by shield.hp off zero at that point.
        if (unit.shield != null && unit.shield.hp > 0)
            shield = unit.shield;
        

        // The cast result is used without a check, so Init requires an AssembleUnit. A part whose
        // partImp is not an Armor leaves its slot null, and a later part in the same slot
        // overwrites an earlier one.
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

        // Bars for empty slots are deactivated. Update leaves them untouched because each armor
        // block is guarded by its null check.
        barArmorLeft.gameObject.SetActive(armorLeft != null);
        barArmorRight.gameObject.SetActive(armorRight != null);
        barArmorBack.gameObject.SetActive(armorBack != null);

        _show = false;
        panel.SetActive(false);

        _init = true;

        // Starting every last ratio at 1 makes the first Update count any missing value as a
        // change and show the bar.
        _lastHp = 1;
        _lastShield = 1;
        _lastArmorLeft = 1;
        _lastArmorRight = 1;
        _lastArmorBack = 1;
    }

    void _UpdatePos()
    {
        transform.position = unit.transform.position + _offset;
        transform.eulerAngles = Vector3.zero;
    }

    public void OnEnable()
    {
        if (_init)
        {
            // Runs only after Init. A re-enable kills any tagged fade, hides the panel and resets
            // all five gradient numbers and last ratios to full.
            DG.Tweening.DOTween.Kill(this);
            _show = false;
            panel.SetActive(false);

            _gnHp.Init(1);
            _lastHp = 1;
            _gnShield.Init(1);
            _lastShield = 1;
            _gnArmorLeft.Init(1);
            _lastArmorLeft = 1;
            _gnArmorBack.Init(1);
            _lastArmorBack = 1;
            _gnArmorRight.Init(1);
            _lastArmorRight = 1;
        }
    }

    public void OnDisable()
    {
        DG.Tweening.DOTween.Kill(this);
    }

    void Update()
    {
        // The fade takes progress * 0.01 seconds, so turning the option off clears a bar that is
        // shown almost at once. Later frames stop at the check below.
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
                // hp is reused for the shield ratio, so the 0.33 test below applies to the shield
                // rather than to health.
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
                // Without a shield, the icon stays visible in disableColor and the bar is cleared
                // to zero width.
                iconShield.color = CibaColor.Alpha(disableColor, iconShield.color.a);
                //clear bar
                barShield.transform.localScale = new Vector3(0, barShield.transform.localScale.y, 1);
            }

            //armor
            if (armorLeft != null)
            {
                // Example: 40 of 200 armor gives 0.2, which shows riskColor while the armor works.
                // Armor that isn't working shows recoveryColor whatever its ratio.
                hp = armorLeft.curArmorHp / (float)armorLeft.armorHp;
                _gnArmorLeft.Set(hp);
                barArmorLeft.transform.localScale = new Vector3(_gnArmorLeft.Get() * _armorLeftScale, barArmorLeft.transform.localScale.y, 1);
                _gnArmorLeft.Update(Time.deltaTime);
                deltaSum += Mathf.Abs(hp - _lastArmorLeft);
                _lastArmorLeft = hp;

                if (!armorLeft.IsWork())
                {
                    barArmorLeft.color = CibaColor.Alpha(recoveryColor, barArmorLeft.color.a);
                }
                else
                {
                    if (hp < 0.33f)
                        barArmorLeft.color = CibaColor.Alpha(riskColor, barArmorLeft.color.a);
                    else
                        barArmorLeft.color = CibaColor.Alpha(normalColor, barArmorLeft.color.a);
                }
            }
            // The right and back blocks repeat the left one, each with its own gradient number,
            // width and last ratio.
            if (armorRight != null)
            {
                hp = armorRight.curArmorHp / (float)armorRight.armorHp;
                _gnArmorRight.Set(hp);
                barArmorRight.transform.localScale = new Vector3(_gnArmorRight.Get() * _armorRightScale, barArmorRight.transform.localScale.y, 1);
                _gnArmorRight.Update(Time.deltaTime);
                deltaSum += Mathf.Abs(hp - _lastArmorRight);
                _lastArmorRight = hp;

                if (!armorRight.IsWork())
                {
                    barArmorRight.color = CibaColor.Alpha(recoveryColor, barArmorRight.color.a);
                }
                else
                {
                    if (hp < 0.33f)
                        barArmorRight.color = CibaColor.Alpha(riskColor, barArmorRight.color.a);
                    else
                        barArmorRight.color = CibaColor.Alpha(normalColor, barArmorRight.color.a);
                }
            }
            if (armorBack != null)
            {
                hp = armorBack.curArmorHp / (float)armorBack.armorHp;
                _gnArmorBack.Set(hp);
                barArmorBack.transform.localScale = new Vector3(_gnArmorBack.Get() * _armorBackScale, barArmorBack.transform.localScale.y, 1);
                _gnArmorBack.Update(Time.deltaTime);
                deltaSum += Mathf.Abs(hp - _lastArmorBack);
                _lastArmorBack = hp;

                if (!armorBack.IsWork())
                {
                    barArmorBack.color = CibaColor.Alpha(recoveryColor, barArmorBack.color.a);
                }
                else
                {
                    if (hp < 0.33f)
                        barArmorBack.color = CibaColor.Alpha(riskColor, barArmorBack.color.a);
                    else
                        barArmorBack.color = CibaColor.Alpha(normalColor, barArmorBack.color.a);
                }
            }

            //icon
            if (
                (armorLeft == null || !armorLeft.IsWork()) &&
                (armorRight == null || !armorRight.IsWork()) &&
                (armorBack == null || !armorBack.IsWork()))
            {
                // The icon greys out only when no slot holds a working armor, including when all
                // three slots are empty. One working armor keeps it in normalColor.
                iconArmor.color = CibaColor.Alpha(disableColor, iconArmor.color.a);
            }
            else
            {
                iconArmor.color = CibaColor.Alpha(normalColor, iconArmor.color.a);
            }


            //show?
            if (deltaSum > 0.0001f)
            {
                // A summed change below 0.0001 is ignored, so float noise does not keep the bar
                // shown. A real change resets the quiet timer.
                _noChangeTimer = 0;
                if (!_show)
                    Show();
            }
            else
            {
                _noChangeTimer += Time.deltaTime;
                // Three unchanged seconds are needed here, about 180 frames at 60 per second,
                // before the fade-out starts.
                if (_noChangeTimer > 3 && _show)
                    Hide();
            }
        }else
        {
            // A missing or invalid unit stops position updates, and a bar that is shown fades with
            // factor 0.5.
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
        // Tweens from the current progress to 1 over (1 - progress) * 0.25 seconds, e.g. 0.25
        // seconds from fully hidden.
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
        // Tweens alpha to 0 over progress * duration seconds, then deactivates the panel. A Show
        // before completion kills the tween, so the panel stays active.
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
