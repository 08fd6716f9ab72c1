/*
 * Pairs a language name with the fonts and size adjustments chosen for it.
 */
using UnityEngine;


public class CibaFontLocalizeStyle : MonoBehaviour {
    
    public string langName;





    public Font[] font;
    public int[] fontSizeAdjust;

    

   
}
