/// <summary>
/// 防篡改的值: TP_Check发现明文与密文不符时报告CibaTPProtector.DataTamper
/// </summary>
public interface ICibaTPCheckable
{
	void TP_Check();
}

/// <summary>
/// 由CibaTPCheckField检查的对象: OnPushCheckField把要检查的字段逐个Push进去
/// </summary>
public interface ICibaTPCheckTarget
{
	void OnPushCheckField();
}
