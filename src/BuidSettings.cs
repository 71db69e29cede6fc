/*
 * Configures the build from inspector values when it wakes: it publishes the banner choice to
 * Banner and checks that every language's localization text asset can be loaded from Resources. A
 * missing file is logged as an error rather than stopping the loop.
 */
using UnityEngine;

public class BuidSettings : MonoBehaviour {
    public bool banner;

	public enum LanguageSettings
    {
        Multilang,
        Chinese,
        German,
        Spanish,
        French,
        Italian,
        Japanese,
        Korean,
        Polish,
        Portuguese,
        English,
        Russian
    }

    public LanguageSettings language;

    /// <summary>
    /// These codes follow the enum order without its leading Multilang entry, so they have one
    /// entry fewer than the enum.
    /// </summary>
    private string[] languages = { "CH", "DE", "ES", "FR", "ITA", "JP", "KOR", "PL", "POR", "EN", "RU" };

    private SystemLanguage[] sys_languages =
    {
        SystemLanguage.Chinese,
        SystemLanguage.German,
        SystemLanguage.Spanish,
        SystemLanguage.French,
        SystemLanguage.Italian,
        SystemLanguage.Japanese,
        SystemLanguage.Korean,
        SystemLanguage.Polish,
        SystemLanguage.Portuguese,
        SystemLanguage.English,
        SystemLanguage.Russian
    };

    private void Awake()
    {
        // The static flag is set before enabling so that Banner instances waking later also apply
        // the anchor in their own Awake.
        Banner.hasBanner = banner;
        if (banner)
        {
            Banner.EnableBanner();
        }

        TextAsset[] t = new TextAsset[languages.Length];

        for(int i = 0; i < languages.Length; i++)
        {
            // Builds paths such as "Localization/CH"; a missing asset leaves a null entry and the
            // loop goes on to the next code.
            t[i] = Resources.Load("Localization" + "/" + languages[i], typeof(TextAsset)) as TextAsset;

            if (t[i] == null)
            {
                Debug.LogError("Localization file not found! language = " + languages[i]);
            }
        }
    }
}
