/*
 * Loads reward-post definitions from a binary asset of variable-length entries and serves each
 * entry's title, content, posts, and the first post's icon and count by id. Each entry is one
 * stClientRewardPost struct, then a 4-byte count, then that many ClientPost structs. ReadData
 * moves the shared cursor through these until the buffer ends.
 */
using System.Collections.Generic;
using FenneVo;
using UnityEngine;

public static class RewardPostData
{
  static Dictionary<int, stClientRewardPost> Storage = new Dictionary<int, stClientRewardPost>();

  public static void ReadData()
  {
    Storage.Clear();

    TextAsset text = AssetManager.Load<TextAsset>("Data/ClientRewardPostData");

    int nStartIdx = 0;

    int nMaxSize = text.bytes.Length;
    // The loop assumes the asset ends exactly after an entry. For example, a count of 2 consumes
    // two ClientPost records before the next header is read.
    while (nStartIdx < nMaxSize)
    {
      stClientRewardPost ReceiveData =
        FenneVo.LanvatiaConverter.ByteToValue<stClientRewardPost>(text.bytes, ref nStartIdx);
      int nMaxCnt = FenneVo.LanvatiaConverter.ByteToValue<int>(text.bytes, ref nStartIdx);

      ReceiveData.post = new ClientPost[nMaxCnt];

      for (int i = 0; i < ReceiveData.post.Length; i++)
      {
        ReceiveData.post[i] =
          FenneVo.LanvatiaConverter.ByteToValue<ClientPost>(text.bytes, ref nStartIdx);
      }

      // Duplicate entries are still read in full, so the cursor stays aligned, and are then
      // discarded; the first entry for an id wins.
      if (Storage.ContainsKey(ReceiveData.nUID)) continue;

      Storage.Add(ReceiveData.nUID, ReceiveData);
    }
  }

  public static bool GetData(int nUID, out stClientRewardPost Data)
  {
    return Storage.TryGetValue(nUID, out Data);
  }

  public static string GetTitle(int nUID)
  {
    if (Storage.ContainsKey(nUID))
    {
      return Storage[nUID].szPostName;
    }
    return string.Empty;
  }

  public static string GetContent(int nUID)
  {
    if (Storage.ContainsKey(nUID))
    {
      return Storage[nUID].content;
    }
    return string.Empty;
  }

  /// <summary>
  /// Only the first post is checked, and its count is returned only when its kind is Other. Entries
  /// reaching this line need at least one post.
  /// </summary>
  public static int GetCount(int nUID)
  {
    if (Storage.ContainsKey(nUID))
    {
      if (Storage[nUID].post[0].Kind == FenneVo.E_KindDiv.Other)
        return Storage[nUID].post[0].Count;
      else return 0;
    }

    return 0;
  }

  public static int GetIconID(int nUID)
  {
    if (Storage.ContainsKey(nUID))
    {
      return Storage[nUID].post[0].IconID;
    }
    return 0;
  }

  public static ClientPost[] GetPost(int nUID)
  {
    if (Storage.ContainsKey(nUID))
    {
      return Storage[nUID].post;
    }

    return null;
  }
}
