/*
 * Keeps a tree of tweakable objects in step with a binary tweak file. In release players, Start
 * loads any copy already in persistent data, waits for the version controller, and downloads the
 * file when its online version is higher. Downloaded bytes are written to disk and reloaded, and
 * the stored version number only advances when that load succeeds. Loading and saving walk the
 * transform hierarchy, sending configurable messages with a profile whose path is pushed and
 * popped for each object. Children that carry their own component of this type are skipped.
 * m_accessingFile stops overlapping file access.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class OnlineTweakedGameObject : MonoBehaviour
{
    /// <summary>
    /// Set while a file load or save is under way, so a nested or repeated call backs off instead
    /// of opening the file again.
    /// </summary>
    private bool m_accessingFile;
    private R2TweakFileDownloader m_downloader;
    public string m_url = "http://www.tweak-host.example/GlobalOutbreak/";
    public string m_savePath = "TweakFiles/";
    public string m_fileName = "Data.bin";
    public string m_saveMessage = "OnSaveTweaks";
    public string m_loadMessage = "OnLoadTweaks";
    public bool m_recursive = true;

    private void Start()
    {
        // LoadTweakFile relies on this downloader, so LoadFromServer must not be called before
        // Start has run.
        m_downloader = this.gameObject.AddComponent<R2TweakFileDownloader>();

        // Editor and non-release builds keep the tweaks already in the scene; only release players
        // fetch from the server.
        if (!Application.isEditor && BuildSettings.IsRelease())
        {
            LoadFromServer();
        }
    }

    public void LoadFromServer()
    {
        // Coroutines can't run on a disabled or inactive object, so the request is dropped
        // quietly.
        if (!enabled || !gameObject.activeInHierarchy)
        {
            return;
        }

        StartCoroutine(LoadTweakFile());
    }

    private IEnumerator LoadTweakFile()
    {
        // A value of -1 means there is no local copy, so any online version of 0 or more leads to
        // a download.
        int localFileVersion = -1;
        int version = OnlineTweakFileVersionController.Instance().GetVersionNumber(m_fileName);

        // Load local file
        if (FileExistsLocally())
        {
            LoadLocal();
            // The local copy is assumed to be the version the controller last recorded for this
            // file name.
            localFileVersion = version;
        }

        // Online versions are only known once the controller reports ready, so this polls once per
        // frame.
        while (!OnlineTweakFileVersionController.Instance().IsReady())
        {
            yield return null;
        }

        // Online versions are keyed by the name without ".bin", so "Data.bin" looks up "Data".
        int onlineFileVersion = OnlineTweakFileVersionController.Instance().GetOnlineVersion(m_fileName.Replace(".bin", string.Empty));

        // For example, local 3 and online 3 stop here, while local 3 and online 4 go on to
        // download.
        if (localFileVersion >= onlineFileVersion)
        {
            // Local file is latest version
            yield break;
        }

        // Attempt to download custom tweak file
        // If no custom tweak file exists, use the default
        if (!m_downloader.DownloadTweakFile(m_fileName, version, OnFileDownloaded))
        {
            // When the downloader returns false, this falls back to the tweak-set-specific file
            // from the AmazonS3 component on the controller's object, if that component exists.
            AmazonS3 s3 = OnlineTweakFileVersionController.Instance().GetComponent<AmazonS3>();
            if (s3 != null)
            {
                // The tweak set is inserted before the extension; a set "B" turns "Data.bin" into
                // "DataB.bin".
                string customFilename = m_fileName.Replace(".bin", R2TweakFileDownloader.GetTweakSet() + ".bin");
                s3.GetFile("global_outbreak_tweaks/" + customFilename, delegate(bool success, byte[] data)
                {
                    // A failed fetch is dropped without a message, and whatever was loaded locally
                    // stays in effect.
                    if (success)
                    {
                        OnFileDownloaded(data, onlineFileVersion);
                    }
                });
            }
        }
    }

    private void OnFileDownloaded(byte[] bytes, int newVersionNumber)
    {
        int prevVersionNumber = OnlineTweakFileVersionController.Instance().GetVersionNumber(m_fileName);

        // The local copy is overwritten before it is parsed. If the load fails, the stored version
        // stays unchanged, so the next run still sees the online file as newer.
        File.WriteAllBytes(GetFullFileLocalPath(), bytes);

        if (LoadLocal())
        {
            OnlineTweakFileVersionController.Instance().SetVersionNumber(m_fileName, newVersionNumber);
        }

        Debug.Log("Download file " + m_fileName + " previousVersion=" + prevVersionNumber + " new version=" + newVersionNumber);
    }

    public void Save(string segmentation)
    {
        // Save using a custom filename

        if (!Application.isEditor)
        {
            // Saving is limited to the editor.
            Debug.LogError("Can't save params on " + Application.platform);
            return;
        }

        if (m_accessingFile)
        {
            return;
        }

        m_accessingFile = true;

        // The segment goes before the last dot, so "Data.bin" with "B" becomes "DataB.bin".
        // m_fileName must contain a dot for Substring to succeed.
        int extIndex = m_fileName.LastIndexOf(".");
        string fileNameWithSegment = m_fileName.Substring(0, extIndex);
        fileNameWithSegment += segmentation + m_fileName.Substring(extIndex, m_fileName.Length - extIndex);
        Debug.Log("Saving " + fileNameWithSegment);

        // The hierarchy walk runs through SaveCallback during this call, and only then is the flag
        // cleared.
        DataSerialisationTool.Save(Path.Combine("TweakFiles/", fileNameWithSegment), SaveCallback);
        m_accessingFile = false;
    }

    public bool LoadLocal()
    {
        // We never want to LoadLocal in the web players.
        if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
        {
            // This lets OnFileDownloaded still record the new version number on these platforms.
            return true;  // Have to return true here...
        }
        Debug.Log("Loading local " + m_fileName);

        string fileLocalPath = GetFullFileLocalPath();

        // A missing file is not treated as an error: it is logged, and the method still returns
        // true.
        if (File.Exists(fileLocalPath))
        {
            if (m_accessingFile)
            {
                Debug.LogWarning("File already open " + m_fileName);
                return false;
            }

            m_accessingFile = true;

            // On failure the flag is cleared before returning, so later loads are not blocked.
            if (!DataSerialisationTool.Load(fileLocalPath, LoadCallback))
            {
                Debug.LogWarning("Failed to load " + m_fileName);
                m_accessingFile = false;
                return false;
            }

            m_accessingFile = false;
        }
        else
        {
            Debug.LogWarning("Failed to find " + m_fileName);
        }

        return true;
    }

    private bool SaveCallback(System.Runtime.Serialization.SerializationInfo info)
    {
        SaveProfileUtil profile = new SaveProfileUtil(info);

        // Recursively write our profile up
        SaveRecursive(this.transform, profile);

        return true;
    }

    private void SaveRecursive(Transform root, SaveProfileUtil profile)
    {
        // Receivers store their values under the path of names from this object down, and PopPath
        // restores the path for the next sibling.
        profile.PushPath(root.name);

        root.gameObject.SendMessage(m_saveMessage, profile, SendMessageOptions.DontRequireReceiver);

        // Move on to children
        if (m_recursive)
        {
            for (int loop = 0; loop < root.childCount; loop++)
            {
                Transform child = root.GetChild(loop);

                // Avoid ourselves other GO's that have explicitly declared themselves stored elsewhere
                if (child.GetComponent<OnlineTweakedGameObject>() == null)
                {
                    SaveRecursive(child, profile);
                }
            }
        }

        profile.PopPath();
    }

    private bool LoadCallback(System.Runtime.Serialization.SerializationInfo info)
    {
        LoadProfileUtil profile = new LoadProfileUtil(info);

        // Any exception from a receiver during the walk marks the whole file as unreadable.
        try
        {
            // Recursively read down
            LoadRecursive(this.transform, profile);

            return true;
        }
        catch (Exception)
        {
            Debug.LogWarning("Sorry, your file is corrupt :(" + m_fileName);
            return false;
        }
    }

    private void LoadRecursive(Transform root, LoadProfileUtil profile)
    {
        profile.PushPath(root.name);

        root.gameObject.SendMessage(m_loadMessage, profile, SendMessageOptions.DontRequireReceiver);

        // Move on to children
        if (m_recursive)
        {
            for (int loop = 0; loop < root.childCount; loop++)
            {
                Transform child = root.GetChild(loop);

                // Avoid ourselves other GO's that have explicitly declared themselves stored elsewhere
                if (child.GetComponent<OnlineTweakedGameObject>() == null)
                {
                    LoadRecursive(child, profile);
                }
            }
        }

        profile.PopPath();
    }

    public bool FileExistsLocally()
    {
        return File.Exists(GetFullFileLocalPath());
    }

    public string GetFullFileSavePath()
    {
        return Path.Combine(m_savePath, m_fileName);
    }

    public string GetFullFileLocalPath()
    {
        // Downloaded and loaded copies sit directly in the platform's persistent data folder and
        // are named only by m_fileName.
        return Path.Combine(Application.persistentDataPath, m_fileName);
    }
}
