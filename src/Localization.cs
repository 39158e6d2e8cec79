/*
 * Localization keeps one component instance holding a key/value dictionary parsed from a language
 * TextAsset. Setting currentLanguage finds that asset by name, first among the assigned assets and
 * then through Resources. It then saves the name under the "Language" PlayerPrefs key, replaces
 * the dictionary and broadcasts OnLocalize so UI can refresh. Get and the static Localize look
 * keys up, preferring a " Mobile" variant. LocationLocalise maps fixed English location names to
 * Chinese text without using the dictionary. The instance accessor finds or creates the component,
 * so Localize works with no scene setup, and Awake then picks the language from saved prefs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Include this script anywhere in your project and make use of the Localization.Localize function. When you do so
/// a new Localization game object will be created behind the scenes that will load and manage the language files.
/// The language files are simple text files containing "Key = Value" entries.
/// </summary>

[AddComponentMenu("NGUI/Internal/Localization")]
public class Localization : MonoBehaviour
{
	/// <summary>
	/// Whatever language you want to start with.
	/// </summary>

	public string startingLanguage = "Chinese";

	/// <summary>
	/// Shared singleton reference, set by the instance getter, Awake or OnEnable, and cleared by
	/// OnDestroy only when it points at the object being destroyed.
	/// </summary>
	static Localization mInstance;

	/// <summary>
	/// List of languages the localization manager has.
	/// </summary>

	public TextAsset[] languages;

	// Currently selected language
	string mLanguage;

	// Dictionary used to look up localization values by key
	Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	/// <summary>
	/// Whether an instance of the Localization class is currently available.
	/// </summary>

	static public bool isActive { get { return mInstance != null; } }

	/// <summary>
	/// Localization class can be used for manual initialization. If you don't have an instance in your scene and try to
	/// call Localization.Localize, a new instance will be created, which will make your call to 'language' be ignored.
	/// Calling instance instead will allow you to set the language of your choice first.
	/// </summary>

	static public Localization instance
	{
		// Resolves lazily: first any Localization already in the loaded scenes, and only if none
		// exists a new hidden object.
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(Localization)) as Localization;

				if (mInstance == null)
				{
					var go = new GameObject("_Localization");
					DontDestroyOnLoad(go);
					// AddComponent on an active object runs Awake before returning, so the new
					// component has already registered itself and loaded a language by the time
					// this assignment repeats it.
					mInstance = go.AddComponent<Localization>();
				}
			}
			return mInstance;
		}
	}

	/// <summary>
	/// The currently active language.
	/// </summary>

	public string currentLanguage
	{
		// Null until Load has succeeded at least once.
		get { return mLanguage; }
		set
		{
			// Assigning the current name again does nothing, so it never reloads or rebroadcasts.
			if (mLanguage != value)
			{
				// startingLanguage takes the requested name even when no asset for it is found
				// below.
				startingLanguage = value;

				if (!string.IsNullOrEmpty(value))
				{
					if (languages != null)
					{
						// Assigned assets take precedence over Resources; the first whose name
						// matches exactly (case-sensitive) is loaded.
						for (int i = 0, imax = languages.Length; i < imax; ++i)
						{
							var asset = languages[i];

							if (asset != null && asset.name == value)
							{
								Load(asset);
								return;
							}
						}
					}
					// Fallback treats the language name as a Resources path, so "Chinese" loads a
					// text asset named Chinese at the root of a Resources folder.
					var txt = Resources.Load(value, typeof(TextAsset)) as TextAsset;

					if (txt != null)
					{
						Load(txt);
						return;
					}
				}

				// Reached for a null or empty name, or one with no matching asset; with an empty
				// dictionary Get returns every key unchanged. mLanguage is not touched here, so
				// currentLanguage keeps reporting the last loaded name.
				mDictionary.Clear();
				PlayerPrefs.DeleteKey("Language");
			}
		}
	}

	/// <summary>
	/// Load the initial language, if possible.
	/// </summary>

	void Awake ()
	{
		// The first instance to wake becomes the singleton; any later one destroys its whole
		// GameObject, not just this component.
		if (mInstance == null)
		{
			mInstance = this;
			// A saved "Language" pref overrides the inspector's startingLanguage; with no pref,
			// startingLanguage is used.
			currentLanguage = PlayerPrefs.GetString("Language", startingLanguage);

			// If neither name matched an asset, mLanguage is still null and the first assigned
			// language is tried.
			if (string.IsNullOrEmpty(mLanguage) && languages != null && languages.Length > 0)
				currentLanguage = languages[0].name;
		}
		else Destroy(gameObject);
	}

	/// <summary>
	/// Re-registers when the singleton reference was cleared, e.g. after the previous instance was
	/// destroyed.
	/// </summary>
	void OnEnable() { if (mInstance == null) mInstance = this; }

	/// <summary>
	/// A duplicate being destroyed must not clear the reference held by the real singleton.
	/// </summary>
	void OnDestroy() { if (mInstance == this) mInstance = null; }

	/// <summary>
	/// Load the specified asset and activate the localization.
	/// </summary>

	void Load (TextAsset asset)
	{
		// Name and pref are stored before parsing, and the broadcast comes last so OnLocalize
		// receivers read the new dictionary. The dictionary is replaced outright, so keys from the
		// previous language do not survive.
		mLanguage = asset.name;
		PlayerPrefs.SetString("Language", mLanguage);
		var reader = new ByteReader(asset);
		mDictionary = reader.ReadDictionary();
		UIRoot.Broadcast("OnLocalize", this);
	}

	/// <summary>
	/// Localize the specified value.
	/// </summary>

	public string Get (string key)
	{
		string val;

		// Lookup order for key "Play": "Play Mobile", then "Play", and if neither exists the key
		// "Play" itself is returned, so a missing entry shows its key on screen.
		if (mDictionary.TryGetValue(key + " Mobile", out val)) return val;
		if (mDictionary.TryGetValue(key, out val)) return val;
		return key;
	}

	/// <summary>
	/// Localize the specified value.
	/// </summary>

	static public string Localize (string key)
	{
		// Reading instance creates the singleton if none exists, so the first Localize call can
		// trigger loading a language.
		return instance != null ? instance.Get(key) : key;
	}

	/// <summary>
	/// Exact, case-sensitive matching against a fixed list, independent of currentLanguage and the
	/// loaded dictionary. Null and empty names skip every check and come back unchanged.
	/// </summary>
	public string LocationLocalise(string locationName)
	{
		if (locationName != null && locationName != "") {
			// Checked before the exact names; Replace swaps every occurrence of "Tower", so "Tower
			// 3" becomes "塔楼 3".
			if (locationName.StartsWith("Tower"))
				return locationName.Replace("Tower", "塔楼");
			if ("Ain Salah" == locationName)
				return "伊恩萨拉赫";
			if ("Algiers" == locationName)
				return "阿治尔";
			if ("Alice Springs" == locationName)
				return "爱丽丝之春";
			if ("Anchorage" == locationName)
				return "安克雷奇";
			if ("Antananarivo" == locationName)
				return "塔那那利佛";
			if ("Asuncion" == locationName)
				return "亚松森";
			if ("Athens" == locationName)
				return "雅典";
			if ("Atlanta" == locationName)
				return "亚特兰大";
			if ("Baghdad" == locationName)
				return "巴加";
			if ("Bamako" == locationName)
				return "巴马科";
			if ("Bangkok" == locationName)
				return "曼谷";
			if ("Bangui" == locationName)
				return "班吉";
			if ("Beijing" == locationName)
				return "北平";
			if ("Berlin" == locationName)
				return "柏林";
			if ("Bilibino" == locationName)
				return "比利诺";
			if ("Bogota" == locationName)
				return "博博塔";
			if ("Bois" == locationName)
				return "博伊斯";
			if ("Bontang" == locationName)
				return "邦唐";
			if ("Brazilia" == locationName)
				return "巴西";
			if ("Buenos Aires" == locationName)
				return "阿根廷布宜诺斯艾利斯";
			if ("Cairo" == locationName)
				return "开罗";
			if ("Calgary" == locationName)
				return "卡尔加里";
			if ("Cape Town" == locationName)
				return "开普敦";
			if ("Chengdu" == locationName)
				return "成都";
			if ("Chicago" == locationName)
				return "芝加哥";
			if ("Chihuahua" == locationName)
				return "奇瓦瓦";
			if ("Colombo" == locationName)
				return "科伦坡";
			if ("Dakar" == locationName)
				return "达喀尔";
			if ("Dallas" == locationName)
				return "达拉斯";
			if ("Darwin" == locationName)
				return "达尔文";
			if ("Denver" == locationName)
				return "丹佛";
			if ("Djibouti" == locationName)
				return "吉布提";
			if ("Dong Hoi" == locationName)
				return "同海市";
			if ("Dublin" == locationName)
				return "都柏林";
			if ("Ekibastuz" == locationName)
				return "伊基巴斯图兹";
			if ("Exmouth" == locationName)
				return "埃克穆特";
			if ("Fortaleza" == locationName)
				return "堡垒";
			if ("Ganja" == locationName)
				return "甘贾";
			if ("Georgetown" == locationName)
				return "乔治敦";
			if ("Guatamala City" == locationName)
				return "瓜塔马拉市";
			if ("Harbin" == locationName)
				return "哈尔滨";
			if ("Heglig" == locationName)
				return "海格";
			if ("Hong Kong" == locationName)
				return "香港";
			if ("Hyderabad" == locationName)
				return "海得拉巴";
			if ("Iquiton" == locationName)
				return "伊基顿";
			if ("Irkutsk" == locationName)
				return "伊尔库茨克";
			if ("Islamabad" == locationName)
				return "伊斯兰堡";
			if ("Jakarta" == locationName)
				return "雅加达";
			if ("Jayapura" == locationName)
				return "贾亚普拉";
			if ("Johannesburg" == locationName)
				return "约翰内斯堡";
			if ("Kandahar" == locationName)
				return "坎大哈";
			if ("Kinshasa" == locationName)
				return "金沙萨";
			if ("Kola" == locationName)
				return "科拉";
			if ("Kolkata" == locationName)
				return "加尔各答";
			if ("Kolwezi" == locationName)
				return "科尔韦齐";
			if ("Kondyor" == locationName)
				return "康代尔";
			if ("LA" == locationName)
				return "洛杉矶";
			if ("Labrador City" == locationName)
				return "拉布拉多城";
			if ("Lagos" == locationName)
				return "拉各斯";
			if ("Lanzhou" == locationName)
				return "兰州";
			if ("Las Heras" == locationName)
				return "拉哈拉";
			if ("Lima" == locationName)
				return "利马";
			if ("London" == locationName)
				return "伦敦";
			if ("Lubango" == locationName)
				return "卢班戈";
			if ("Madrid" == locationName)
				return "马德里";
			if ("Maiduguri" == locationName)
				return "迈杜古里";
			if ("Malawi" == locationName)
				return "马拉维";
			if ("Manakara" == locationName)
				return "马纳卡拉";
			if ("Manila" == locationName)
				return "马尼拉";
			if ("Marrakesh" == locationName)
				return "马拉喀什";
			if ("Marseille" == locationName)
				return "马赛";
			if ("Mazatlan" == locationName)
				return "马扎兰";
			if ("Medan" == locationName)
				return "梅丹";
			if ("Melbourne" == locationName)
				return "墨尔本";
			if ("Menaus" == locationName)
				return "米纳斯";
			if ("Mexico City" == locationName)
				return "墨西哥城";
			if ("Miami" == locationName)
				return "迈阿密";
			if ("Mogadishu" == locationName)
				return "摩加迪沙";
			if ("Molucca" == locationName)
				return "莫卢卡";
			if ("Monrovia" == locationName)
				return "蒙罗维亚";
			if ("Moscow" == locationName)
				return "莫斯科";
			if ("Nairobi" == locationName)
				return "内罗毕";
			if ("New Delhi" == locationName)
				return "新德里";
			if ("New York" == locationName)
				return "纽约";
			if ("Newfoundland" == locationName)
				return "纽芬兰";
			if ("Niamey" == locationName)
				return "尼亚美";
			if ("Novo Progresso" == locationName)
				return "新进步";
			if ("Nunavut" == locationName)
				return "努纳武";
			if ("Nuuk" == locationName)
				return "努克";
			if ("Nyagan" == locationName)
				return "尼扬根";
			if ("Okayama" == locationName)
				return "冈山";
			if ("Oslo" == locationName)
				return "奥斯陆";
			if ("Perth" == locationName)
				return "珀斯";
			if ("Port Moresby" == locationName)
				return "莫尔兹比港";
			if ("Port-au-Prince" == locationName)
				return "波尔欧普林斯";
			if ("Prudhoe" == locationName)
				return "普鲁多埃";
			if ("Reykjavik" == locationName)
				return "雷克雅未克";
			if ("Rio Gallegos" == locationName)
				return "里约加列戈斯";
			if ("Riyadh" == locationName)
				return "利雅得";
			if ("Romashkino" == locationName)
				return "罗马什基诺";
			if ("Rome" == locationName)
				return "罗马";
			if ("Sahara Outpost" == locationName)
				return "撒哈拉油田";
			if ("Salvador" == locationName)
				return "萨尔瓦多";
			if ("Samotlor" == locationName)
				return "萨默特尔";
			if ("San Jose" == locationName)
				return "圣荷西省";
			if ("Santa Cruz" == locationName)
				return "圣克罗伊";
			if ("Santiago" == locationName)
				return "圣地亚哥";
			if ("SaoPaulo" == locationName)
				return "圣保罗州";
			if ("Sarir" == locationName)
				return "沙里";
			if ("Sevastopol" == locationName)
				return "塞瓦斯托波尔";
			if ("Siberian Outpost" == locationName)
				return "西伯利亚外景";
			if ("Sirmlik" == locationName)
				return "西姆利克";
			if ("Sydney" == locationName)
				return "悉尼";
			if ("Taltal" == locationName)
				return "塔尔塔";
			if ("Tehran" == locationName)
				return "德黑兰";
			if ("Tokyo" == locationName)
				return "东京";
			if ("Toronto" == locationName)
				return "多伦多";
			if ("Townsville" == locationName)
				return "汤斯维尔";
			if ("Turkmenistan" == locationName)
				return "土库曼斯坦";
			if ("Urumqi" == locationName)
				return "乌鲁木齐";
			if ("Vancouver" == locationName)
				return "温哥华";
			if ("Volgograd" == locationName)
				return "伏尔加格勒";
			if ("Wellington" == locationName)
				return "惠灵顿";
			if ("Winnipeg" == locationName)
				return "温尼伯";
			if ("Yakutsk" == locationName)
				return "雅库茨克";
			if ("Yelizovo" == locationName)
				return "叶利佐沃";
			if ("Yukon" == locationName)
				return "育空";
		}
			// Unmatched names fall through and are returned exactly as given.
			return locationName;
	}
}
