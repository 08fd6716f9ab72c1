public class AlralioSceneLoadState
{
    public int sceneLoadCount;
}
