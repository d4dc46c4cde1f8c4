/*
 * Holds the start conditions for one tutorial entry: an optional level requirement and a list of
 * other tutorials that must be completed or not. CheckCondition tests them against
 * CharacterStorage and stops at the first one that fails.
 */
using UnityEngine;
using System.Collections.Generic;
using FenneVo;

public class TutorialCondition
{
    public int uid;
    public bool completion;
}

public class Ui_TutorialStartCheckInfo_Detail
{
    public int uid;
    public E_UI_Index currentKind;

    public int nNeedLevel;
    public E_LevelKind eNeedKind;
    public List<TutorialCondition> NeedTutorials = new List<TutorialCondition>();

    /// <summary>
    /// An nNeedLevel of 0 or less skips the level test. Lower means strictly below and Upper means
    /// at or above, so a need of 5 with Upper passes at level 5. Any other kind value skips the
    /// test.
    /// </summary>
    public bool CheckCondition()
    {
        // ★ 레벨에 대한 조건
        if( (0 < nNeedLevel) )
        {
            if( eNeedKind == E_LevelKind.Same )
            {
                if( CharacterStorage.Current.level != nNeedLevel )
                {
                    return false;
                }
            }
            else if( eNeedKind == E_LevelKind.Lower )
            {
                if( CharacterStorage.Current.level >= nNeedLevel )
                {
                    return false;
                }
            }
            else if( eNeedKind == E_LevelKind.Upper )
            {
                if( CharacterStorage.Current.level < nNeedLevel )
                {
                    return false;
                }
            }
        }

        for ( int i = 0; i < NeedTutorials.Count; ++i )
        {
            int tuid = NeedTutorials[i].uid;
            bool bCheck = CharacterStorage.IsTutorialComplete( tuid );

            // A completion of false requires that tutorial to be not yet completed. An empty list
            // passes once the level test has passed.
            if(NeedTutorials[i].completion != bCheck)
            {
                // ★ 조건이 틀렸으면 돌려준다.
                return false;
            }
        }

        // ★ 다 체크해 보았으면 조건 만족이다.
        return true;
    }
}
