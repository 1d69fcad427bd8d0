/*
 * Holds what the table reader fills: the base tables, plus a map from each loaded language to its
 * UI and system string tables.
 */
using System.Collections.Generic;

using Blueprint = QuavaRix.Blueprint;

public class AppBlueprintTables
{
	public AppBlueprintTables()
	{
		L10N = new Dictionary<Language, L10NAppBlueprintTables>();
	}

	public Dictionary<Language, L10NAppBlueprintTables> L10N { get; private set; }
}

public class L10NAppBlueprintTables
{
	public Blueprint.L10N.AppUIStringTable AppUIString;
	public Blueprint.L10N.SystemStringTable SystemString;
}
