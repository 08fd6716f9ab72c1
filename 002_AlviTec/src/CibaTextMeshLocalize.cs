/*
 * Shows localized text on the attached TextMesh. Awake picks the lookup key, and Start clears the
 * mesh and waits until CibaLocalization reports it is initialized without error before it first
 * applies the font and the text. OnEnable reapplies both only once that first pass is done. Set
 * moves the component from scene-based lookups to an explicit language id and type, and Refresh
 * changes only the format argument; neither rebuilds the text before initialization, but Start or
 * OnEnable picks up their values later.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(TextMesh))]
public class CibaTextMeshLocalize : MonoBehaviour
{
    public enum UISourceFrom { Key, Name, Text };
    public bool disableTextTransfer = false;
    public bool disableFontTransfer = false;

    public int fontIndex;
    public string specialCaseAdjust;
    public int adjust;

    [SerializeField]
    protected UISourceFrom sourceFrom = UISourceFrom.Text;
    [SerializeField]
    protected string key = string.Empty;
    [SerializeField]
    protected string type = string.Empty;
    [SerializeField]
    protected string param = string.Empty;
    public TextLocalizationType langType = TextLocalizationType.UI;

    TextMesh _cpText;
    string text = string.Empty;
    int _sizeOrign;
    int _langId = 3;
    bool _init;
    bool _langReady;
    /// <summary>
    /// Stays true until Set is called, and chooses between the langType-and-scene lookup and the
    /// explicit language id.
    /// </summary>
    bool _defaultUISource = true;


    void Awake()
    {
        _cpText = GetComponent<TextMesh>();
        _sizeOrign = _cpText.fontSize;

        // In Text mode the text written on the mesh becomes the key, and in Name mode the
        // GameObject's name does; Key mode keeps the serialized key.
        if (_defaultUISource)
        {
            if (sourceFrom == UISourceFrom.Text)
            {
                key = _cpText.text;
            }
            else if (sourceFrom == UISourceFrom.Name)
            {
                key = name;
            }
        }
    }


    IEnumerator Start()
    {
        if (!disableTextTransfer)
        {
            // Clears the key text so it is not shown while the localization data is still loading.
            _cpText.text = string.Empty;
        }

        if (!CibaLocalization.initializeAndNoError)
        {
            yield return new WaitUntil(() => CibaLocalization.initializeAndNoError);
        }


        _langReady = true;
        _init = true;
        _TransferFont();
        _TransferText();

    }

    void OnEnable()
    {
        if (_langReady)
        {
            _TransferFont();
            _TransferText();
            _init = true;
        }
    }

    void _TransferFont()
    {
        if (CibaFontLocalizeMgr.enableFontLocalize & !disableFontTransfer)
        {
            int tempAdjust = 0;
            try
            {
                // specialCaseAdjust holds entries such as "en,2;ja,-1". With langTypeName "ja",
                // only "ja,-1" matches and gives -1, and a later match overrides an earlier one. A
                // null string or a bad number lands in the catch, which keeps whatever value was
                // already parsed.
                if (specialCaseAdjust.Contains(CibaLocalization.langTypeName))
                {
                    string[] adjs = specialCaseAdjust.Split(';');
                    foreach (string a in adjs)
                    {
                        string b = a.Trim();
                        if (b == string.Empty)
                            continue;
                        string[] c = b.Split(',');
                        if (c[0].StartsWith(CibaLocalization.langTypeName) )
                        {
                            tempAdjust = int.Parse(c[1]);
                        }
                    }
                }
            }
            catch (System.Exception)
            { }

            // The size is only set when the font actually changes, and it is built from the size
            // saved in Awake, so calling OnEnable again does not add up. For example, an adjust of
            // 2, an original size of 30 and a tempAdjust of -1 give 31.
            if (_cpText.font != CibaFontLocalizeMgr.fonts[fontIndex])
            {
                _cpText.font = CibaFontLocalizeMgr.fonts[fontIndex];
                _cpText.GetComponent<MeshRenderer>().material = _cpText.font.material;
                _cpText.fontSize = CibaFontLocalizeMgr.fontSizeAdjusts[fontIndex] + _sizeOrign + tempAdjust;
            }
        }
    }

    void _TransferText()
    {
        if (disableTextTransfer)
            return;

        string a;
        if (_defaultUISource)
        {
            // An empty type falls back to the current scene name.
            a = CibaLocalization.Get((int)langType, type == string.Empty ? CibaLocalization.sceneName : type, key);
        }
        else
        {
            a = CibaLocalization.Get(_langId, type, key);
        }
        if (param == string.Empty)
        {
            _cpText.text = a;
        }
        else
        {
            // param fills the {0} placeholder in the localized string.
            _cpText.text = string.Format(a, param);
        }        
    }


    public void Set(int langId, string type, string key, string param)
    {
        _defaultUISource = false;
        _langId = langId;
        this.key = key;
        this.type = type;
        this.param = param;

        if (_init)
            _TransferText();
    }

    public void Refresh(string param)
    {
        this.param = param;
        if (_init)
            _TransferText();
    }
}
