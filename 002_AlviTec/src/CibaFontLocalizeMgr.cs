/*
 * Finds or creates one style object that persists across scenes. From its CibaFontLocalizeStyle
 * components, it copies the fonts and size adjustments for the current CibaLocalization language
 * into static arrays. Init can run again after a language change; it reuses the object and only
 * repeats the selection.
 */
using UnityEngine;

public class CibaFontLocalizeMgr
{
    public static Font[] fonts;
    public static int[] fontSizeAdjusts;

    static GameObject goStyle;

    public static bool enableFontLocalize = true;

    static public void Init(string prefabName = "GlobalObject/CibaFontLocalizeStyle")
    {
        if (goStyle == null)
        {
            goStyle = GameObject.Find("CibaFontLocalizeStyle");
            if (goStyle == null)
            {
                GameObject gop = Resources.Load(prefabName) as GameObject;
                goStyle = GameObject.Instantiate(gop);
                // The rename lets the Find above locate this clone on later calls instead of
                // spawning another.
                goStyle.name = "CibaFontLocalizeStyle";
            }
            GameObject.DontDestroyOnLoad(goStyle);
        }

        CibaFontLocalizeStyle[] components = goStyle.GetComponents<CibaFontLocalizeStyle>();
        // fonts is cleared first, so it stays null when no language matches; fontSizeAdjusts keeps
        // its earlier value. If several match, the last one wins.
        fonts = null;

        for (int i = 0; i < components.Length; i++)
        {
            if (components[i].langName == CibaLocalization.langTypeName)
            {
                fonts = components[i].font;
                fontSizeAdjusts = components[i].fontSizeAdjust;
                Debug.Log("Font Sytle: " + components[i].langName + " setup");
            }
        }
    }
}
