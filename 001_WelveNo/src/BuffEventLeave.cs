
/// <summary>
/// Slows the unit by speedDownPercent of its base move speed, with duration set to 999. Cancel adds
/// the same stored amount back; for example, 30 percent of 300 is 90.
/// </summary>
public class BuffEventLeave : Buff
{
	private int speed;

	public BuffEventLeave()
	{
	}

	public override void OnInit()
	{
		this.speed = this.unitOn.engine.moveSpeed * (int)this.srcSkill.attr.Get("speedDownPercent", 0f) / 100;
		this.duration = 999f;
	}

	public override void OnCancel()
	{
		this.unitOn.engine.moveSpeedBuffAdd += this.speed;
	}

	public override void OnStart()
	{
		this.unitOn.engine.moveSpeedBuffAdd -= this.speed;
	}
}
