/*
 * Loads scenes additively, either from per-scene asset bundles or straight from the build, and
 * returns a handle the caller polls until it is done. The bundles are the child SceneAssetBundle
 * components, found by GameObject name. Their folder URI comes from the main obb path when there
 * is one, and otherwise from the editor build folder.
 */
using UnityEngine;

public class AssetBundleManager : MonoBehaviour
{
    public bool m_useBundlesInEditor = false;
    public bool m_bundlesBuilt = false;
    public string m_editorBuildPath = "AssetBundles/";
    private SceneAssetBundle[] m_scenes;

    // Callbacks

    void Awake()
    {
        g_instance = this;
        // Passing true includes inactive children, so bundle objects can stay disabled.
        m_scenes = gameObject.GetComponentsInChildren<SceneAssetBundle>(true);
    }

    // Instance

    private static AssetBundleManager g_instance = null;
    public static AssetBundleManager Instance() { return g_instance; }

    public SceneAssetBundle.AsyncBundleLoad LoadLevelAdditiveAsync(string sceneName)
    {
        SceneAssetBundle sceneBundle = FindSceneBundle(sceneName);

        // Bundles are used in a player, or in the editor only with m_useBundlesInEditor, and only
        // once m_bundlesBuilt is set; any other case, or no matching bundle, falls through to a
        // plain additive load.
        if ((m_useBundlesInEditor || !Application.isEditor) && m_bundlesBuilt)
        {
            if (sceneBundle != null)
            {
                return sceneBundle.LoadAdditive(GetFullSceneFilePath());
            }
        }

        Device.ClearShaderCache();
        AsyncOperation sceneLoad = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName, UnityEngine.SceneManagement.LoadSceneMode.Additive);
        return new SceneAssetBundle.AsyncBundleLoad(sceneLoad);
    }

    // Implementation

    private SceneAssetBundle FindSceneBundle(string sceneName)
    {
        foreach (SceneAssetBundle bundle in m_scenes)
        {
            // Exact, case-sensitive name match; the first match wins.
            if (bundle.name == sceneName)
            {
                return bundle;
            }
        }
        return null;
    }

    private string GetFullSceneFilePath()
    {
        string mainObbPath = DownloadObb.Instance().GetMainObbPath();
        if (mainObbPath != null)
        {
            return "jar:file://" + mainObbPath + "!/";
        }
        return "file://" + Application.dataPath + "/../" + m_editorBuildPath;
    }
}
