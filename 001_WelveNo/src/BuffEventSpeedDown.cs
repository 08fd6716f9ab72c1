/// <summary>
/// Halves the unit's move speed by subtracting half its base speed, using integer division, on
/// start and adding that same amount back on cancel.
/// </summary>
public class BuffEventSpeedDown : Buff
{
	private int speed;

	public BuffEventSpeedDown()
	{
	}

	public override void OnInit()
	{
		this.speed = this.unitOn.engine.moveSpeed / 2;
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
