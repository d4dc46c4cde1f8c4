using UnityEngine;

namespace FenneVo
{
	/// <summary>
	/// Editor component, one per dungeon kind, detail and level, tagged
	/// "DungeonsConstructionConsumptionInfo"; Export_DungeonsConstructionConsumption writes each as a
	/// stDungeonsConstructionConsumptionInfo.
	/// </summary>
	public class DungeonsConstructionConsumptionInfo : MonoBehaviour
	{
		public int nDungeonsKind;
		public int nDungeonsDetailsKind;
		public int nDungeonLevel;
		public int[] nNeedMonsterRating = new int[3];
		public int[] nNeedMonsterUID = new int[3];
	}
}
