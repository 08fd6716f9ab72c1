/*
 * Floating battle text that a caller starts with Show or ShowPunch. Update then animates it until
 * it hands itself back through BattleTextPopManager.Free. Show places the text, picks a drift
 * direction and sets timings from a static counter shared by all instances. Update moves the text
 * while the timer is below the move time, then shrinks its scale to zero between the fade and show
 * times. Punch pops add a scale pulse, crit pops use faster and longer timings, and the rest use
 * the normal set.
 */
using UnityEngine;
using System;

public class BattleTextPop : MonoBehaviour
{
    [HideInInspector]
    public bool crit;
    [HideInInspector]
    public bool punch;
    [HideInInspector]
    public float timer;
    [HideInInspector]
    public Vector3 dir;

    private const float MOVE_TIME = 0.2f;
    private const float FACE_TIME = 0.8f;
    private const float SHOW_TIME = 1.2f;

    private float speed = 750f;
    /// <summary>
    /// Show reads this value for its drift width before recomputing it, so each call uses the
    /// previous call's move time, or 0.1 on the first call.
    /// </summary>
    private float moveTime = MOVE_TIME*0.5f;
    private float fadeTime = FACE_TIME;
    private float showTime = SHOW_TIME;

    private const float speedCrit = 1500f;
    private const float MOVE_TIME_CRIT = 0.1f;
    private const float FACE_TIME_CRIT = 1.15f;
    private const float SHOW_TIME_CRIT = 1.5f;

    private float moveTimeCrit = MOVE_TIME_CRIT;
    private float fadeTimeCrit = FACE_TIME_CRIT;
    private float showTimeCrit = SHOW_TIME_CRIT;

    private float scale = 1f;

    private float randomFactor = 1f;

    private bool shown = false;

    [HideInInspector]
    public TextMesh textMesh;
    [HideInInspector]
    public MeshRenderer meshRenderer;

    private CibaTextMeshLocalize cibaText;

    [HideInInspector]
    public int typeIndex;

    /// <summary>
    /// Needs a TextMesh, a MeshRenderer and a CibaTextMeshLocalize on the same object, because Show
    /// uses all three without null checks.
    /// </summary>
    void Awake()
    {
        textMesh = GetComponent<TextMesh>();
        meshRenderer = GetComponent<MeshRenderer>();
        cibaText = GetComponent<CibaTextMeshLocalize>();
        meshRenderer.sortingLayerName = "UIInGame";
        meshRenderer.sortingOrder = 0;
    }
    public void Show(Vector3 p, bool crit, string info, float referenceSize = -1f, int fontSize = 42, int charSize = 12)
    {
        p.z = -5f;
        this.timer = 0f;
        this.crit = crit;
        this.punch = false;

        // Caps the drift width at 200. A negative referenceSize, which is the default, gives no
        // sideways drift.
        if(referenceSize > 200f)
        {
            referenceSize = 200f;
        }

        if(referenceSize < 0f)
        {
            dir.x = 0f;
        }
        else
        {
            // dir.x times speed times moveTime is the sideways travel. With referenceSize 150 and
            // moveTime 0.1, factorX is 150 / 75 = 2, so travel reaches up to 150 units either way.
            float factorX = referenceSize / (speed * moveTime);
            dir.x = factorX * UnityEngine.Random.Range(-1f, 1f);
        }

        // The counter cycles 0 to 7, so randomFactor steps 0.75, 0.85 … 1.45 across successive
        // pops, staggering their timings. At 0.75 a normal pop moves for 0.15 s and lives 0.9 s.
        randomFactor = 0.75f + _positionCounter * 0.1f;
        _positionCounter = (_positionCounter + 1) % 8;

        moveTime = MOVE_TIME * randomFactor;
        fadeTime = FACE_TIME;
        showTime = SHOW_TIME * randomFactor;

        moveTimeCrit = MOVE_TIME_CRIT * randomFactor;
        fadeTimeCrit = FACE_TIME_CRIT;
        showTimeCrit = SHOW_TIME_CRIT;

        // Text above y 1400 drifts down from the given point. Lower text starts 30 units higher
        // and drifts up.
        if(p.y > 1400f)
        {
            dir.y = -1f;
            transform.position = CibaMath.Z(p, -9.5f);
        }
        else
        {
            transform.position = CibaMath.Z(p, -9.5f) + new Vector3(0f, 30f, 0f);
            dir.y = 1f;
        }
        dir.z = 0f;

        textMesh.text = info;
        // Adds the localization component's adjust to the requested font size. The Color overload
        // below uses fontSize as given.
        textMesh.fontSize = fontSize + cibaText.adjust;
        textMesh.characterSize = charSize;

        if(crit)
        {
            scale = 1.25f;
            transform.localScale = new Vector3(scale, scale, 1f);
        }
        else
        {
            scale = 1f;
            transform.localScale = Vector3.one;
        }

        shown = true;
    }
    public void Show(Vector3 p, bool crit, string info, Color color, float referenceSize = -1f, int fontSize = 42, int charSize = 12)
    {
        this.timer = 0f;
        this.crit = crit;
        this.punch = false;

        // Unlike the first overload, this caps drift at 300, leaves p.z and showTime unscaled, and
        // sets the text color.
        if(referenceSize > 300f)
        {
            referenceSize = 300f;
        }

        if(referenceSize < 0f)
        {
            dir.x = 0f;
        }
        else
        {
            float factorX = referenceSize / (speed * moveTime);
            dir.x = factorX * UnityEngine.Random.Range(-1f, 1f);
        }

        randomFactor = 0.75f + _positionCounter * 0.1f;
        _positionCounter = (_positionCounter + 1) % 8;

        moveTime = MOVE_TIME * randomFactor;
        fadeTime = FACE_TIME;
        showTime = SHOW_TIME;

        moveTimeCrit = MOVE_TIME_CRIT * randomFactor;
        fadeTimeCrit = FACE_TIME_CRIT;
        showTimeCrit = SHOW_TIME_CRIT;

        if(p.y > 1400f)
        {
            dir.y = -1f;
            transform.position = CibaMath.Z(p, -9.5f);
        }
        else
        {
            transform.position = CibaMath.Z(p, -9.5f) + new Vector3(0f, 30f, 0f);
            dir.y = 1f;
        }
        dir.z = 0f;

        textMesh.color = color;
        textMesh.text = info;
        textMesh.fontSize = fontSize;
        textMesh.characterSize = charSize;

        if(crit)
        {
            scale = 1.25f;
            transform.localScale = new Vector3(scale, scale, 1f);
        }
        else
        {
            scale = 1f;
            transform.localScale = Vector3.one;
        }

        shown = true;
    }
    public void ShowPunch(Vector3 p, string info, Color color, float referenceSize = -1f, int fontSize = 42, int charSize = 12)
    {
        // Uses the first overload as a crit pop, then overrides the color and sets punch so that
        // Update takes the pulse branch.
        this.Show(p, true, info, referenceSize, fontSize, charSize);
        textMesh.color = color;
        punch = true;
    }

    static int _positionCounter = 0;

    void Update()
    {
        if(Common.pause) return;
        if(!shown) return;
        this.timer += Time.deltaTime;
        if(punch)
        {
            // After its show time the text returns itself to the manager and stops updating until
            // the next Show.
            if(this.timer > showTimeCrit)
            {
                BattleTextPopManager.Free(this);
                shown = false;
                return;
            }

            // Movement is a per-second speed times the frame time, so travel does not depend on
            // frame rate.
            float moveSpeed = speedCrit * Time.deltaTime;
            if(this.timer < moveTimeCrit)
            {
                this.transform.position += this.dir * moveSpeed;
            }

            if(this.timer < moveTimeCrit + 0.4f && this.timer > moveTimeCrit)
            {
                float punchMoveTime = MOVE_TIME_CRIT;
                // For 0.4 s after the move, PingPong with length 0.1 bounces factor between 1 and
                // 1.25 every 0.2 s. Scale therefore peaks at 1.25 × 1.25 ≈ 1.56.
                float factor = Mathf.PingPong(this.timer - moveTimeCrit, punchMoveTime) / punchMoveTime * 0.25f + 1f;
                this.transform.localScale = new Vector3(factor * scale, factor * scale, 1f);
            }
            if(this.timer > fadeTimeCrit)
            {
                // Shrinks linearly to zero. With fade at 1.15 and show at 1.5, a timer of 1.325
                // gives factor 0.5.
                float factor = 1f - (this.timer - fadeTimeCrit) / (showTimeCrit - fadeTimeCrit);
                this.transform.localScale = new Vector3(factor * scale, factor * scale, 1f);
            }
            else if(this.timer > moveTimeCrit + 0.4f)
            {
                // Once the pulse window ends and before the fade starts, scale snaps back to the
                // crit base.
                this.transform.localScale = new Vector3(scale, scale, 1f);
            }
        }
        else if(crit)
        {
            if(this.timer > showTimeCrit)
            {
                BattleTextPopManager.Free(this);
                shown = false;
                return;
            }

            float moveSpeed = speedCrit * Time.deltaTime;
            if(this.timer < moveTimeCrit)
            {
                this.transform.position += this.dir * moveSpeed;
            }

            if(this.timer > fadeTimeCrit)
            {
                float factor = 1f - (this.timer - fadeTimeCrit) / (showTimeCrit - fadeTimeCrit);
                this.transform.localScale = new Vector3(factor * scale, factor * scale, 1f);
            }
        }
        else
        {
            if(this.timer > showTime)
            {
                BattleTextPopManager.Free(this);
                shown = false;
                return;
            }

            float moveSpeed = speed * Time.deltaTime;
            if(this.timer < moveTime)
            {
                this.transform.position += this.dir * moveSpeed;
            }

            if(this.timer > fadeTime)
            {
                // The normal fade runs from 0.8 s to showTime. showTime is 0.9 to 1.74 s depending
                // on randomFactor, or 1.2 s from the Color overload.
                float factor = 1f - (this.timer - fadeTime) / (showTime - fadeTime);
                this.transform.localScale = new Vector3(factor * scale, factor * scale, 1f);
            }
        }
    }
}
