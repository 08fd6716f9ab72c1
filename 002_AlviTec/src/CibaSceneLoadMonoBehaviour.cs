/*
 * Base component for scene setup: subclasses override SceneInit and the SceneLoad coroutine, which
 * here do nothing.
 */
using UnityEngine;
using System.Collections;

public class CibaSceneLoadMonoBehaviour : MonoBehaviour, ICibaSceneLoad, ICibaSceneInit
{
    public virtual void SceneInit()
    {

    }

    public virtual IEnumerator SceneLoad(CibaSceneLoadState state)
    {
        yield break;	// 不要去掉, 因为需要反射调用
    }

}
