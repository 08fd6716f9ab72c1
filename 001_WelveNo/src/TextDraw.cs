/*
 * Shows short-lived colored labels at world positions through immediate-mode GUI, fades each one
 * out over its lifetime and disables itself when none remain.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TextDraw : MonoBehaviour
{

    struct TextInfo
    {
        public string text;
        public float timer;
        public float duration;
        public Vector3 pos;
        public float r;
        public float g;
        public float b;
    }

    List<TextInfo> m_List = new List<TextInfo>();

    public TextDraw()
    {

    }

    public void Show(string str, float time, Vector3 pos, float r, float g, float b)
    {
        TextInfo info;
        info.text = str;
        info.timer = info.duration = time;
        info.pos = Camera.main.WorldToScreenPoint(pos);
        // GUI coordinates start at the top left while screen points start at the bottom left, so y
        // is flipped.
        info.pos.y = Screen.height - info.pos.y;
        info.r = r;
        info.g = g;
        info.b = b;

        m_List.Add(info);

        // Turns back on the component that Update disables when the list empties.
        enabled = true;
    }

    void Update()
    {
        // The loop runs backward so RemoveAt does not shift entries not yet visited. TextInfo is a
        // struct, so its copy is changed and then written back.
        for (int i = m_List.Count - 1; i >= 0; --i)
        {
            float timer = m_List[i].timer - Time.deltaTime;
            if (timer < 0)
            {
                m_List.RemoveAt(i);
            }
            else
            {
                TextInfo info = m_List[i];
                info.timer = timer;
                m_List[i] = info;
            }
        }

        if (m_List.Count == 0)
        {
            enabled = false;
        }
    }

    void OnGUI()
    {
        foreach (TextInfo it in m_List)
        {
            TextInfo info = it;

            // Alpha is remaining time over total time, so 0.5 seconds left of 2 gives 0.25.
            float alpha = info.timer / info.duration;

            GUI.skin.label.normal.textColor = new Color(info.r, info.g, info.b, alpha);
            GUI.skin.label.fontSize = 16;
            GUI.Label(new Rect(info.pos.x, info.pos.y, 100, 100), info.text);
        }
    }
}
