/*
 * Shows a brief shield flash. Play(angle) rotates the mesh about z, sets a 0.8 s countdown and
 * enables the renderer. Each unpaused frame, Update fades vertex alpha linearly from alphaScale to
 * zero while the countdown runs, then hides the renderer. inPlay and playLeftTime expose the
 * countdown to callers.
 */
using UnityEngine;

public class ShieldShineEffect : MonoBehaviour
{
	private const float startAlpha = 1f;

	private const float endAlpha = 0f;

	private float m_Timer;

	private Color color;

	private Mesh m_Mesh;

	private Color[] m_VertexColors;

	public float whiteLerpWhenUseFactionColor;

	private const float duration = 0.8f;

	private MeshRenderer meshRenderer;

	public float alphaScale = 1f;

	public bool inPlay => m_Timer > 0f;

	public float playLeftTime => m_Timer;

	private void Awake()
	{
		meshRenderer = GetComponent<MeshRenderer>();
		m_Mesh = GetComponent<MeshFilter>().mesh;
		// Order -1 puts the flash behind ShieldOnEffect's order 0 within the same sorting layer.
		meshRenderer.sortingOrder = -1;
		m_Timer = 0f;
		meshRenderer.enabled = false;
		m_VertexColors = new Color[m_Mesh.vertexCount];
		meshRenderer.enabled = false;
	}

	public void SetColor(Color factionColor)
	{
		color = Color.Lerp(factionColor, Color.white, whiteLerpWhenUseFactionColor);
		for (int i = 0; i < m_VertexColors.Length; i++)
		{
			m_VertexColors[i] = color;
		}
		m_Mesh.colors = m_VertexColors;
	}

	private void Update()
	{
		if (!Common.pause)
		{
			if (m_Timer <= 0f)
			{
				if (meshRenderer.enabled)
				{
					meshRenderer.enabled = false;
				}
			}
			else if (m_Timer > 0f)
			{
				Color color = this.color;
				// Alpha is computed before the decrement. With 0.6 s left, t = (0.8 − 0.6) / 0.8 =
				// 0.25, giving alpha 0.75 × alphaScale.
				color.a = Mathf.Lerp(1f * alphaScale, 0f * alphaScale, (0.8f - m_Timer) / 0.8f);
				for (int i = 0; i < m_VertexColors.Length; i++)
				{
					m_VertexColors[i] = color;
				}
				m_Mesh.colors = m_VertexColors;
				m_Timer -= Time.deltaTime;
			}
		}
	}

	public void Play(float angle)
	{
		// Calling Play again mid-flash restarts the full 0.8 s fade.
		m_Timer = 0.8f;
		base.transform.eulerAngles = new Vector3(0f, 0f, angle);
		if (!meshRenderer.enabled)
		{
			meshRenderer.enabled = true;
		}
	}
}
