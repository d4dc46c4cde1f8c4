/*
 * Holds the client boss-combat table, decoded in one pass from a binary asset into an array
 * indexed by stage number.
 */
using UnityEngine;
using FenneVo;

public static class BossCombatData
{
	private static stClientBossCombat[] data;
	public static stClientBossCombat[] Data { get { return data; } }
	public static void ReadData()
	{
		TextAsset readText = AssetManager.Load<TextAsset>("Data/ClientBossCombatData");

		data = LanvatiaConverter.ByteToStruct<stClientBossCombat>(readText.bytes);
	}

	public static string GetStageName(int stageNuber)
	{
		// Any index outside the array returns an empty name; ReadData must have run first.
		if (stageNuber < 0 ||
		    stageNuber >= data.Length) {
			return string.Empty;
		}

		return data[stageNuber].name;
	}
}
