/*
 * After each base update, points every fire point's up axis along upDirSpecified.
 */
using UnityEngine;

public class NormalShooterAutoUp : NormalShooter
{
	[HideInInspector]
    public Vector3 upDirSpecified;

	protected override void Update()
	{
		base.Update();
		_firePoints.ForEach(delegate(Transform t)
		{
            t.up = upDirSpecified;
        });
    }
}
