/*
 * Moves a merchant unit in a straight line to a destination with fire released, then reports
 * arrival or death through the callbacks passed to SetMerchant. SetMerchant must run before the
 * first Update, because arrival calls callOnArrive with no null check.
 */
using UnityEngine;

public class VSUnitAI_Merchant : VSUnitAI
{
    private Vector3 endPos;
    private OnMerchantEvent callOnArrive;
    private OnMerchantEvent callOnDead;

    public VSUnitAI_Merchant()
    {
    }

    public void SetMerchant(Vector3 startPos, Vector3 dstPos, OnMerchantEvent callOnArrive, OnMerchantEvent callOnDead)
    {
        // Starts 0.5 below startPos in z and turns its up axis toward the destination.
        unit.transform.position = startPos + new Vector3(0f, 0f, -0.5f);
        unit.transform.up = dstPos - startPos;
        endPos = dstPos;
        this.callOnArrive = callOnArrive;
        this.callOnDead = callOnDead;
        unit.onDie += OnDie;
    }

    protected override void Update()
    {
        if (VSBattle.isGameStop)
        {
            unit.MoveTo(Vector3.zero);
            unit.Fire(FireControl.Release);
            return;
        }

        endPos.z = 1f;
        unit.Fire(FireControl.Release);

        var delta = endPos - unit.transform.position;
        delta.z = 0f;

        // Arrival means being within 1 unit in x/y; the arrive callback runs before the unit is
        // freed.
        if (delta.sqrMagnitude < 1f)
        {
            callOnArrive();
            unit.Free();
        }
        else
        {
            unit.MoveTo(endPos);
        }
    }

    void OnDie(Unit unit)
    {
        callOnDead();
    }
}
