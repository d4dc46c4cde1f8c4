/*
 * Gathers dungeon construction consumption components from tagged scene objects and writes them to
 * a binary data file. Every public method first looks up the tagged objects and returns early if
 * there are none, then clears the shared dictionary. Two methods edit the components in place: one
 * bumps the kind, the other fills random monster values. The export builds a keyed dictionary,
 * writes it out and clears it again.
 */
using UnityEngine;
using System.Collections.Generic;
using FenneVo; //For StructureToByte

public class Export_DungeonsConstructionConsumption : MonoBehaviour
{
	System.IO.Stream outStream;

	public Dictionary<int, stDungeonsConstructionConsumptionInfo> Dic_DungeonsConstructionConsumption = new Dictionary<int, stDungeonsConstructionConsumptionInfo>();

	public Export_DungeonsConstructionConsumption()
	{

	}

	public void Init_DungeonsConstructionConsumptionData()
	{
		Dic_DungeonsConstructionConsumption.Clear();
	}

	public void Insert_Temp()
	{
		GameObject[] infoObjects = GameObject.FindGameObjectsWithTag("DungeonsConstructionConsumptionInfo");
		if (infoObjects.Length == 0)
			return;

		Init_DungeonsConstructionConsumptionData();

		foreach (GameObject infoObject in infoObjects)
		{
			DungeonsConstructionConsumptionInfo info = infoObject.GetComponent<DungeonsConstructionConsumptionInfo>();
			// Each call raises the kind by one, which also changes the key this object gets on
			// export.
			info.nDungeonsKind++;
		}
	}

	public void Insert_RandumValue()
	{
		GameObject[] infoObjects = GameObject.FindGameObjectsWithTag("DungeonsConstructionConsumptionInfo");
		if (infoObjects.Length == 0)
			return;

		Init_DungeonsConstructionConsumptionData();

		foreach (GameObject infoObject in infoObjects)
		{
			DungeonsConstructionConsumptionInfo info = infoObject.GetComponent<DungeonsConstructionConsumptionInfo>();
			for (int index = 0; index < info.nNeedMonsterRating.Length; index++)
			{
				// The integer overload excludes the upper bound, so ratings fall in 1–4 and UIDs
				// in 10000–10099; the UID array must be at least as long as the rating array.
				info.nNeedMonsterRating[index] = Random.Range(1, 5);
				info.nNeedMonsterUID[index] = Random.Range(10000, 10100);
			}
		}
	}

	public void Export_DungeonsConstructionConsumptionData()
	{
		GameObject[] infoObjects = GameObject.FindGameObjectsWithTag("DungeonsConstructionConsumptionInfo");
		if (infoObjects.Length == 0)
			return;

		Init_DungeonsConstructionConsumptionData();

		string folderPath = "Assets/ResourcesBundle/Data/";
		string fileName = "DungeonsConstructionConsumption.bytes";

		foreach (GameObject infoObject in infoObjects)
		{
			if (!infoObject.activeSelf)
				continue;

			stDungeonsConstructionConsumptionInfo data = new stDungeonsConstructionConsumptionInfo();
			data.nNeedMonsterRating = new int[3];
			data.nNeedMonsterUID = new int[3];

			DungeonsConstructionConsumptionInfo info = infoObject.GetComponent<DungeonsConstructionConsumptionInfo>();
			// Example: kind 2, detail kind 3, level 5 gives key 20305; keys stay distinct only
			// while detail kind and level are below 100.
			int key = info.nDungeonsKind * 10000 + info.nDungeonsDetailsKind * 100 + info.nDungeonLevel;

			// When several objects share a key, the first one found is kept and the later ones are
			// skipped.
			if (!Dic_DungeonsConstructionConsumption.ContainsKey(key))
			{
				data.nDungeonKind = info.nDungeonsKind;
				data.nDungeonDetailsKind = info.nDungeonsDetailsKind;
				data.nDungeonLevel = info.nDungeonLevel;
				// Copies three entries, so each component's arrays need at least three elements.
				for (int index = 0; index < data.nNeedMonsterUID.Length; index++)
				{
					data.nNeedMonsterRating[index] = info.nNeedMonsterRating[index];
					data.nNeedMonsterUID[index] = info.nNeedMonsterUID[index];
				}
				Dic_DungeonsConstructionConsumption[key] = data;
			}
		}

		outStream = new System.IO.FileStream(folderPath + fileName, System.IO.FileMode.Create);
		// The file starts with a 4-byte record count, followed by one serialized record per key.
		outStream.Write(LanvatiaConverter.StructureToByte((object)Dic_DungeonsConstructionConsumption.Count), 0, 4);
		foreach (KeyValuePair<int, stDungeonsConstructionConsumptionInfo> pair in Dic_DungeonsConstructionConsumption)
		{
			byte[] bytes = LanvatiaConverter.StructureToByte((object)pair.Value);
			outStream.Write(bytes, 0, bytes.Length);
		}
		outStream.Close();

		Dic_DungeonsConstructionConsumption.Clear();
	}

}
