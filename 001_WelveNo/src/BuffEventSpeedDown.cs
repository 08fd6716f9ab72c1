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
		Engine engine = this.unitOn.engine;
		engine.moveSpeedBuffAdd += this.speed;
	}

	public override void OnStart()
	{
		Engine engine = this.unitOn.engine;
		engine.moveSpeedBuffAdd -= this.speed;
	}
}
