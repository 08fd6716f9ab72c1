/// <summary>
/// 带图标的属性(数值前有内联图标), 界面用带图标的条目显示
/// </summary>
public abstract class PartAttributeIcon
{
}
