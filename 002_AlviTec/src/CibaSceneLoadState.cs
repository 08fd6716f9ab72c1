/// <summary>
/// Argument of the SceneLoad coroutine, holding one integer counter.
/// </summary>
public class CibaSceneLoadState
{
    public int sceneLoadCount;
}
