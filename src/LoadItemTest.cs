using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadItemTest : MonoBehaviour
{
    public Image img;

    /// <summary>
    /// Resources.Load needs the path inside a Resources folder without its extension; it returns
    /// null when missing, leaving img blank.
    /// </summary>
    public void OnClickButton()
    {
        //　このリソースフォルダ内であれば、フォルダの設定でロードできる、ただし、拡張子を省略する必要あり
        var sprite = Resources.Load<Sprite>("hammer");

        Debug.Log(sprite);

        img.sprite = sprite;
    }

    /// <summary>
    /// Not called; it only builds a list holding one default Event_tag.
    /// </summary>
    private void Test()
    {
        List<Event_tag> e_tag = new List<Event_tag>();
        Event_tag tag = default(Event_tag);
        e_tag.Add(tag);

    }


}
