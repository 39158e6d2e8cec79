/*
 * Saves and restores a GameObject subtree as one serialised blob. The blob is either stored
 * encrypted in PlayerPrefs under the object's name or returned as a stream for upload.
 * Serialisation goes through DataSerialisationTool.SerialisedData, which calls whatever callback
 * sits in its static g_callback, so each entry point sets that field to this object's save or load
 * method before the formatter runs. The callbacks walk the transform tree, sending OnSaveProfile
 * or OnLoadProfile with a profile that tracks each object's name. Local data is zlib-compressed,
 * while the upload stream is not.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Script which allows a GameObject to be auto-saved / loaded based on messages sent to it.
/// Based on OnlineTweakedGameObject.
/// </summary>
public class PersistantGameObject : MonoBehaviour
{
    /// <summary>
    /// When this is false, only this object receives the messages and its children are left out.
    /// </summary>
    public bool m_recursive = true;

    //
    // These methods are for uploading to the cloud
    //

    public MemoryStream GetSaveStream()
    {
        // g_callback is static and shared, so it has to be set right before serialising; this path
        // leaves it set afterwards.
        DataSerialisationTool.SerialisedData.g_callback = this.SaveCallback;
        DataSerialisationTool.SerialisedData serialisedData = new DataSerialisationTool.SerialisedData();
        MemoryStream stream = new MemoryStream();
        BinaryFormatter binaryFormatter = new BinaryFormatter();

        binaryFormatter.Serialize(stream, serialisedData);

        // After Serialize the stream is positioned at its end, so callers must rewind it before
        // reading.
        return stream;
    }

    //
    // These methods are for writing to our local data
    //

    public void Write()
    {
        byte[] bytes = this.GetSaveData();
        // The data is encrypted to a string for PlayerPrefs.SetString and keyed by the object's
        // name, so two objects with the same name overwrite each other's data.
        string bytesStr = Encryption.Instance().EncryptToString(bytes);
        PlayerPrefs.SetString(this.gameObject.name, bytesStr);

        // Clearing the shared callback keeps a later serialisation of SerialisedData from calling
        // back into this object.
        DataSerialisationTool.SerialisedData.g_callback = null;
    }

    private byte[] GetSaveData()
    {
        DataSerialisationTool.SerialisedData.g_callback = this.SaveCallback;

        DataSerialisationTool.SerialisedData serialisedData = new DataSerialisationTool.SerialisedData();

        MemoryStream stream = new MemoryStream();
        // Disposing the zlib stream at the end of the using block flushes the compressed tail into
        // stream before its buffer is taken.
        using (var zlibStream = new Ionic.Zlib.ZlibStream(stream, Ionic.Zlib.CompressionMode.Compress, Ionic.Zlib.CompressionLevel.BestCompression))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            binaryFormatter.Serialize(zlibStream, serialisedData);
        }

        return stream.GetBuffer();
    }

    private bool SaveCallback(System.Runtime.Serialization.SerializationInfo info)
    {
        SaveProfileUtil profile = new SaveProfileUtil(info);

        // Recursively write our profile up
        SaveProfileRecursive(this.transform, profile);

        return true;
    }

    private void SaveProfileRecursive(Transform root, SaveProfileUtil profile)
    {
        // Unlike the load walk, this checks for null, and it visits every child, including those
        // that carry their own component of this type.
        if (root != null)
        {
            profile.PushPath(root.name);

            if (root.gameObject != null)
            {
                root.gameObject.SendMessage("OnSaveProfile", profile, SendMessageOptions.DontRequireReceiver);
            }

            if (m_recursive)
            {
                for (int loop = 0; loop < root.childCount; loop++)
                {
                    SaveProfileRecursive(root.GetChild(loop), profile);
                }
            }

            profile.PopPath();
        }
    }

    //
    // These methods are for reading from our local data
    //

    public void Read()
    {
        // A missing key or an empty value leaves the objects untouched and only logs a message.
        if (PlayerPrefs.HasKey(this.gameObject.name))
        {
            string bytes = PlayerPrefs.GetString(this.gameObject.name);

            if (!String.IsNullOrEmpty(bytes))
            {
                // Ignore the errors, the user will be presented with an error page in this case
                try
                {
                    // This must mirror Write: decrypt first, then ReadBytes decompresses and
                    // deserialises.
                    byte[] decryptBytes = Encryption.Instance().DecryptToBytes(bytes);
                    this.ReadBytes(decryptBytes);
                }
                catch(Exception e)
                {
                    // Any failure while decrypting, decompressing or receiving marks profile
                    // loading as failed, reports the message to analytics and quits the
                    // application.
                    ProfileManager.Instance().SetLoadingFailed();

                    Dictionary<string, string> errorParams = AnalyticsTracker.Instance().GetParamsDictionary();
                    errorParams.Add("Error", e.Message);
                    AnalyticsTracker.Instance().LogEvent("Load Failed", errorParams);

                    Debug.LogError("ERROR TEST");
                    Application.Quit();
                }
                Debug.Log("LOADED V1 " + name);
            }
            else
            {
                Debug.Log("No data in " + this.gameObject);
            }
        }
        else
        {
            Debug.LogWarning("No Key for " + this.gameObject.name, this.gameObject);
        }
    }

    public void ReadBytes(byte[] bytes)
    {
        MemoryStream memStream = new MemoryStream(bytes);
        DataSerialisationTool.SerialisedData.g_callback = this.LoadCallback;
        using (var zlibStream = new Ionic.Zlib.ZlibStream(memStream, Ionic.Zlib.CompressionMode.Decompress))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            // Type resolution during deserialisation goes through VersionDeserializationBinder2
            // instead of the default binder.
            binaryFormatter.Binder = new DataSerialisationTool.VersionDeserializationBinder2();
            // The load walk runs during this call, through the callback set above.
            binaryFormatter.Deserialize(zlibStream);
        }
        memStream.Close();

        DataSerialisationTool.SerialisedData.g_callback = null;
    }

    private bool LoadCallback(System.Runtime.Serialization.SerializationInfo info)
    {
        LoadProfileUtil profile = new LoadProfileUtil(info);

        // Recursively read down
        LoadProfileRecursive(this.transform, profile);

        return true;
    }

    private void LoadProfileRecursive(Transform root, LoadProfileUtil profile)
    {
        // The pushed names must match the path written during save, so renaming an object changes
        // where its values are looked up.
        profile.PushPath(root.name);

        root.gameObject.SendMessage("OnLoadProfile", profile, SendMessageOptions.DontRequireReceiver);

        // Move on to children
        if (m_recursive)
        {
            for (int loop = 0; loop < root.childCount; loop++)
            {
                LoadProfileRecursive(root.GetChild(loop), profile);
            }
        }

        profile.PopPath();
    }
}
