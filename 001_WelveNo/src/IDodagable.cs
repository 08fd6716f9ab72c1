/*
 * Reports a DodagResult for an area given by a centre and a radius r.
 */
using UnityEngine;

public interface IDodagable
{
	DodagResult CheckDodagSucc(Vector3 center, float r);
}
