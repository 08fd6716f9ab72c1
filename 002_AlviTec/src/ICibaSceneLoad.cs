using System.Collections;

/// <summary>
/// 场景加载时被调用(反射)的加载过程
/// </summary>
public interface ICibaSceneLoad
{
	IEnumerator SceneLoad(CibaSceneLoadState state);
}
