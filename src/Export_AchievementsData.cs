/*
 * Editor export of achievement definitions from tagged scene objects into two binary files under
 * Assets/ExportScene/Achievements. Each active object's AchievementInfo is copied into a client
 * record and a server record. Records are grouped by key nKind * 100 + nDetailsKind and then by
 * step. The client file holds a total record count followed by every record. The server file holds
 * three header counts, then a step count and the step records for each key.
 */
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using FenneVo;

public class stAchievementStepInfo
{
    public bool bFoldout;
    public int nFinishedCount;
    public int nCompensationUID;
    public int nCompensationCount;
}

/// <summary>
/// Per-object source data read by the exporter. The GameObject's name becomes the record title.
/// </summary>
public class AchievementInfo : MonoBehaviour
{
	public int nImageUID;

    public int nOneDayAchievement;
    public int nDisplayKind;
    public string strExplanation;
    public int nKind;
    public int nDetailsKind;
    public int nStep;
    public int nFinishedCount;
    public int nPostUID;
    public int nEvent_PostUID;
}

/// <summary>
/// Server records of one key, indexed by step number.
/// </summary>
public class stStepInfo_Server
{
	public Dictionary<int, stAchievementInfo_Server> Dic_StepInfo_Server = new Dictionary<int, stAchievementInfo_Server> ();
}

/// <summary>
/// Client records of one key, indexed by step number.
/// </summary>
public class stStepInfo_Client
{
	public Dictionary<int, stAchievementInfo_Client> Dic_StepInfo_Client = new Dictionary<int, stAchievementInfo_Client> ();
}

public class Export_AchievementsData : MonoBehaviour 
{
	/// <summary>
	/// Sorted maps make both files list keys in ascending order.
	/// </summary>
	public SortedDictionary<int, stStepInfo_Server> Dic_AchievementInfo_Server = new SortedDictionary<int, stStepInfo_Server> ();
	public SortedDictionary<int, stStepInfo_Client> Dic_AchievementInfo_Client = new SortedDictionary<int, stStepInfo_Client> ();

	private Stream outStream = null;

    public void Init_AchievementData()
    {
        Dic_AchievementInfo_Server.Clear();
        Dic_AchievementInfo_Client.Clear();
    }

    public void Export_AchievementData()
    {
        // An empty search returns before the dictionaries are cleared, so data from the previous
        // export is kept.
        GameObject[] AchievementInfoObj = GameObject.FindGameObjectsWithTag("AchievementInfo");
        if (AchievementInfoObj.Length == 0)
        {
            return;
        }

        Init_AchievementData();

        string strBasicPath_Achievements = "Assets/ExportScene/Achievements/";
        string strFileName_Achievements_Client = "AchievementData_Client.bytes";
        string strFileName_Achievements_Server = "AchievementData_Server.txt";

        int nTotalDataCount = 0;
        int nTotalActive = 0;

        foreach (GameObject obj in AchievementInfoObj)
        {
            if (obj.activeSelf == false)
                continue;

            stAchievementInfo_Client stAchievementData_Client = new stAchievementInfo_Client();
            stAchievementInfo_Server stAchievementData_Server = new stAchievementInfo_Server();

            AchievementInfo AchievementData = obj.GetComponent<AchievementInfo>();
            string strTitle = obj.transform.name;

            // Example: nKind 3 with nDetailsKind 5 gives key 305. nDetailsKind must stay below
            // 100, or keys collide: kind 1 with detail 105 and kind 2 with detail 5 both give 205.
            int nKey = (AchievementData.nKind * 100) + AchievementData.nDetailsKind;

            ++nTotalDataCount;
            stAchievementData_Client.nUID = nKey;
            stAchievementData_Client.nImageUID = AchievementData.nImageUID;
            stAchievementData_Client.strTitle = strTitle;
            stAchievementData_Client.strExplanation = AchievementData.strExplanation;
            stAchievementData_Client.nOneDayAchievement = AchievementData.nOneDayAchievement;
            stAchievementData_Client.nDisplayKind = AchievementData.nDisplayKind;
            stAchievementData_Client.nKind = AchievementData.nKind;
            stAchievementData_Client.nDetailsKind = AchievementData.nDetailsKind;
            stAchievementData_Client.nStep = AchievementData.nStep;
            stAchievementData_Client.nFinishedCount = AchievementData.nFinishedCount;
            stAchievementData_Client.nCompensationIconUID = 0;
            stAchievementData_Client.nCompensationCount = 0;
            stAchievementData_Client.nPostUID = AchievementData.nPostUID;
            stAchievementData_Client.nEvent_PostUID = AchievementData.nEvent_PostUID;

            // When two objects share a key and step, the first one is kept and later ones are
            // dropped. nTotalDataCount still counts both.
            if (Dic_AchievementInfo_Client.ContainsKey(nKey) == true)
            {
                if (Dic_AchievementInfo_Client[nKey].Dic_StepInfo_Client.ContainsKey(AchievementData.nStep) == false)
                {
                    Dic_AchievementInfo_Client[nKey].Dic_StepInfo_Client[AchievementData.nStep] = stAchievementData_Client;
                }
            }
            else
            {
                stStepInfo_Client StepInfo_Client = new stStepInfo_Client();
                StepInfo_Client.Dic_StepInfo_Client[AchievementData.nStep] = stAchievementData_Client;
                Dic_AchievementInfo_Client[nKey] = StepInfo_Client;
            }

            stAchievementData_Server.nUID = nKey;
            stAchievementData_Server.nOneDayAchievement = AchievementData.nOneDayAchievement;
            stAchievementData_Server.nStep = AchievementData.nStep;
            stAchievementData_Server.nFinishedCount = AchievementData.nFinishedCount;

            // Overrides the copied value from nKind alone: kinds 7 and 10 give 1, kind 8 gives 2,
            // kinds 9, 11 and 12 give 3, and everything else gives 0.
            if (AchievementData.nKind == 7 || AchievementData.nKind == 10)
                stAchievementData_Server.nOneDayAchievement = 1;
            else if (AchievementData.nKind == 8)
                stAchievementData_Server.nOneDayAchievement = 2;
            else if (AchievementData.nKind > 8 && AchievementData.nKind < 13)
                stAchievementData_Server.nOneDayAchievement = 3;
            else
                stAchievementData_Server.nOneDayAchievement = 0;

            stAchievementData_Server.nPostUID = AchievementData.nPostUID;
            stAchievementData_Server.nEvent_PostUID = AchievementData.nEvent_PostUID;

            if (Dic_AchievementInfo_Server.ContainsKey(nKey) == true)
            {
                if (Dic_AchievementInfo_Server[nKey].Dic_StepInfo_Server.ContainsKey(AchievementData.nStep) == false)
                {
                    Dic_AchievementInfo_Server[nKey].Dic_StepInfo_Server[AchievementData.nStep] = stAchievementData_Server;
                }
            }
            else
            {
                stStepInfo_Server StepInfo_Server = new stStepInfo_Server();
                StepInfo_Server.Dic_StepInfo_Server[AchievementData.nStep] = stAchievementData_Server;
                Dic_AchievementInfo_Server[nKey] = StepInfo_Server;
            }

            // Tracks the largest key seen, not a count; it is written as the third header value of
            // the server file.
            if (nKey > nTotalActive)
                nTotalActive = nKey;
        }

        // bytes 파일
        outStream = new FileStream(strBasicPath_Achievements + strFileName_Achievements_Client, System.IO.FileMode.Create);


        // Adds up the step records of every key; this count is written at the head of the client
        // file.
        int nTotal = 0;

        // Achievement
        foreach (var pair in Dic_AchievementInfo_Client)
        {
            for (int i = 0; i < pair.Value.Dic_StepInfo_Client.Count; ++i)
            {
                ++nTotal;
            }
        }

        outStream.Write(LanvatiaConverter.StructureToByte(nTotal), 0, 4);

        foreach (var pair in Dic_AchievementInfo_Client)
        {
            // Steps are looked up by index, so each key's steps must be numbered 0 to Count-1
            // without gaps, or the lookup throws. The written nUID becomes key * 100 + step: key
            // 305 at step 2 gives 30502.
            for (int i = 0; i < pair.Value.Dic_StepInfo_Client.Count; ++i)
            {
                stAchievementInfo_Client stAchievementData_Client = new stAchievementInfo_Client();
                stAchievementData_Client = pair.Value.Dic_StepInfo_Client[i];
                stAchievementData_Client.nUID = (pair.Value.Dic_StepInfo_Client[i].nUID * 100) + i;

                byte[] bytArray = LanvatiaConverter.StructureToByte(stAchievementData_Client);

                outStream.Write(bytArray, 0, bytArray.Length);
            }
        }

        outStream.Close();

        // txt 파일 생성
        outStream = new FileStream(strBasicPath_Achievements + strFileName_Achievements_Server, System.IO.FileMode.Create);

        outStream.Write(LanvatiaConverter.StructureToByte(nTotalDataCount), 0, 4);
        outStream.Write(LanvatiaConverter.StructureToByte(Dic_AchievementInfo_Server.Count), 0, 4);
        outStream.Write(LanvatiaConverter.StructureToByte(nTotalActive), 0, 4);

        foreach (var pair in Dic_AchievementInfo_Server)
        {
            outStream.Write(LanvatiaConverter.StructureToByte(pair.Value.Dic_StepInfo_Server.Count), 0, 4);

            for (int i = 0; i < pair.Value.Dic_StepInfo_Server.Count; ++i)
            {
                byte[] bytArray = LanvatiaConverter.StructureToByte(pair.Value.Dic_StepInfo_Server[i]);
                outStream.Write(bytArray, 0, bytArray.Length);
            }
        }

        outStream.Close();
    }
}
