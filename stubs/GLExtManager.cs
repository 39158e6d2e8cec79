// Stand-in for the GPU capability query: which texture compression the device supports (it names
// the atlas set to use).
public class GLExtManager
{
	public enum eTextureCompression
	{
		ETC,
		PVRTC,
		DXT,
		ATC,
	}

	// The compression this machine reports; ETC (every Android GPU) unless set.
	public static eTextureCompression g_textureCompression = eTextureCompression.ETC;

	private static GLExtManager g_instance = null;
	public static GLExtManager Instance()
	{
		if (g_instance == null)
		{
			g_instance = new GLExtManager();
		}
		return g_instance;
	}

	public eTextureCompression GetTextureCompression()
	{
		return g_textureCompression;
	}
}
