/// <summary>
/// Holds the callbacks meant for a share that succeeds or fails.
/// </summary>
public class CibaShareInitParams 
{
	public ShareResultDelegate onShareSucc;
	public ShareResultDelegate onShareFail;
}
