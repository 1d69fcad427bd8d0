/*
 * Keeps the app-side blueprint tables in one lazily created shared instance. Load reads the base
 * tables from the AppBlueprints resources, then one localized table set per supported language.
 * The string getters look entries up for the current locale's language, but only after Load has
 * set the loaded flag.
 */
using System.IO;

using Core.Utility;

using Blueprint = QuavaRix.Blueprint;

public class AppBlueprintStorage
{
	private static volatile AppBlueprintStorage instance;
	private static object syncRoot = new System.Object();

	private bool loaded;

	private AppBlueprintStorage()
	{
		Tables = new AppBlueprintTables();
	}

	public static AppBlueprintStorage Instance
	{
		get
		{
			if (instance == null)
			{
				lock (syncRoot)
				{
					if (instance == null)
						instance = new AppBlueprintStorage();
				}
			}
			return instance;
		}
	}

	public AppBlueprintTables Tables { get; set; }

	public bool IsLoaded()
	{
		return loaded;
	}

	public void Load()
	{
		loaded = true;

		var serializer = ProtocolSerializerFactory.Create();
		var reader = new TableReader<UnityBinaryResourceInApp>(serializer);

		reader.LoadTables<AppBlueprintTables>("AppBlueprints", Tables);

		// Each supported language other than System gets a fresh table set, read from a subfolder
		// named after the enum value and replacing any set from an earlier Load.
		foreach (Language lang in System.Enum.GetValues(typeof(Language)))
		{
			if (lang == Language.System)
				continue;

			if (!Locale.IsSupportedLanguage(lang))
				continue;

			Tables.L10N[lang] = new L10NAppBlueprintTables();

			reader.LoadTables<L10NAppBlueprintTables>(Path.Combine("AppBlueprints", lang.ToString()), Tables.L10N[lang]);
		}
	}

	/// <summary>
	/// The tables stay in memory; the getters just stop reading them until Load runs again.
	/// </summary>
	public void Reset()
	{
		loaded = false;
	}

	/// <summary>
	/// Returns an empty string before Load or after Reset. When the current language has no tables
	/// or the id has no entry, it logs an error and returns the id itself.
	/// </summary>
	public string GetSystemString(string id)
	{
		if (!loaded)
			return string.Empty;

		L10NAppBlueprintTables l10nTable;
		if (Tables.L10N.TryGetValue(Locale.Current.GetLanguage(), out l10nTable))
		{
			var systemString = l10nTable.SystemString[id];
			if (systemString == null)
			{
				DCon.LogError("Undefined System String: " + id);
				return id;
			}
			return systemString.Text;
		}
		else
		{
			DCon.LogError("Unsupported Language: " + Locale.Current.Lang);
			return id;
		}
	}

	public string GetUIString(string id)
	{
		return GetUIString(id, string.Empty);
	}

	/// <summary>
	/// defaultString, when not empty, is returned before Load or for a missing id, and no error is
	/// logged; an unsupported language still returns the id.
	/// </summary>
	public string GetUIString(string id, string defaultString)
	{
		if (!loaded)
		{
			if (!string.IsNullOrEmpty(defaultString))
				return defaultString;
			else
				return string.Empty;
		}

		L10NAppBlueprintTables l10nTable;
		if (Tables.L10N.TryGetValue(Locale.Current.GetLanguage(), out l10nTable))
		{
			var appUIString = l10nTable.AppUIString[id];
			if (appUIString == null)
			{
				if (!string.IsNullOrEmpty(defaultString))
					return defaultString;
				else
				{
					DCon.LogError("Undefined AppString: " + id);
					return id;
				}
			}
			return appUIString.Text;
		}
		else
		{
			DCon.LogError("Unsupported Language: " + Locale.Current.Lang);
			return id;
		}
	}
}
