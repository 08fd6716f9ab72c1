/*
 * Runs the normal AOE damage pass and then a second circle cast over the attacker's unit mask.
 * Inside that cast it kills, through Die, each SimpleUnit that also carries an AOEHolder
 * component.
 */
using UnityEngine;

public class AOEDemolition : AOE
{
    protected override void _TakeAttack()
    { 
        base._TakeAttack();

        AOEHolder holder;
        SimpleUnit unit;
        RaycastHit2D[] hit = Physics2D.CircleCastAll(transform.position, m_Info.aoeRadius, Vector2.zero, Mathf.Infinity, LayerManager.GetLayer(m_Unit).unitMask);
        for (int i = 0, iend = hit.Length; i < iend; ++i)
        {
            if(unit= hit[i].collider.GetComponent<SimpleUnit>())
            {
                holder = hit[i].collider.GetComponent<AOEHolder>();
                if (holder)
                {
                    // Die is called on any such unit in range, apart from the attack damage.
                    unit.Die();
                }
            }
        }//for i
    }
}//class AOEDemolition
