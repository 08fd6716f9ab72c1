/*
 * Draws numbers as rows of digit sprites that drift briefly and then fade, recycling the digit
 * GameObjects through a queue. DrawNumber takes digits from the queue, centers them on the given
 * point and records them as a NumberItem in m_Items. Update advances each item's timer, moves and
 * fades its digits, and hands them back to the queue after showTime. The singleton is created on
 * first access to instance, and the pause flag freezes all timers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One drawn number: its digit objects, whether it is drawn large, the seconds since it appeared
/// and its drift direction.
/// </summary>
public class NumberItem
{
    public List<GameObject> numberList = new List<GameObject>();
    public bool crit;
    public float timer;
    public Vector3 dir;
    
    public NumberItem()
    {
    }
}

public class NumberDraw : MonoBehaviour
{
    /// <summary>
    /// Each sprite set is indexed by digit value, so it must hold the digits 0 to 9 at indices 0 to
    /// 9.
    /// </summary>
    public Sprite[] numbers1;
    public Sprite[] numbers2;
    public Sprite[] numbers3;

    const float speed = 200.0f;
    const float moveTime = 0.2f;
    const float fadeTime = 0.5f;
    const float showTime = 0.75f;

    const float speedCrit = 400.0f; // beisu
    const float moveTimeCrit = 0.1f;
    const float fadeTimeCrit = 0.5f;

    Queue<GameObject> m_NumberQueue = new Queue<GameObject>();
    LinkedList<NumberItem> m_Items = new LinkedList<NumberItem>();
    static NumberDraw m_Instance;

    public static NumberDraw instance
    {
        get
        {
            if (m_Instance == null)
            {
                Init();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// AddComponent runs Awake at once, so the 50 pooled digits exist before the sprite sets load.
    /// Each call makes a new holder object and replaces m_Instance.
    /// </summary>
    public static void Init()
    {
        GameObject misc = GameObject.Find("Misc");
        if (misc == null)
        {
            misc = new GameObject("Misc");
        }
        GameObject go = new GameObject("NumberDraw");
        go.transform.SetParent(misc.transform);
        m_Instance = go.AddComponent<NumberDraw>();

        m_Instance.numbers1 = Resources.LoadAll<Sprite>("Misc/Image/number");
        m_Instance.numbers2 = Resources.LoadAll<Sprite>("Misc/Image/number2");
        m_Instance.numbers3 = Resources.LoadAll<Sprite>("Misc/Image/number3");
    }

    void OnDestroy()
    {
        // Clearing the static lets the next access to instance build a fresh object.
        m_Instance = null;
    }

    public void DrawDamageUnit(int number , int damagedFaction , Vector3 p , bool crit)
    {
        if (damagedFaction == Common.faction1) {
            DrawNumber(numbers3 , number , p , crit);
        }
        else {
            DrawNumber(numbers1, number, p, crit);
        }
    }

    public void DrawDamageShield(int number, int damagedFaction, Vector3 p , bool crit)
    {
            DrawNumber(numbers2, number, p, crit);
    }

    public void DrawDamageArmor(int number, int damagedFaction, Vector3 p , bool crit)
    {
        DrawNumber(numbers3, number, p, crit);
    }

    public void DrawNumberGreen(int number, Vector3 p, bool crit = false)
    {
        DrawNumber(numbers1, number, p, crit);
    }

    public void DrawNumberYellow(int number, Vector3 p, bool crit = false)
    {
        DrawNumber(numbers2, number, p, crit);
    }

    public void DrawNumberRed(int number, Vector3 p, bool crit = false)
    {
        DrawNumber(numbers3, number, p, crit);
    }

    void DrawNumber(Sprite[] numberSprite, int number, Vector3 p, bool crit)
    {
        NumberItem item = new NumberItem();
        item.crit = crit;
        item.timer = 0.0f;

        // Each character indexes the sprite set by its offset from '0', so number must be
        // non-negative.
        string str = number.ToString();
        Alloc(str.Length); //先分配  防止循环里分配影响正确性

        float length = 0.0f;
        for (int i = 0; i < str.Length; i++)
        {
            GameObject go = m_NumberQueue.Dequeue();
            go.GetComponent<SpriteRenderer>().sprite = numberSprite[str[i] - '0'];
            go.GetComponent<SpriteRenderer>().color = Color.white;

            item.numberList.Add(go);
            // Width is summed in world units as pixel width over pixels per unit; three 32-pixel
            // digits at 100 pixels per unit give 0.96.
            length += go.GetComponent<SpriteRenderer>().sprite.rect.width / go.GetComponent<SpriteRenderer>().sprite.pixelsPerUnit;
        }

        float scaleFactor = 1.0f;
        if (crit)
        {
            scaleFactor = 2.0f;
            length *= 2.0f;
        }

        // Starting half the width to the left centers the row on p. With crit, that 0.96 row
        // becomes 1.92 wide and starts 0.96 left of p.
        p.x = p.x - length / 2.0f;
        p.z = -5f;
        for (int i = 0; i < item.numberList.Count; i++)
        {
            item.numberList[i].transform.position = p;
            item.numberList[i].transform.eulerAngles = Vector3.zero;
            item.numberList[i].transform.localScale = Vector3.one * scaleFactor;
            p.x += item.numberList[i].GetComponent<SpriteRenderer>().sprite.rect.width * scaleFactor / item.numberList[i].GetComponent<SpriteRenderer>().sprite.pixelsPerUnit;
        }

        // Numbers above y = 0 drift downward and the rest drift upward, with a random sideways
        // part from -0.5 to 0.5. The direction is not normalized.
        if (p.y > 0.0f) {
            item.dir.y = -1.0f;
        }
        else
        {
            item.dir.y = 1.0f;
        }
        item.dir.x = Random.Range(-0.5f, 0.5f);
        item.dir.z = 0.0f;
        m_Items.AddLast(item);
    }

    void _RemoveNumber(NumberItem ni)
    {
        // Digits are blanked and parked far away rather than destroyed, so Alloc only creates
        // objects when the queue runs short.
        for (int i = 0; i < ni.numberList.Count; i++)
        {
            ni.numberList[i].GetComponent<SpriteRenderer>().sprite = null;
            ni.numberList[i].transform.localPosition = Const.FAR_AWAY;
            m_NumberQueue.Enqueue(ni.numberList[i]);
        }
        ni.numberList.Clear();
        ni = null;
    }

    void Alloc(int n)
    {
        // Creates only the shortfall: with 2 queued and n = 5 it makes 3, and with enough queued
        // the loop does not run.
        for (int i = n - m_NumberQueue.Count; i > 0; i--)
        {
            GameObject go = new GameObject("Number");
            go.AddComponent<SpriteRenderer>();
            go.transform.SetParent(transform);
            go.GetComponent<SpriteRenderer>().sprite = null;
            go.transform.localPosition = Const.FAR_AWAY;
            m_NumberQueue.Enqueue(go);
        }
    }

    void Awake()
    {
        Alloc(50);
    }

    void Update()
    {
        if (Common.pause) {
            return;
        }

        LinkedListNode<NumberItem> iter = m_Items.First;

        while (iter != null)
        {
            iter.Value.timer += Time.deltaTime;

            if (iter.Value.timer > showTime)
            {
                _RemoveNumber(iter.Value);

                // The next node is taken before removal, so the walk continues past the removed
                // item.
                LinkedListNode<NumberItem> byebye = iter;
                iter = iter.Next;
                m_Items.Remove(byebye);
            }
            else
            {
                NumberItem item = iter.Value;
                for (int i = 0; i < item.numberList.Count; i++)
                {
                    if (item.crit) {
                        // Critical numbers move at 400 units per second for 0.1 seconds and plain
                        // ones at 200 for 0.2, so both travel about 40 units along dir.
                        float crit_distance = speedCrit * Time.deltaTime;
                        if (item.timer < moveTimeCrit) {
                            item.numberList[i].transform.position += item.dir * crit_distance;
                        }
                        if (item.timer > fadeTime) {
                            Color color = item.numberList[i].GetComponent<SpriteRenderer>().color;
                            // Alpha falls linearly from 1 at 0.5 seconds to 0 at showTime, so it
                            // is 0.5 at 0.625 seconds.
                            color.a = 1.0f - (item.timer - fadeTime) / (showTime - fadeTime);
                            item.numberList[i].GetComponent<SpriteRenderer>().color = color;
                        }
                    }
                    else {
                        float distance = speed * Time.deltaTime;
                        if (item.timer < moveTime) {
                            item.numberList[i].transform.position += item.dir * distance;
                        }
                        if (item.timer > fadeTime) {
                            Color color = item.numberList[i].GetComponent<SpriteRenderer>().color;
                            color.a = 1.0f - (item.timer - fadeTime) / (showTime - fadeTime);
                            item.numberList[i].GetComponent<SpriteRenderer>().color = color;
                        }
                    }
                }
                iter = iter.Next;
            }
        }
    }
}
