/// <summary>
/// Adds 'speed' percent of base move speed for lifeTimeAfterArrive seconds and removes it on
/// cancel; 20 percent of 300 adds 60.
/// </summary>
public class BuffSpeedUp : Buff
{
	private int speed;

	public BuffSpeedUp()
	{
	}

	public override void OnInit()
	{
		this.speed = (int)this.srcSkill.attr.Get("speed", 0f);
		float lifeTimeAfterArrive = this.srcSkill.attr.Get("lifeTimeAfterArrive", 0f);
		this.speed = this.unitOn.engine.moveSpeed * this.speed / 100;
		this.duration = lifeTimeAfterArrive;
	}

	public override void OnCancel()
	{
		this.unitOn.engine.moveSpeedBuffAdd -= this.speed;
	}

	public override void OnStart()
	{
		this.unitOn.engine.moveSpeedBuffAdd += this.speed;
	}
}
