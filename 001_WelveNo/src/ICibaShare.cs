/// <summary>
/// Share provider: initialised once, then opens a share with a title, content, URL and image path.
/// </summary>
public delegate void ShareResultDelegate(string msg);

public interface ICibaShare
{
    void Init(CibaChlCfg cfg, CibaShareInitParams p);
    void Free();
    void Open(string title, string content, string url, string imagePath);
}
