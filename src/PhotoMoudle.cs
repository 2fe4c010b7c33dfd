/*
 * Keeps up to ten PhotoData wrappers in a list. Add wraps a PhotoInfo but refuses with a logged
 * error once the limit is reached. GetPhoto returns an entry by index, or null when out of range.
 * CleanMoudle disposes each wrapper and empties the list. OnInit creates the list and must run
 * before the other calls.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class PhotoMoudle : BaseMoudle
{
    private List<PhotoData> photoInfos;
    private ushort capicatity = 10;

    public override void OnInit()
    {
        photoInfos = new List<PhotoData>();
    }

    public override void CleanMoudle()
    {
        for (int i = 0; i < photoInfos.Count; i++)
        {
            photoInfos[i].Dispose();
            photoInfos[i] = null;
        }
        photoInfos.Clear();
    }

    public void Add(PhotoInfo info)
    {
        // With capicatity 10, the eleventh Add is refused because Count 10 >= 10.
        if (photoInfos.Count >= capicatity)
        {
            Debuger.LogError("太多Photo");
            return;
        }
        photoInfos.Add(new PhotoData(info));
    }

    public void AddAll()
    {

    }

    public override void Remove()
    {
        if (photoInfos.Count <= 0)
        {
            Debug.LogError("沒有可刪相片");
            return;
        }
    }

    public override void Change()
    {

    }

    public PhotoData GetPhoto(int index)
    {
        // Valid indexes run from 0 to Count - 1; others log and return null.
        if (index < 0 || index >= photoInfos.Count)
        {
            Debug.LogError(string.Empty);
            return null;
        }

        return photoInfos[index];
    }

    public override int GetCount()
    {
        return photoInfos.Count;
    }
}
