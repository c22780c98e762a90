/*
 * Stand-in for the engine's scene manager (the engine is not rebuilt): the game has one scene,
 * which the host builds. Loading it ends the scene that runs, as EngineLoop.EndScene does, and
 * has the host build it again; the assets stay loaded.
 */
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene();
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            EngineLoop.EndScene();
            EngineLoop.BuildScene(sceneBuildIndex);
        }
    }
}
