using UnityEngine;

public class CibaSystemUtilsBase : ICibaSystemUtils
{

    public CibaSystemUtilsBase()
    {

    }
    //should be implemented by channels
    public void ShowMessage(string msg)
    {
        Debug.Log("CibaSystemUtilsBase.ShowMessage:" + msg);
    }
    //should be implemented by channels
    public void Init(CibaChlCfg cfg) { }
    //should be implemented by channels
    public void Free() { }
    //should be implemented by channels
    public void CallExitUI()
    {

    }
}
