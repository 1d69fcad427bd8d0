/*
 * Chooses the game's display language and a matching CultureInfo, and keeps the result in the
 * static Current. The static constructor sets a first Current from the build setting or the
 * device's system language. Detect later replaces it using the saved player setting and, when
 * UseCylarixHub is on, the language and country from CylarixHubPlugin. Every path goes through the
 * constructor, whose SetLanguage call may still swap the requested language for a supported one,
 * and IsSupportedLanguage decides what counts as supported.
 */
using QuavaRix.Blueprint;
using System;
using System.Globalization;
using UnityEngine;

public class Locale
{
    /// <summary>
    /// Used by SetLanguage when neither the requested language nor its other Chinese script is
    /// supported.
    /// </summary>
    public const Language FallbackLanguage = Language.en;

    private Language language;
    private CultureInfo culture;

    public static Locale Current { get; set; }

    public string Lang
    {
        get
        {
            return language.ToString();
        }
    }

    public string PlatformLanguage { get; private set; }
    public string Country { get; private set; }

    public CultureInfo Culture
    {
        get
        {
            return culture;
        }
    }

    static Locale()
    {
        // When the build locale is System, the device language picks the locale, and the Chinese
        // cases try the matching script first and the other one second. With only en in the
        // supported list, every case except English fails its check and reaches the English
        // fallback.
        if (GameConfig.Build.Locale == Language.System)
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Korean:
                    if (IsSupportedLanguage(Language.ko))
                        Current = new Locale(Language.ko, Language.ko.ToString());
                    break;
                case SystemLanguage.English:
                    if (IsSupportedLanguage(Language.en))
                        Current = new Locale(Language.en, Language.en.ToString());
                    break;
                case SystemLanguage.Chinese:
                    if (IsSupportedLanguage(Language.zh_s))
                        Current = new Locale(Language.zh_s, Language.zh_s.ToString());
                    else if (IsSupportedLanguage(Language.zh_t))
                        Current = new Locale(Language.zh_t, Language.zh_t.ToString());
                    break;
                case SystemLanguage.ChineseSimplified:
                    if (IsSupportedLanguage(Language.zh_s))
                        Current = new Locale(Language.zh_s, Language.zh_s.ToString());
                    else if (IsSupportedLanguage(Language.zh_t))
                        Current = new Locale(Language.zh_t, Language.zh_t.ToString());
                    break;
                case SystemLanguage.ChineseTraditional:
                    if (IsSupportedLanguage(Language.zh_t))
                        Current = new Locale(Language.zh_t, Language.zh_t.ToString());
                    else if (IsSupportedLanguage(Language.zh_s))
                        Current = new Locale(Language.zh_s, Language.zh_s.ToString());
                    break;
                case SystemLanguage.Japanese:
                    if (IsSupportedLanguage(Language.ja))
                        Current = new Locale(Language.ja, Language.ja.ToString());
                    break;
                case SystemLanguage.Thai:
                    if (IsSupportedLanguage(Language.th))
                        Current = new Locale(Language.th, Language.th.ToString());
                    break;
            }

            // 지원하지 않는 언어인 경우, 영어로 대체한다.
            if (Current == null)
            {
                Current = new Locale(Language.en, Language.en.ToString());
            }
        }
        else
        {
            // A fixed build locale is used as it is, with the default country KR.
            Current = new Locale(GameConfig.Build.Locale, GameConfig.Build.Locale.ToString());
        }
    }

    /// <summary>
    /// Stores the platform language and country in lowercase, then looks up a culture named from
    /// the requested lang and the uppercased country; for example, en with "us" gives "en-US". The
    /// lookup uses the lang argument, not the language SetLanguage settled on, so ko that falls
    /// back to en still looks up "ko-KR".
    /// </summary>
    public Locale(Language lang, string platformLang, string country = "KR")
    {
        SetLanguage(lang);

        PlatformLanguage = platformLang.ToLower();
        Country = country.ToLower();

        var cultureName = string.Empty;
        if (lang == Language.zh_s || lang == Language.zh_t)
        {
            // currently supported langauges(zh_s, zh_t) are incompatible with cultureinfo of microsoft.net
            // this code (fooling microsoft.net) is for preventing exception
            cultureName = "zh-" + country.ToUpper();
        }
        else
        {
            cultureName = lang + "-" + country.ToUpper();
        }

        // Only an exact, case-sensitive name match among all known cultures is accepted. A name
        // the runtime does not know therefore gives InvariantCulture below, rather than an
        // exception from GetCultureInfo.
        foreach (var info in CultureInfo.GetCultures(CultureTypes.AllCultures))
        {
            if (info.Name == cultureName)
            {
                culture = CultureInfo.GetCultureInfo(cultureName);
                break;
            }
        }

        if (this.culture == null)
            this.culture = CultureInfo.InvariantCulture;
    }

    /// <summary>
    /// Replaces Current using, in order, the build locale, the saved Setting_Locale value, and
    /// then, with UseCylarixHub on, the plugin's language and after that its country. It reads the
    /// saved value through DataManager's local data, so that manager has to be usable when this
    /// runs. Every path ends with a PrintLocale call.
    /// </summary>
    public static void Detect()
    {
        if (GameConfig.Build.Locale != Language.System)
        {
            // A fixed build locale skips all detection; only the country comes from
            // CylarixHubPlugin when that is enabled.
            if (GameConfig.Build.UseCylarixHub)
            {
                Current = new Locale(GameConfig.Build.Locale, GameConfig.Build.Locale.ToString(), CylarixHubPlugin.GetCountry());
            }
            else
            {
                Current = new Locale(GameConfig.Build.Locale, GameConfig.Build.Locale.ToString());
            }
            PrintLocale();
            return;
        }

        if (GameConfig.Build.UseCylarixHub)
        {
            var cylarixHubLanguage = CylarixHubPlugin.GetLanguage();
            var cylarixHubCountry = CylarixHubPlugin.GetCountry();

            // The saved setting takes priority over the plugin's language. This branch runs only
            // when the build locale is System, so only en passes IsSupportedLanguage. Any other
            // saved value takes the else branch, which sets GameConfig.Build.Locale to that value
            // so that IsSupportedLanguage, and through it SetLanguage, accept it from then on.
            var langString = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.Setting_Locale, string.Empty);
            if (!string.IsNullOrEmpty(langString))
            {
                try
                {
                    // A string that does not name a Language makes Enum.Parse throw, and the empty
                    // catch then falls through to the plugin's language below.
                    var cachedLang = (Language) Enum.Parse(typeof(Language), langString);
                    if (IsSupportedLanguage(cachedLang))
                    {
                        Current = new Locale(cachedLang, cachedLang.ToString(), cylarixHubCountry);
                        PrintLocale();
                        return;
                    }
                    else
                    {
                        GameConfig.Build.Locale = cachedLang;
                        Current = new Locale(cachedLang, cachedLang.ToString(), cylarixHubCountry);
                        PrintLocale();
                        return;
                    }
                }
                catch
                {
                }
            }

            if (!string.IsNullOrEmpty(cylarixHubLanguage))
            {
                Language lang = Language.System;

                // Korean is matched by prefix and without a support check, so "ko" and "ko-KR"
                // both give ko. The zh codes must match exactly, ignoring case: CN and bare zh
                // prefer simplified, while HK, TW, SG and MO prefer traditional.
                if (cylarixHubLanguage.ToLower().StartsWith(Language.ko.ToString()))
                {
                    lang = Language.ko;
                }
                else if (string.Compare(cylarixHubLanguage, "zh-CN", true) == 0)
                {
                    if (IsSupportedLanguage(Language.zh_s))
                        lang = Language.zh_s;
                    else if (IsSupportedLanguage(Language.zh_t))
                        lang = Language.zh_t;
                }
                else if (string.Compare(cylarixHubLanguage, "zh-HK", true) == 0)
                {
                    if (IsSupportedLanguage(Language.zh_t))
                        lang = Language.zh_t;
                    else if (IsSupportedLanguage(Language.zh_s))
                        lang = Language.zh_s;
                }
                else if (string.Compare(cylarixHubLanguage, "zh-TW", true) == 0)
                {
                    if (IsSupportedLanguage(Language.zh_t))
                        lang = Language.zh_t;
                    else if (IsSupportedLanguage(Language.zh_s))
                        lang = Language.zh_s;
                }
                else if (string.Compare(cylarixHubLanguage, "zh-SG", true) == 0)
                {
                    if (IsSupportedLanguage(Language.zh_t))
                        lang = Language.zh_t;
                    else if (IsSupportedLanguage(Language.zh_s))
                        lang = Language.zh_s;
                }
                else if (string.Compare(cylarixHubLanguage, "zh-MO", true) == 0)
                {
                    if (IsSupportedLanguage(Language.zh_t))
                        lang = Language.zh_t;
                    else if (IsSupportedLanguage(Language.zh_s))
                        lang = Language.zh_s;
                }
                else if (string.Compare(cylarixHubLanguage, "zh", true) == 0)
                {
                    if (IsSupportedLanguage(Language.zh_s))
                        lang = Language.zh_s;
                    else if (IsSupportedLanguage(Language.zh_t))
                        lang = Language.zh_t;
                }

                // If the language string gave nothing usable, the country code is tried with the
                // same preferences: kr for Korean, and hk, tw, mo and sg for traditional first.
                if (lang == Language.System)
                {
                    if (string.Compare(cylarixHubCountry, "kr", true) == 0)
                    {
                        if (IsSupportedLanguage(Language.ko))
                            lang = Language.ko;
                    }
                    else if (string.Compare(cylarixHubCountry, "hk", true) == 0)
                    {
                        if (IsSupportedLanguage(Language.zh_t))
                            lang = Language.zh_t;
                        else if (IsSupportedLanguage(Language.zh_s))
                            lang = Language.zh_s;
                    }
                    else if (string.Compare(cylarixHubCountry, "tw", true) == 0)
                    {
                        if (IsSupportedLanguage(Language.zh_t))
                            lang = Language.zh_t;
                        else if (IsSupportedLanguage(Language.zh_s))
                            lang = Language.zh_s;
                    }
                    else if (string.Compare(cylarixHubCountry, "mo", true) == 0)
                    {
                        if (IsSupportedLanguage(Language.zh_t))
                            lang = Language.zh_t;
                        else if (IsSupportedLanguage(Language.zh_s))
                            lang = Language.zh_s;
                    }
                    else if (string.Compare(cylarixHubCountry, "sg", true) == 0)
                    {
                        if (IsSupportedLanguage(Language.zh_t))
                            lang = Language.zh_t;
                        else if (IsSupportedLanguage(Language.zh_s))
                            lang = Language.zh_s;
                    }
                }

                // Example: language "fr-FR" with country "FR" matches nothing, so Current becomes
                // en with PlatformLanguage "fr-fr", and the culture is looked up as "en-FR".
                if (lang != Language.System)
                {
                    // A chosen ko still passes through SetLanguage, which turns it into en in
                    // System mode, while PlatformLanguage keeps "ko".
                    Current = new Locale(lang, lang.ToString(), cylarixHubCountry);
                }
                else
                {
                    Current = new Locale(Language.en, cylarixHubLanguage, cylarixHubCountry);
                }
            }
            else
            {
                Current = new Locale(Language.en, Language.en.ToString(), cylarixHubCountry);
            }
        }
        else
        {
            // Without the plugin, the same saved-setting rule applies with the default country,
            // and an unsupported saved value forces the build locale and returns early. A saved
            // value that fails to parse leaves Current as the static constructor set it.
            var langString = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.Setting_Locale, string.Empty);
            if (!string.IsNullOrEmpty(langString))
            {
                try
                {
                    var cachedLang = (Language) Enum.Parse(typeof(Language), langString);
                    if (IsSupportedLanguage(cachedLang))
                    {
                        Current = new Locale(cachedLang, cachedLang.ToString());
                    }
                    else
                    {
                        GameConfig.Build.Locale = cachedLang;
                        Current = new Locale(cachedLang, cachedLang.ToString());
                        PrintLocale();
                        return; // to prevent to execute code below
                    }
                }
                catch
                {
                }
            }
            else
            {
                Current = new Locale(Language.en, Language.en.ToString());
            }
        }

        PrintLocale();
    }

    private static void PrintLocale()
    {
    }

    /// <summary>
    /// A fixed build locale supports exactly that one language. In System mode only the languages
    /// in the list below count, and here that is en alone.
    /// </summary>
    public static bool IsSupportedLanguage(Language lang)
    {
        if (GameConfig.Build.Locale != Language.System)
            return GameConfig.Build.Locale == lang;

        Language[] availLangs = new Language[]
        {
            Language.en,
        };

        foreach(var availLang in availLangs)
        {
            if (availLang == lang)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Keeps lang if it is supported, otherwise tries the other Chinese script, otherwise uses
    /// FallbackLanguage. Example in System mode: zh_t is unsupported, so zh_s is tried, which is
    /// also unsupported, so the language becomes en.
    /// </summary>
    private void SetLanguage(Language lang)
    {
        if (IsSupportedLanguage(lang))
        {
            this.language = lang;
            return;
        }

        Language targetLang = Language.System;

        // try other language to avaid fallback
        switch (lang)
        {
            case Language.zh_s:
                targetLang = Language.zh_t;
                break;
            case Language.zh_t:
                targetLang = Language.zh_s;
                break;
        }

        if (targetLang != Language.System && IsSupportedLanguage(targetLang))
        {
            this.language = targetLang;
            return;
        }

        this.language = Locale.FallbackLanguage;
    }

    public Language GetLanguage()
    {
        return language;
    }

    /// <summary>
    /// Maps the two Chinese variants back to the codes Detect treats as simplified (zh-CN) and
    /// traditional (zh-HK). Other languages return their enum name.
    /// </summary>
    public string GetCylarixHubLanguage()
    {
        if (language == Language.zh_s)
            return "zh-CN";

        if (language == Language.zh_t)
            return "zh-HK";

        return language.ToString();
	}

    /// <summary>
    /// The constructor always leaves culture set, falling back to InvariantCulture, so this returns
    /// a format provider.
    /// </summary>
    public IFormatProvider GetNumberFormat()
    {
        return culture.NumberFormat;
    }
}
