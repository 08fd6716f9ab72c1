using UnityEngine;
using System.Collections;

public class AlralioSceneLoadMonoBehaviour : MonoBehaviour, IAlralioSceneLoad, IAlralioSceneInit
{
    public virtual void SceneInit()
    {

    }

    public virtual IEnumerator SceneLoad(AlralioSceneLoadState state)
    {
        yield break;	// 不要去掉, 因为需要反射调用
    }

}
