using UnityEngine;

public class AlralioFontLocalizeMgr
{
    public static Font[] fonts;
    public static int[] fontSizeAdjusts;

    static GameObject goStyle;

    public static bool enableFontLocalize = true;

    static public void Init(string prefabName = "GlobalObject/AlralioFontLocalizeStyle")
    {
        if (goStyle == null)
        {
            goStyle = GameObject.Find("AlralioFontLocalizeStyle");
            if (goStyle == null)
            {
                GameObject gop = Resources.Load(prefabName) as GameObject;
                goStyle = GameObject.Instantiate(gop);
                goStyle.name = "AlralioFontLocalizeStyle";
            }
            GameObject.DontDestroyOnLoad(goStyle);
        }

        AlralioFontLocalizeStyle[] components = goStyle.GetComponents<AlralioFontLocalizeStyle>();
        fonts = null;

        for (int i = 0; i < components.Length; i++)
        {
            if (components[i].langName == AlralioLocalization.langTypeName)
            {
                fonts = components[i].font;
                fontSizeAdjusts = components[i].fontSizeAdjust;
                Debug.Log("Font Sytle: " + components[i].langName + " setup");
            }
        }
    }
}
