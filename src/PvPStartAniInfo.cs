/*
 * Fills the PvP match intro with both players' icon, name plate, level, name, rank and score when
 * the object wakes. CharacterStorage.Current is the local player and OtherCharacter[0] the
 * opponent, and leftRight decides which side each is drawn on. OnDestroy drops the sprites and
 * references.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PvpstartAniInfo : MonoBehaviour {
    
    public Transform TransRightInfo;
    public Transform TransLeftInfo;
    public Image[] RightCharacter = new Image[2];        //0.icon, 1.NameChip
    public Image[] LeftCharacter = new Image[2];        //0.icon, 1.NameChip
    /// <summary>
    /// Not serialized; Awake fills these from the first four children of each info transform, in
    /// the order given by the comment.
    /// </summary>
    Text[] RightInfoText = new Text[4];     //0.level, 1.name, 2.rank, 3.score
    Text[] LeftInfoText = new Text[4];

    public void Awake()
    {        
       
       // Each info transform needs at least four children carrying a Text, or these lookups fail.
       for (int i = 0; i < 4; ++i)
        {
            RightInfoText[i] = TransRightInfo.GetChild(i).GetComponent<Text>();
            LeftInfoText[i] = TransLeftInfo.GetChild(i).GetComponent<Text>();
        }

        
        List<Sprite> spriteCharacterIcon = new List<Sprite>();
        // Icons from both sheets are joined into one list, so indices past the end of the first
        // sheet continue into the second.
        spriteCharacterIcon.AddRange(AssetManager.LoadAll<Sprite>("PvP/ui_pvpicon_1"));
        spriteCharacterIcon.AddRange(AssetManager.LoadAll<Sprite>("PvP/ui_pvpicon_2"));

        Sprite[] spriteCharacterName = AssetManager.LoadAll<Sprite>("PvP/ui_pvpname_1");

        // True puts the local player on the left and the opponent on the right; false swaps them.
        if (CharacterStorage.Current.leftRight)
        {
            // nUID starts at 1: nUID 1 picks entry 0 of both the icon list and the name sheet.
            LeftCharacter[0].sprite = spriteCharacterIcon[CharacterStorage.Current.CharacData.nUID - 1];
            LeftCharacter[1].sprite = spriteCharacterName[CharacterStorage.Current.CharacData.nUID - 1];

            LeftInfoText[0].text = CharacterStorage.Current.level.ToString();
            LeftInfoText[1].text = CharacterStorage.Current.name;
            // A score of 0 shows a dash instead of a rank.
            if (CharacterStorage.Current.score == 0)
                LeftInfoText[2].text = "-";
            else
                LeftInfoText[2].text = CharacterStorage.Current.ranking.ToString();
            LeftInfoText[3].text = CharacterStorage.Current.score.ToString();

            CharacterInfo OtherChr = CharacterStorage.OtherCharacter[0];

            RightCharacter[0].sprite = spriteCharacterIcon[OtherChr.CharacData.nUID - 1];
            RightCharacter[1].sprite = spriteCharacterName[OtherChr.CharacData.nUID - 1];

            RightInfoText[0].text = OtherChr.level.ToString();
            RightInfoText[1].text = OtherChr.name;
            if (OtherChr.score == 0)
                RightInfoText[2].text = "-";
            else
                RightInfoText[2].text = OtherChr.ranking.ToString();
            RightInfoText[3].text = OtherChr.score.ToString();
        }
        else
        {
            CharacterInfo OtherChr = CharacterStorage.OtherCharacter[0];

            LeftCharacter[0].sprite = spriteCharacterIcon[OtherChr.CharacData.nUID - 1];
            LeftCharacter[1].sprite = spriteCharacterName[OtherChr.CharacData.nUID - 1];

            LeftInfoText[0].text = OtherChr.level.ToString();
            LeftInfoText[1].text = OtherChr.name;
            if (OtherChr.score == 0)
                LeftInfoText[2].text = "-";
            else
                LeftInfoText[2].text = OtherChr.ranking.ToString();
            LeftInfoText[3].text = OtherChr.score.ToString();

            RightCharacter[0].sprite = spriteCharacterIcon[CharacterStorage.Current.CharacData.nUID - 1];
            RightCharacter[1].sprite = spriteCharacterName[CharacterStorage.Current.CharacData.nUID - 1];

            RightInfoText[0].text = CharacterStorage.Current.level.ToString();
            RightInfoText[1].text = CharacterStorage.Current.name;
            if (CharacterStorage.Current.score == 0)
                RightInfoText[2].text = "-";
            else
                RightInfoText[2].text = CharacterStorage.Current.ranking.ToString();
            RightInfoText[3].text = CharacterStorage.Current.score.ToString();
        }
    }

    public void OnDestroy()
    {
        // Clears sprite references before dropping the arrays.
        for(int i=0; i<RightCharacter.Length; ++i)
        {
            RightCharacter[i].sprite = null;
        }
        RightCharacter = null;

        for (int i = 0; i < LeftCharacter.Length; ++i)
        {
            LeftCharacter[i].sprite = null;
        }
        LeftCharacter = null;

        TransRightInfo = null;
        TransLeftInfo = null;

        RightInfoText = null;
        LeftInfoText = null;
    }    
}
