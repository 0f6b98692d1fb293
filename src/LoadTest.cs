/*
 * Shows the working directory and whether a SaveData folder exists beside it, and creates that
 * folder on demand. Start logs each subdirectory, fills two status texts and logs a bool-to-string
 * round trip, while Save creates the folder only when it is missing. TitleManager.ClickContinue
 * checks the same folder path.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class LoadTest : MonoBehaviour
{
    public Text currentDirectoryText;
    public Text savedataDirectoryText;
    public Text createDirectoryText;


    // Start is called before the first frame update
    void Start()
    {
        //　ビルドした時のカレントディレクトリを取得
        string current_dir = Directory.GetCurrentDirectory();
        var dlist = Directory.GetDirectories(current_dir);

        foreach (string d in dlist)
        {
            Debug.Log(d);
        }
        currentDirectoryText.text = current_dir;


        // SaveDataフォルダが存在するかどうか
        if (Directory.Exists(Path.Combine(current_dir, "SaveData")))
        {
            savedataDirectoryText.text = "Exisits directory!";
        }
        else
        {
            savedataDirectoryText.text = "Not Exisits directory...";
        }

        bool tmp = true;
        bool tmp2 = false;

        // bool.ToString gives "True" and "False", and bool.Parse reads them back, so the logs show
        // each value twice.
        string str = tmp.ToString();
        string str2 = tmp2.ToString();

        Debug.Log(str);
        Debug.Log(str2);

        Debug.Log(bool.Parse(str));
        Debug.Log(bool.Parse(str2));


    }

    public void Save()
    {
        string current_dir = Directory.GetCurrentDirectory();
        // When the folder already exists only savedataDirectoryText changes, and
        // createDirectoryText is left as it was.
        if (Directory.Exists(Path.Combine(current_dir, "SaveData")))
        {
            savedataDirectoryText.text = "Directory has been created already...";
            return;
        }
        else
        {
            Directory.CreateDirectory(Path.Combine(current_dir, "SaveData"));
            createDirectoryText.text = $"Create Directory!";
        }
    }
}
