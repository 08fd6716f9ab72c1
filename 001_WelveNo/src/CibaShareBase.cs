using UnityEngine;

public class CibaShareBase : ICibaShare {

    public CibaShareBase() {
        
    }
    //should be implemented by channels
    public void Open(string title, string content, string url, string imagePath)
    {
       
    }
    //should be implemented by channels
    public void Init(CibaChlCfg cfg, CibaShareInitParams p)
    {
       
    }
    //should be implemented by channels
    public void Free()
    {
        
    }
}
