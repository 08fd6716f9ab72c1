/*
 * A projectile that flies straight at a set speed and is freed when its range runs out or after it
 * has collided. OnInit takes speed, range and the hit effect from the attack info and places the
 * bullet. Update moves it every frame. A collision applies the attack once to the picked unit, or
 * only plays a hit effect on an invalid unit.
 */
using UnityEngine;

public class Bullet : MonoBehaviour, IBullet {
    public AttackInfo attackInfo;
    public Vector3 direction;
    public float leftDistance;
    public Unit myUnit;

    public int playerId;
    public int faction;

    public bool collided;

    public float speed;
    public float rotateSpeed;
    public float distance;

    public string hitEffect;
    public Model model;

    protected TargetPick targetPick = new TargetPick();

    public virtual void OnNew(Model mode, InfoBullet infoBullet, int faction) {
        model = mode;
        this.faction = faction;
    }

    public virtual void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo attackInfo) {
        // The layer comes from the firing unit, which decides what the bullet can collide with.
        gameObject.layer = LayerManager.GetLayer(fromUnit).flyerLayer;

        speed = attackInfo.bulletSpeed;
        rotateSpeed = attackInfo.bulletRotateSpeed;
        distance = attackInfo.bulletDistance;
        hitEffect = attackInfo.hitEffect;
        direction = dir;
        direction.z = 0;
        myUnit = fromUnit;
        transform.position = p;
        transform.up = dir;
        this.attackInfo = attackInfo;
        this.playerId = fromUnit.playerId;
        // The range varies by ±5%, so a distance of 100 gives 95 to 105.
        leftDistance = distance * Random.Range(0.95f, 1.05f);
        collided = false;
    }

    public virtual void OnFree() { }

    public virtual void Free() {
        OnFree();
        model.Free();
        BulletManager.Free(gameObject);
    }

    public virtual void FindTarget() { }

    public virtual void SelfDestory() {
        // The hit effect is played only when the bullet expires without having collided.
        if (!collided) EffectManager.CreateHitEffect(hitEffect, faction, model.color, transform.position);
        Free();
    }

    protected virtual void Update() {
        if (Common.pause) return;
        var step = Time.deltaTime * speed;
        transform.position += direction * step;
        leftDistance -= step;
        // A collision only sets the flag; the bullet is freed on the next unpaused Update.
        if (leftDistance < 0 || collided) SelfDestory();
    }

    protected virtual void OnCollisionEnter2D(Collision2D coll) {
        // Contacts after the first are ignored.
        if (collided) return;
        if (targetPick.From(coll))
            attackInfo.AttackOn(targetPick, transform.position, myUnit, hitEffect, faction, model.color);
        else if (targetPick.invalidUnit != null)
            EffectManager.CreateHitEffect(hitEffect, faction, model.color, targetPick.point, targetPick.invalidUnit.tempEffectNode);
        collided = true;
    }
}
