/*
 * Fades a summoned unit in over half a second and adds a large defence bonus while the fade runs,
 * then removes it in the completion callback; movement and targeting come unchanged from
 * VSUnitAI_Summoned.
 */
using UnityEngine;

public class VSUnitAI_Attacker2 : VSUnitAI_Summoned
{
    private Vector3 initOffset;
    private SpriteRenderer sprite;

    void _OnUpdateAlpha(float v)
    {
        if(sprite != null)
        {
            sprite.color = CibaColor.Alpha(sprite.color, v);
        }
    }

    void _OnCompleteAlpha()
    {
        sprite.color = CibaColor.Alpha(sprite.color, 1);
        unit.defenceBuffAdd -= 999999;
    }

    protected override void OnDestroy()
    {
        iTween.Stop(gameObject);
        base.OnDestroy();
    }

    public override void Init(Unit enemyBase, int player, int chl, Unit summoner)
    {
        base.Init(enemyBase, player, chl, summoner);

        initOffset = unit.position - summoner.position;

        // Must match the amount _OnCompleteAlpha subtracts, or the bonus would not cancel out.
        unit.defenceBuffAdd += 999999;

        sprite = GetComponent<SpriteRenderer>();
        iTween.Stop(gameObject);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f, "onupdate", "_OnUpdateAlpha", "oncomplete", "_OnCompleteAlpha"));
    }
}
