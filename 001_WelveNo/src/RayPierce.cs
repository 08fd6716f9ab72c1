/*
 * Shows and resolves a straight beam that hits every enemy along its length. OnNew builds a
 * single-quad mesh of the configured width and unit length. Update scales that mesh to the beam
 * distance while it grows and then fades over 0.4 s. Attack starts the display and a coroutine
 * that, after 0.15 s, box-casts the beam's area once and attacks each target that passes the
 * filter. Another Attack while the display is running is ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 穿透射线,
/// </summary>
public class RayPierce : MonoBehaviour, IBullet
{
	protected float width;
	protected float distance;

	protected AttackInfo m_Info;
	const float RAY_SHOW_GROW = 0.2f;
	const float RAY_SHOW_FADE = 0.2f;
	const float RAY_SHOW_DURATION = 0.4f;
	const float RAY_TAKE_ATTACK = 0.15f;
	protected Unit m_myUnit;
	private bool inAttacking;
	private float m_AttackTimer;
	private Color[] m_Colors;
	private Vector3[] m_Vertices;
	protected int m_Faction;
	protected MeshFilter _filter;
	protected MeshRenderer _renderer;
	/// <summary>
	/// Captured in OnInit and multiplied by _OnUpdateMesh, so OnInit must run before any attack is
	/// shown.
	/// </summary>
	protected Vector3 _orginScale;

	/// <summary>
	/// The mesh spans 0 to 1 on y, so scaling y by length makes the beam exactly that long, while
	/// growth scales the width.
	/// </summary>
	protected virtual void _OnUpdateMesh(float growth, float length)
	{
		transform.localScale = new Vector3(growth * _orginScale.x, length * _orginScale.y, 1);
	}

	public virtual void OnFree()
	{
	}

	public virtual void Free()
	{
		OnFree();
	}

	public void Init(Unit fromUnit)
	{
		OnInit(Vector3.zero, Vector3.zero, fromUnit, -1, null);
	}

	public void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
	{
		_orginScale = transform.localScale;
		m_myUnit = fromUnit;
	}


	public void OnNew(Model model, InfoBullet infoBullet, int faction)
	{
		distance = infoBullet.param.GetFloat("distance", 0);
		width = model.infoModel.param.GetFloat("width", 0);
		// A positive width on the bullet overrides the model's width.
		var curWidth = infoBullet.param.GetFloat("width", -1);
		if (curWidth > 0)
			width = curWidth;
        var texLength = model.infoModel.param.GetFloat("textureLength", 100);
		m_Faction = faction;
		var color = model.color;

		_filter = gameObject.GetComponent<MeshFilter>();
		_renderer = gameObject.GetComponent<MeshRenderer>();
		var mesh = GetComponent<MeshFilter>().mesh;
		_renderer.sortingLayerName = "Flyer";
		_renderer.sortingOrder = 100;

		int[] treangles = new int[(1 * 6)];
		m_Vertices = new Vector3[4];			// 顶点位置
		m_Colors = new Color[4];				// 顶点颜色
		Vector2[] uv;					// UV坐标coordinate
		uv = new Vector2[4];

		// V runs up to distance divided by textureLength, keeping the texture's scale along the
		// beam. A distance of 300 with textureLength 100 gives v up to 3.
		var lengthUV = distance / texLength;
		uv[0] = new Vector2(0, 0);
		uv[1] = new Vector2(1, 0);
		uv[2] = new Vector2(0, lengthUV);
		uv[3] = new Vector2(1, lengthUV);
		// The two triangles 0-3-1 and 0-2-3 cover the quad.
		treangles[0] = 0;
		treangles[1] = 3;
		treangles[2] = 1;
		treangles[3] = 0;
		treangles[4] = 2;
		treangles[5] = 3;
		m_Colors[0] = color;
		m_Colors[1] = color;
		m_Colors[2] = color;
		m_Colors[3] = color;
		// Vertices are centred on x and run forward on y from the origin, so the beam starts at
		// the object's position.
		m_Vertices[0] = new Vector3(-width / 2f, 0, 0);
		m_Vertices[1] = new Vector3( width / 2f, 0, 0);
		m_Vertices[2] = new Vector3(-width / 2f, 1, 0);
		m_Vertices[3] = new Vector3( width / 2f, 1, 0);

		mesh.vertices = m_Vertices;
		mesh.colors = m_Colors;
		mesh.triangles = treangles;
		mesh.uv = uv;
		// The beam stays hidden until Attack enables the renderer.
		_renderer.enabled = false;
		mesh.RecalculateBounds();
	}

	private void Update()
	{
		if (Common.pause)
		{
			return;
		}
		if (!inAttacking)
			return;
		m_AttackTimer += Time.deltaTime;
		if (m_AttackTimer > RAY_SHOW_DURATION)
		{
			inAttacking = false;
			_renderer.enabled = false;
		}
		else if (m_AttackTimer < RAY_SHOW_GROW)
		{
			var length = distance;
			// During the grow phase, the width rises linearly from 0 to 1 over 0.2 s.
			var time = m_AttackTimer / RAY_SHOW_GROW;
			_OnUpdateMesh(time, length);
		}
		else
		{
			var length = distance;
			// During the fade phase, the width shrinks linearly from 1 to 0. At 0.3 s it is
			// (0.4-0.3)/0.2 = 0.5.
			var time = (RAY_SHOW_DURATION - m_AttackTimer) / RAY_SHOW_FADE;
			_OnUpdateMesh(time, distance);
		}
	}

	public void Attack(AttackInfo info)
	{
		if (!m_myUnit.isValid)
		{
			return;
		}
		if (inAttacking)
			return;
		m_Info = info;
		inAttacking = true;
		m_AttackTimer = 0;
		_renderer.enabled = true;
		StartCoroutine(_TakeAttack());
	}

	TargetPick _targetPick = new TargetPick();
	AttackUtils.AttackRangeFilter m_Filter = new AttackUtils.AttackRangeFilter();
	System.Collections.IEnumerator _TakeAttack()
	{
		// Damage lands 0.15 s after the beam appears, while it is still growing.
		yield return new WaitForSeconds(RAY_TAKE_ATTACK);
		if (m_myUnit != null)
		{
			var direction = transform.up;
			// The box is centred halfway along the beam, sized width by distance, and rotated to
			// the beam's direction. Its zero cast direction makes it an overlap test.
			var center = transform.position + direction * distance / 2;
			var size = new Vector2(width, distance);
			var angle = VSUtils.DirToAngle(direction);
			var hits = Physics2D.BoxCastAll(center, size, angle, new Vector2(0,0),
			                                float.PositiveInfinity, LayerManager.GetLayer(m_myUnit).oppUnitMask);
			m_Filter.Clear();
			for (int i = 0; i < hits.Length; i++)
			{
				if (_targetPick.From(ref hits[i]))
				{
					_targetPick.ToShield();
					var ownerUnit = _targetPick.ownUnit;
					// Units covered by another unit's shield are skipped. Every other resolved
					// target is attacked once the filter passes it.
					if (ownerUnit.IsProjectByOtherShield())
					{
						continue;
					}

					if (m_Filter.Test(_targetPick))
					{
						m_Info.AttackOn(_targetPick, transform.position, m_myUnit, m_Info.hitEffect, m_Faction);
					}
				}
			}
		}
	}
}
