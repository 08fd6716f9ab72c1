using UnityEngine;


public class AlralioFontLocalizeStyle : MonoBehaviour {
    
    public string langName;





    public Font[] font;
    public int[] fontSizeAdjust;

    

   
}
