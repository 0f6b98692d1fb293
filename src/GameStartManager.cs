/*
 * Runs when the game scene starts. For a continued game, it reads the single-line save file,
 * splits it by position into header, flag, variable and item sections, and hands each to
 * GameManager. It then shows one of the two hall objects according to END_PROLOGUE. A new game
 * only fades in.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GameStartManager : MonoBehaviour
{
    /// <summary>
    /// Hall needs at least two entries: index 0 is shown while END_PROLOGUE is false, index 1 once
    /// it is true.
    /// </summary>
    [Header("アクティブにする玄関")]
    [SerializeField] GameObject[] Hall;

    //  テキストに格納しているデータのヘッダー部分の数
    private static readonly int DATA_HEADER = 10;

    //  テキストに格納しているデータのフラグの数
    private static readonly int DATA_FLAGS = 50;

    //  テキストに格納しているデータの変数の数
    private static readonly int DATA_VARIABLES = 10;

    //  テキストに格納しているデータのアイテム部分の数
    private static readonly int DATA_ITEM = 5;

    void Start()
    {
        //  コンティニューか？
        if (GameFlagManager.Instance.isLoadGame)
        {
            Debug.Log("コンティニューです");

            _LoadData();

            //  フラグ
            if (GameFlagManager.Instance.GetFlag(FLAG_ID.END_PROLOGUE))
            {
                Hall[0].SetActive(false);
                Hall[1].SetActive(true);
            }
            else
            {
                Hall[0].SetActive(true);
                Hall[1].SetActive(false);
            }

            GameManager.Instance.FadeIn();
        }
        else
        {
            GameManager.Instance.FadeIn();
        }

    }

    /// <summary> ファイルからデータを取得する </summary>
    private void _LoadData()
    {
        string filePath = Path.Combine(Directory.GetCurrentDirectory(), "SaveData", "data.txt");

        string[] loadDataArray = new string[0];

        Debug.Log(filePath);

        //  ファイルからデータを取得して文字列の配列に変換する
        if (File.Exists(filePath))
        {
            using (StreamReader fileData = new StreamReader(filePath))
            {
                // TrimEnd strips the newline that WriteLine added, so the last item field does not
                // carry it. A file written by GameManager._WriteData splits into 75 fields: 0 to 9
                // header, 10 to 59 flags, 60 to 69 variables and 70 to 74 items.
                loadDataArray = fileData.ReadToEnd().TrimEnd().Split(",");
                Debug.Log(loadDataArray);
                Debug.Log(loadDataArray.Length);

                fileData.Close();
            }
        }

        //  ヘッダー
        List<string> headerDataList = new List<string>();

        //  フラグ
        List<string> flagList = new List<string>();

        //  変数
        List<string> variableList = new List<string>();

        //  アイテム
        List<string> itemList = new List<string>();

        //  データ ヘッダー部分をリストに格納
        for (int i = 0; i < DATA_HEADER; i++)
        {
            // Fields holding the text null are dropped, so each list keeps only real values, in
            // order. For example, a header of version, location and eight nulls yields a two-entry
            // list.
            if (loadDataArray[i] != "null")
            {
                headerDataList.Add(loadDataArray[i]);
            }
        }

        //  データ フラグをリストに格納
        for (int i = DATA_HEADER; i < DATA_HEADER + DATA_FLAGS; i++)
        {
            if (loadDataArray[i] != "null")
            {
                flagList.Add(loadDataArray[i]);
            }
        }

        //  データ 変数をリストに格納
        for (int i = DATA_HEADER + DATA_FLAGS; i < DATA_HEADER + DATA_FLAGS + DATA_VARIABLES; i++)
        {
            if (loadDataArray[i] != "null")
            {
                variableList.Add(loadDataArray[i]);
            }
        }

        //  データ アイテムをリストに格納
        for (int i = DATA_HEADER + DATA_FLAGS + DATA_VARIABLES; i < DATA_HEADER + DATA_FLAGS + DATA_VARIABLES + DATA_ITEM; i++)
        {
            // Files written by _WriteData never store null here, because empty boxes are saved as
            // placeholder text, so all five item fields pass through.
            if (loadDataArray[i] != "null")
            {
                itemList.Add(loadDataArray[i]);
            }
        }

        Debug.Log($"nullを含んだデータの総数　＝　{loadDataArray.Length}");
        Debug.Log($"nullを含まないヘッダの総数　　＝　{headerDataList.Count}");
        Debug.Log($"nullを含まないフラグの総数　　＝　{flagList.Count}");
        Debug.Log($"nullを含まない変数の総数　　＝　{variableList.Count}");
        Debug.Log($"nullを含まないアイテムの総数　＝　{itemList.Count}");

        // Index 1 is the location because _WriteData always writes the version at index 0 and the
        // location at index 1, and neither is null.
        GameManager.Instance.LoadLocation(headerDataList[1]);
        GameManager.Instance.LoadGameFlags(flagList.ToArray());
        GameManager.Instance.LoadGameVariables(variableList.ToArray());
        GameManager.Instance.LoadItems(itemList.ToArray());
    }
}
