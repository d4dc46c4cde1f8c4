/*
 * Loads the client advertising-shop table from a binary text asset into a dictionary keyed by
 * record UID, then answers lookups by UID. ReadData must run first, because every getter only
 * reads the dictionary that it fills. When a lookup misses, it logs an error and returns false, an
 * empty string or 0.
 */
using UnityEngine;
using FenneVo;
using System.Collections.Generic;

public static class AdvertisingShopData
{
	private static Dictionary<int, stClientAdvertisingShop> Storage = new Dictionary<int, stClientAdvertisingShop>();
	
	public static void ReadData()
	{
		Storage.Clear();
		
		TextAsset readText = AssetManager.Load<TextAsset>("Data/ClientAdvertisingShopData");

		int index = 0;
		// ByteToValue moves index past each record it reads, so the loop ends once the whole byte
		// buffer has been read; if a UID repeats, the first record is kept.
		while(index < readText.bytes.Length)
		{
			var AdvertisingShopData = LanvatiaConverter.ByteToValue<stClientAdvertisingShop>(readText.bytes, ref index);
			
			if (true == Storage.ContainsKey(AdvertisingShopData.nUID)) {
				continue;
			}
			
			Storage.Add(AdvertisingShopData.nUID, AdvertisingShopData);
		}
	}

	public static int GetDataCount () {
		return Storage.Count;
	}

	public static bool GetData (int nUID, out stClientAdvertisingShop Data) {
		if (Storage.TryGetValue(nUID, out Data)) {
			return true;
		}

		Debug.LogError("AdvertisingShopDataError : " + nUID);
		return false;
	}

	public static string GetTitle(int nUID)
	{
		if (Storage.ContainsKey(nUID)) {
			return Storage[nUID].szAdvertisingShopName;
		}

		Debug.LogError("NoCardInEffect : " + nUID);
		return string.Empty;
	}

	public static int GetUID(int nUID)
	{
		if (Storage.ContainsKey(nUID)) {
			return Storage[nUID].nUID;
		}
		
		Debug.LogError("NoCardInEffect : " + nUID);
		return 0;
	}
	public static int GetIcon (int nUID)
	{
		if (Storage.ContainsKey(nUID)) {
			return Storage[nUID].nIcon;
		}
		
		Debug.LogError("NoCardInEffect : " + nUID);
		return 0;
	}
	public static int GetCost (int nUID)
	{
		if (Storage.ContainsKey(nUID)) {
			return Storage[nUID].nCost;
		}
		
		Debug.LogError("NoCardInEffect : " + nUID);
		return 0;
	}
}
