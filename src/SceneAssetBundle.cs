/*
 * Downloads one scene asset bundle named after its GameObject and loads that scene, single or
 * additive, with m_state tracking progress for AsyncBundleLoad to poll. If the download fails, the
 * scene is loaded by name from the build instead. The bundle is kept until a later level load
 * leaves an active scene other than the recorded owner, and is then unloaded.
 */
using UnityEngine;
using System.Collections;

public class SceneAssetBundle : MonoBehaviour
{
    public int m_versionNumber;

    private AssetBundle m_assetBundle = null;

    public enum eState
    {
        InProgress,
        Failure,
        Success,
    }
    private eState m_state = eState.InProgress;

    private string m_owningLevelName = string.Empty;

    public bool IsLoaded()
    {
        return m_state == eState.Success;
    }

    public AsyncBundleLoad Load(string uri)
    {
        StartCoroutine(_Load(uri, false));
        return new AsyncBundleLoad(this);
    }

    public AsyncBundleLoad LoadAdditive(string uri)
    {
        StartCoroutine(_Load(uri, true));
        return new AsyncBundleLoad(this);
    }

    void OnLevelWasLoaded(int levelIndex)
    {
        if (m_assetBundle != null)
        {
            // The owner is the host scene for additive loads and the bundle's own scene for single
            // loads.
            if (m_owningLevelName != UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
            {
                Debug.Log("Unloading AssetBundle " + name);
                StartCoroutine(Unload());
            }
        }
    }

    IEnumerator Unload()
    {
        // Waits for any level load still running before unloading.
        while (Application.isLoadingLevel)
        {
            yield return 0;
        }

        if (m_assetBundle != null)
        {
            // Passing true also destroys objects already loaded from the bundle.
            m_assetBundle.Unload(true);
            m_assetBundle = null;
        }
    }

    IEnumerator _Load(string uri, bool additive)
    {
        // Don't re-load an existing bundle
        if (m_assetBundle == null)
        {
            // While a bundle is held, a repeated call does nothing and m_state stays Success, so
            // the new handle reports done at once.
            m_state = eState.InProgress;
            uri += name + ".unity3d";

            Debug.Log("Loading AssetBundle from " + uri);

            // A cached copy is reused when its version matches m_versionNumber; a different
            // version downloads again.
            WWW www = WWW.LoadFromCacheOrDownload(uri, m_versionNumber);
            yield return www;
            Device.ClearShaderCache();

            // On failure m_assetBundle stays null, so no unload happens later and the next call
            // retries the download; m_state ends as Success once the fallback scene load finishes.
            if (www.error != null)
            {
                m_state = eState.Failure;

                m_owningLevelName = additive
                    ? UnityEngine.SceneManagement.SceneManager.GetActiveScene().name
                    : name;

                yield return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(
                    name, additive
                        ? UnityEngine.SceneManagement.LoadSceneMode.Additive
                        : UnityEngine.SceneManagement.LoadSceneMode.Single);

                m_state = eState.Success;
            }
            else
            {
                m_owningLevelName = additive
                    ? UnityEngine.SceneManagement.SceneManager.GetActiveScene().name
                    : name;

                // Reading the bundle loads it, and its scene can only be loaded once it is in.
                AssetBundle assetBundle = www.assetBundle;

                yield return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(
                    name, additive
                        ? UnityEngine.SceneManagement.LoadSceneMode.Additive
                        : UnityEngine.SceneManagement.LoadSceneMode.Single);

                yield return 0; // One frame to let everything get sorted out

                // Stored only after the scene load and the extra frame; until then
                // OnLevelWasLoaded sees null and skips its unload check.
                m_assetBundle = assetBundle;

                m_state = eState.Success;
            }
            www.Dispose();
        }
    }

    public class AsyncBundleLoad
    {
        private SceneAssetBundle m_bundle = null;
        private AsyncOperation m_asyncOp = null;

        public AsyncBundleLoad(SceneAssetBundle bundle)
        {
            m_bundle = bundle;
            m_asyncOp = null;
        }
        public AsyncBundleLoad(AsyncOperation asyncOp)
        {
            m_asyncOp = asyncOp;
            m_bundle = null;
        }

        /// <summary>
        /// Reports the bundle's state when built from a bundle, and the wrapped operation's isDone
        /// otherwise.
        /// </summary>
        public bool isDone
        {
            get
            {
                if (m_bundle != null)
                {
                    return m_bundle.IsLoaded();
                }
                return m_asyncOp.isDone;
            }
        }
    }
}
