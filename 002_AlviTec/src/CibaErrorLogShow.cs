/*
 * Shows the contents of error.log, which CibaDebugMsg writes, in this object's Text each time
 * the object is enabled. It also offers actions to delete the log and to return to the
 * "VSMainMenu" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

[RequireComponent(typeof(Text))]
class CibaErrorLogShow : MonoBehaviour
{

    void OnEnable()
    {
        string path = Application.persistentDataPath + "/error.log";
        if (File.Exists(path))
        {
            StreamReader sr = new StreamReader(path, System.Text.Encoding.Default);
            string str = sr.ReadToEnd();
            // Keeps the last 20000 characters: the newest entries.
            if (str.Length > 20000)
            {
                str =str.Substring(str.Length - 20000);
            }
            GetComponent<Text>().text = str;
            sr.Close();
        }
        else
        {
            GetComponent<Text>().text = "No Error Log";
        }
    }
    public void Clear()
    {
        string path = Application.persistentDataPath + "/error.log";
        if (File.Exists(path))
        {
            File.Delete(path);
        }

        // Runs the load again, so the text now reads "No Error Log".
        OnEnable();
    }

    public void Return()
    {
        SceneManager.LoadScene("VSMainMenu");
    }
}
