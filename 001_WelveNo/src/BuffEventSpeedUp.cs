/// <summary>
/// Speeds the unit up by speedUpPercent of its base move speed, with duration set to 999. Cancel
/// takes the same stored amount away again.
/// </summary>
public class BuffEventSpeedUp : Buff
{
	private int speed;

	public BuffEventSpeedUp()
	{
	}

	public override void OnInit()
	{
		this.speed = this.unitOn.engine.moveSpeed * (int)this.srcSkill.attr.Get("speedUpPercent", 0f) / 100;
		this.duration = 999f;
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
