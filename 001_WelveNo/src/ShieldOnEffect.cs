/*
 * Keeps a shield mesh pulsing on a one-second cycle: Update shrinks it from its start scale to 95%
 * and fades vertex alpha from alphaScale to half of it. The cycle runs only while Common.pause is
 * clear. The colour is set by SetColor, which mixes the faction colour toward white. The colour is
 * written into every vertex, so the mesh material must show vertex colours.
 */
using UnityEngine;

public class ShieldOnEffect : MonoBehaviour
{
	private const float startAlpha = 1f;

	private const float endAlpha = 0.5f;

	private const float startScale = 1f;

	private const float endScale = 0.95f;

	private const float duration = 1f;

	private float m_TimerDir;

	private Vector3 m_OgrinScale;

	private Mesh m_Mesh;

	private Color[] m_VertexColors;

	public Color color;

	public float whiteLerpWhenUseFactionColor;

	[HideInInspector]
	public float alphaScale = 1f;

	private void Awake()
	{
		MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
		m_Mesh = GetComponent<MeshFilter>().mesh;
		// One colour per vertex; the array is reused on every write rather than allocated again.
		m_VertexColors = new Color[m_Mesh.vertexCount];
		// Order 0 draws it ahead of ShieldShineEffect, which uses -1, within the same sorting
		// layer.
		meshRenderer.sortingOrder = 0;
	}

	public void SetColor(Color factionColor)
	{
		color = Color.Lerp(factionColor, Color.white, whiteLerpWhenUseFactionColor);
		// Uses the same time-based phase as Update, so the new colour's alpha matches the current
		// point in the pulse.
		float t = Mathf.PingPong(Time.time, 1f);
		color.a = Mathf.Lerp(1f * alphaScale, 0.5f * alphaScale, t);
		for (int i = 0; i < m_VertexColors.Length; i++)
		{
			m_VertexColors[i] = color;
		}
		m_Mesh.colors = m_VertexColors;
	}

	private void Start()
	{
		// The scale is captured in Start, after every Awake, and all pulsing scales multiply this
		// value.
		m_OgrinScale = base.transform.localScale;
	}

	private void Update()
	{
		if (!Common.pause)
		{
			float t = Mathf.PingPong(Time.time, 1f);
			float d = Mathf.Lerp(1f, 0.95f, t);
			base.transform.localScale = m_OgrinScale * d;
			Color color = this.color;
			color.a = Mathf.Lerp(1f * alphaScale, 0.5f * alphaScale, t);
			for (int i = 0; i < m_VertexColors.Length; i++)
			{
				m_VertexColors[i] = color;
			}
			m_Mesh.colors = m_VertexColors;
		}
	}
}
