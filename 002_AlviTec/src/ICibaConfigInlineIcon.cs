/// <summary>
/// 文本中内嵌图标[$name]的替换文字
/// </summary>
public interface ICibaConfigInlineIcon
{
    string GetIconText(string name);
}
