using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Saves and loads a set of values through BinaryFormatter: SerialisedData hands its SerializationInfo
/// to SerialisedData.g_callback, which fills it on save and reads it on load.
/// </summary>
public class DataSerialisationTool
{
	public delegate bool SerialiseDataCallback(SerializationInfo info);

	[Serializable]
	public class SerialisedData : ISerializable
	{
		public static SerialiseDataCallback g_callback = null;

		// The load callback's answer, false when it could not read the values.
		internal bool m_loaded = false;

		public SerialisedData()
		{
		}

		protected SerialisedData(SerializationInfo info, StreamingContext context)
		{
			m_loaded = g_callback(info);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			g_callback(info);
		}
	}

	/// <summary>
	/// Binds the game's type names saved by any build (any assembly version) to this build's types.
	/// </summary>
	public sealed class VersionDeserializationBinder2 : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			// Null leaves the types of other assemblies to the formatter.
			return typeof(DataSerialisationTool).Assembly.GetType(typeName);
		}
	}

	public static void Save(string path, SerialiseDataCallback callback)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
		SerialisedData.g_callback = callback;
		using (FileStream stream = File.Create(path))
		{
			new BinaryFormatter().Serialize(stream, new SerialisedData());
		}
		SerialisedData.g_callback = null;
	}

	/// <summary>
	/// False when the file is missing or unreadable, or the callback could not read it.
	/// </summary>
	public static bool Load(string path, SerialiseDataCallback callback)
	{
		if (!File.Exists(path))
		{
			return false;
		}
		SerialisedData.g_callback = callback;
		try
		{
			using (FileStream stream = File.OpenRead(path))
			{
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				binaryFormatter.Binder = new VersionDeserializationBinder2();
				return ((SerialisedData)binaryFormatter.Deserialize(stream)).m_loaded;
			}
		}
		catch (Exception)
		{
			return false;
		}
		finally
		{
			SerialisedData.g_callback = null;
		}
	}
}
