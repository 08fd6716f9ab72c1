/*
 * Fires one impulse from every fire point in turn as a sweep lasting shootDuration, alternating
 * the sweep direction between salvos. Start creates one impulse per fire point. FireImp starts one
 * coroutine per salvo, and that coroutine walks the points forward or in reverse according to
 * _curDir, then flips _curDir when it finishes.
 */
using System.Collections;
using System.Xml;
using UnityEngine;

public class ImpulseShooterSalvoUniform : NormalShooter
{
	private AppointImpulse[] m_myImpulse;

	/// <summary>
	/// False sweeps from the last fire point to the first; it flips only when a salvo coroutine
	/// runs to its end.
	/// </summary>
	private bool _curDir;

	private float shootDuration = 0.4f;

	public override int attackCount => _firePoints.Count;

	protected override void _LoadInfo(XmlElement infoNode)
	{
		defaultFireRotateStop = false;
		base._LoadInfo(infoNode);
		shootDuration = CibaXmlUtils.ReadAttrFloat(infoNode, "shootDuration", shootDuration);
	}

	protected override void Start()
	{
		if (bulletType == null || bulletType == string.Empty)
		{
			bulletType = "Impulse";
		}
		_attackInfo.bulletSpeed = 9999f;
		if (_firePoints.Count > 0 && (bool)_myUnit)
		{
			m_myImpulse = new AppointImpulse[_firePoints.Count];
			for (int i = 0; i < _firePoints.Count; i++)
			{
				GameObject impulseObject = BulletManager.CreateUnmanaged(bulletType, _myUnit);
				if ((bool)impulseObject)
				{
					m_myImpulse[i] = impulseObject.GetComponent<AppointImpulse>();
					m_myImpulse[i].transform.SetParent(_firePoints[i]);
					m_myImpulse[i].transform.localPosition = new Vector3(0f, 0f, -1f);
					m_myImpulse[i].transform.localEulerAngles = Vector3.zero;
					m_myImpulse[i].Init(_myUnit, this);
				}
			}
		}
		base.Start();
	}

	protected override bool FireImp()
	{
		if (_firePoints.Count == 0)
		{
			return true;
		}
		Unit targetLocked = attackInfoBuffed.targetLocked;
		// A salvo starts only for a valid locked target, but FireImp reports true either way.
		if ((bool)targetLocked && targetLocked.isValid)
		{
			StartCoroutine(_FireSalvoUniform(targetLocked));
		}
		return true;
	}

	private IEnumerator _FireSalvoUniform(Unit target)
	{
		// Gap between successive points: four points and 0.4s give 0.4/3 ≈ 0.133s; a single point
		// waits the full duration.
		float time = shootDuration / Mathf.Max(1, _firePoints.Count - 1);
		for (int i = 0; i < _firePoints.Count; i++)
		{
			// With _curDir false and three points, i = 0,1,2 maps to indices 2,1,0.
			int idx = (!_curDir) ? (_firePoints.Count - 1 - i) : i;
			VSAudioPlayer.Play(VSAudio.FireLance);
			if ((bool)m_myImpulse[idx])
			{
				m_myImpulse[idx].Attack(_myUnit, target, attackInfoBuffed);
			}
			if ((bool)firePointEffects[idx])
			{
				firePointEffects[idx].Play();
			}
			yield return new WaitForSeconds(time);
		}
		_curDir = !_curDir;
	}
}
