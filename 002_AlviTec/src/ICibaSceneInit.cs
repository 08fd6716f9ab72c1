/// <summary>
/// 页面显示前由页面对其子物体逐个调用
/// </summary>
public interface ICibaSceneInit
{
	void SceneInit();
}
