/*
 * Loads banned words from the Data/FilterList text asset, grouped by first character, and uses
 * them to mask chat text and to check names. Filter_Chatting replaces matches with asterisks.
 * Filter_SpecialCharacters reports any character outside Latin letters, digits and Hangul
 * syllables. Filter_Name rejects names with a banned word, a character in one of five fixed
 * code-point ranges, or an ASCII mark or space. ReadFilter must run before the word checks can
 * find anything, and Destroy empties the table.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class stFilter
{
    public List<string> List_Filter = new List<string>();
}

public static class FilterStorage
{
    /// <summary>
    /// Maps a first character to every banned word starting with it, so a scan only tests words
    /// that could begin at the current position.
    /// </summary>
    public static Dictionary<char, stFilter> Dic_Filter = new Dictionary<char, stFilter>();

    static ushort m_UniCodeHangulFrist_4000 = 0x1100;
    static ushort m_UniCodeHangulCenter_4000 = 0x1161;
    static ushort m_UniCodeHangulLast_4000 = 0x11A8; //불확실
    static ushort m_UniCodeHangulCenter_12000 = 0x314F;
    static ushort m_UniCodeHangulLast_12000 = 0x3131; //불확실

    public static void ReadFilter()
    {
        Dic_Filter.Clear();

        TextAsset FilterList = AssetManager.Load<Object>("Data/FilterList") as TextAsset;
        StringReader t_Strig = new StringReader(FilterList.text);
        // The first line read only starts the loop; each entry comes from a later ReadLine, so the
        // file's first line is never added. The loop ends when ReadLine returns null.
        string strCell = t_Strig.ReadLine();        
        while (strCell != null)
        {            
            string[] temp = strCell.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
            if (temp.Length <= 0)
            {
                t_Strig.Close();
                break;
            }

            ///맨앞의 단어가 끝난후엔
            strCell = t_Strig.ReadLine();

            if(!string.IsNullOrEmpty(strCell))
            {
                // Empty lines are skipped, because index 0 does not exist for them.
                char ch = strCell[0];
                if(Dic_Filter.ContainsKey(ch))
                {
                    Dic_Filter[ch].List_Filter.Add(strCell);
                    
                }
                else
                {
                    stFilter t_stFilter = new stFilter();
                    t_stFilter.List_Filter.Add(strCell);
                    Dic_Filter[ch] = t_stFilter;
                   
                }
            }


            

        }
    }


    /// <summary>
    /// 해당 문자열에서 필터링 항목이 있을경우 모두 "*" 표시로 만들어버린다.
    /// </summary>
    public static string Filter_Chatting(string _str)
    {
        string temp_Str = _str;

        // Asterisks replace a word one for one, so length stays valid as temp_Str changes.
        int length = _str.Length;
        for (int i = 0; i < length; ++i)
        {
            char t_Ch = temp_Str[i];

            if (Dic_Filter.ContainsKey(t_Ch))
            {
                List<string> list_Filter = Dic_Filter[t_Ch].List_Filter;

                for (int k = 0; k < list_Filter.Count; ++k)
                {
                    int Length_Filter = list_Filter[k].Length;

                    // Takes the text at i, cut short near the end of the string. A shorter cut
                    // cannot contain the word, so only a full-length match counts. For example,
                    // the word abc in xabcx at i 1 gives abc, the string becomes x***x, and i
                    // moves past the masked word to 4.
                    string t_str = temp_Str.Substring(i, ((length < (i + Length_Filter)) ? length - i : Length_Filter));

                    ///필터링 항목에 해당하면
                    if (t_str.Contains(list_Filter[k]))
                    {
                        //List_Filter[j] 만큼의 길이를 별(*)로 만들어줌
                        temp_Str = Calculation_Star(temp_Str, list_Filter[k]);

                        ///해당 별(*)의 갯수만큼 idx 이동
                        i = i + (Length_Filter - 1);
                        break;
                    }

                }


            }


        }

        return temp_Str;
    }

    /// <summary>
    /// 해당 문자열에서 특수문자가 있을경우 true를 , 아닐경우엔 false를 반환한다.
    /// </summary>
    public static bool Filter_SpecialCharacters(string _str)
    {
        // Keeps only a-z, A-Z, the Hangul syllable range 44032 to 55215, and 0-9. If any character
        // is dropped the lengths differ and the result is true. An empty string returns false.
        string Str_Temp = string.Empty;
        char ch;
        foreach (var i in _str)
        {
            ch = i;
            //영문자            
            if (ch >= 97 && ch <= 122)            
                Str_Temp += ch;
            
            //영문자            
            else if (ch >= 65 && ch <= 90)
                Str_Temp += ch;
            
            //한글 					
            else if (ch >= 44032 && ch <= 55215)            
                Str_Temp += ch;
            
            //숫자            
            else if (ch >= 48 && ch <= 57)            
                Str_Temp += ch;
            
            
        }

        if (_str.Length == Str_Temp.Length)
            return false;

        return true;
    }

    /// <summary>
    /// 해당 문자열에서 특수문자와 소리값이 존재하지 않는 글자가 있을경우 true 반환, 아닐경우 false반환
    /// </summary>
    public static bool Filter_Name(string _str)
    {


        //소리값이 존재하지 않는 글자와 특수문자 거르기

        bool Flag = false;
        int length = _str.Length;
        for (int i = 0; i < length; ++i)
        {
            char t_Ch = _str[i];

            // A character flagged by IsSoundofWord ends the check at once; otherwise a banned word
            // starting at i makes the name fail.
            if(IsSoundofWord(t_Ch))
            {
                Flag = true;
                break;
            }
            

            if (Dic_Filter.ContainsKey(t_Ch))
            {
                List<string> list_Filter = Dic_Filter[t_Ch].List_Filter;

                for (int k = 0; k < list_Filter.Count; ++k)
                {
                    int Length_Filter = list_Filter[k].Length;

                    // Same bounded cut as in Filter_Chatting, but a match only sets the flag and
                    // leaves the name unchanged.
                    string t_str = _str.Substring(i, ((length < (i + Length_Filter)) ? length - i : Length_Filter));

                    ///필터링 항목에 해당하면
                    if (t_str.Contains(list_Filter[k]))
                    {
                        Flag = true;
                        break;
                    }

                }

                if (Flag == true)
                    break;
            }
        }

        return Flag;
    }

    static bool IsSoundofWord(char chhan)
    {
        bool Flag = false;

        // Each range runs from a start field up to start plus its count, end excluded; for
        // example, 0x1100 with 19 covers 0x1100 to 0x1112. Characters outside all five ranges fall
        // through to the punctuation check.
        int _unicode = ((int)chhan);

        int m_iDepth_Frist = 19;
        int m_iDepth_Center = 21;
        int m_iDepth_Last = 27;

        int m_iDepth_Center2 = 21;
        int m_iDepth_Last2 = 30;

        if ((_unicode >= m_UniCodeHangulFrist_4000 && _unicode < m_UniCodeHangulFrist_4000 + m_iDepth_Frist) ||
            (_unicode >= m_UniCodeHangulCenter_4000 && _unicode < m_UniCodeHangulCenter_4000 + m_iDepth_Center) ||
            (_unicode >= m_UniCodeHangulLast_4000 && _unicode < m_UniCodeHangulLast_4000 + m_iDepth_Last) ||
                (_unicode >= m_UniCodeHangulCenter_12000 && _unicode < m_UniCodeHangulCenter_12000 + m_iDepth_Center2) ||
            (_unicode >= m_UniCodeHangulLast_12000 && _unicode < m_UniCodeHangulLast_12000 + m_iDepth_Last2))
        {
            Flag = true;
        }
        else
        {
            //특수 문자 체크
            Flag = IsSpecialCharacter(chhan);
        }

        return Flag;        

    }


    static bool IsSpecialCharacter(char _ch)
    {
        bool Flag = false;
        
       int unicode_number = (int)_ch;

        // True for space and the ASCII marks 32-47, 58-64, 91-96 and 123-127; letters, digits and
        // all non-ASCII characters give false.
        switch(unicode_number)
        {
            case 32:
            case 33:
            case 34:
            case 35:
            case 36:
            case 37:
            case 38:
            case 39:
            case 40:
            case 41:
            case 42:
            case 43:
            case 44:
            case 45:
            case 46:
            case 47:
            case 58:
            case 59:
            case 60:
            case 61:
            case 62:
            case 63:
            case 64:

            case 91:
            case 92:
            case 93:
            case 94:
            case 95:
            case 96:

            case 123:
            case 124:
            case 125:
            case 126:
            case 127:
                Flag = true;
                break;
            default:
                break;
        }

        return Flag;
            
    }
    

    static string Calculation_Star( string _str, string _strExcept)
    {
        string Str_Star = string.Empty;

        for(int i=0; i<_strExcept.Length; ++i)
        {
            Str_Star += "*";
        }

        // Replaces every occurrence of the word in the whole string, not only the one found at the
        // current index.
        return _str.Replace(_strExcept, Str_Star);
    }

    public static void Destroy()
    {
        // Clears each word list before clearing the dictionary.
        foreach (var i in Dic_Filter)
        {
            i.Value.List_Filter.Clear();
        }

        Dic_Filter.Clear();
        
    }
    
}
