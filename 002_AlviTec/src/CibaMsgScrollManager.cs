/*
 * Spawns one scrolling message per call. Awake registers the instance and takes the first child as
 * a hidden template. Show clones that template under this object and hands the text and
 * showDuration to the CibaMsgScrollText on the clone's first child, which later destroys the
 * clone. The static entry points do nothing while no instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

using AlviTec;

public class CibaMsgScrollManager : MonoBehaviour
{
    private static CibaMsgScrollManager inst;

    private GameObject _itemType;
    public float       showDuration;

    public static void ShowSceneMsgWithKey(string msgKey)
    {
        if (inst != null)
        {
            inst.Show(CibaLocalization.GetScene(msgKey));
        }
    }

    public static void ShowMsg(string msg)
    {
        if (inst != null)
        {
            inst.Show(msg);
        }
    }

    private void Awake()
    {
        inst      = this;
        _itemType = transform.GetChild(0).gameObject;
        transform.GetChild(0).gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        inst = null;
    }

    private void Update()
    {
    }

    public void Show(string msg)
    {
        GameObject go = (GameObject)Instantiate(_itemType);
        go.SetActive(true);
        go.transform.SetParent(transform);
        go.transform.SetAsLastSibling();
        go.transform.localScale = Vector3.one;
        go.transform.GetChild(0).GetComponent<CibaMsgScrollText>().Show(msg, showDuration);
    }
}
