/*
 * Runs the chat popup. Awake treats each child of the scroll view as a reused row and hooks the
 * scroll view's Replace callback and the network chat-change event. When messages arrive,
 * OnChatReplace resizes the scroll view, and the scroll view calls Replace to fill the visible
 * rows from NetworkScript.ListChate. Channel changes go through a server join request. Closing
 * destroys the popup, and OnDestroy unhooks the chat event.
 */
using UnityEngine;
using UnityEngine.UI;
using FenneVo;

public class Pop_Chating : UI_Root
{
    public InputField Input_Field;
    public InputField Input_channel;
    public Text NowChannelText;
    public SoaScrollView ScrollView;

    /// <summary>
    /// One Text per scroll-view child, in child order. The row count is fixed at Awake, and Replace
    /// fills these rows from the message list.
    /// </summary>
    private Text[] ChatingText;
    protected override void Awake()
    {
        base.Awake();
        SetActiveObj(true);
        Transform ChatTransform = ScrollView.transform;
        ChatingText = new Text[ChatTransform.childCount];
        for (int i = 0; i < ChatingText.Length; ++i)
        {
            ChatingText[i] = ChatTransform.GetChild(i).GetComponent<Text>();
        }

        ScrollView.Replace = Replace;
        // A static event. OnDestroy must remove this handler, or the destroyed popup would keep
        // receiving calls.
        NetworkScript.OnChatReplace += OnChatReplace;
        SetActive(true);
    }

    #region 팝업 기본 함수들

    /// <summary>
    /// Opening shows the current channel and resizes the list immediately, so existing messages
    /// appear without waiting for a new one. Closing destroys the object.
    /// </summary>
    public override void SetActive(bool Active)
    {
        if (Active)
        {
            MyTransform.SetParent(cPopupMgr.transform);
            MyTransform.localScale = new Vector2(1, 1);
            MyTransform.position = new Vector2(0, -9.3f);
            cPopupMgr.SetSiblingIndex(MyTransform);
            ShowShadowBG(true);
            NowChannelText.text = string.Format("Channel {0}", NetworkScript.channelNumber);
            OpenEffect();
            OnChatReplace();
        }
        else
        {
            MyTransform.position = basePosition;
            ShowShadowBG(false);
            Destroy(gameObject);
        }
    }

    public override void OnBackPressed()
    {
        cPopupMgr.ShowPopup(E_UI_Index.CHATING, false);
    }
    #endregion

    #region 버튼 함수들
    public void OnButtonUp(int nBtn)
    {
        switch (nBtn)
        {
            // Ignores input that is not a number and the channel already joined. The join handler
            // stays registered until a successful result arrives, and then unregisters itself,
            // updates the label and requests that channel's chat.
            case 0:
                int _channelNum = 0;
                if (int.TryParse(Input_channel.text, out _channelNum) == false)
                {
                    return;
                }

                if (NetworkScript.channelNumber == _channelNum)
                {
                    return;
                }

                NetworkScript.Instance.SendChannelJoin(_channelNum);
                NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.CHANNEL_JOIN_RESULT,
                    (com.zalronix.p2.OneMessage message) => {
                        if (message.result == com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS)
                        {
                            NetworkScript.channelNumber = message.channelJoinResult.number;
                            NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.CHANNEL_JOIN_RESULT, null);
                            NowChannelText.text = string.Format("Channel {0}", NetworkScript.channelNumber);
                            NetworkScript.Instance.SendChatChannel(NetworkScript.channelNumber);
                        }
                    }
                    );
                break;
            case 1:
                OnBackPressed();
                break;
        }
    }

    /// <summary>
    /// Keeps numeric input within 1 to 100: 150 becomes 100 and 0 becomes 1. Text that is not a
    /// number is left unchanged.
    /// </summary>
    public void ChannelInputEnd()
    {
        int _channelNum = 0;
        if (int.TryParse(Input_channel.text, out _channelNum) == false)
        {
            return;
        }

        int _safeInputChannelNum = Mathf.Clamp(_channelNum, 1, 100);
        if (_channelNum != _safeInputChannelNum)
        {
            Input_channel.text = _safeInputChannelNum.ToString();
        }
    }

    public void OnButtonUpChannel(int nBtn)
    {
        switch (nBtn)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
        }
    }
    #endregion

    /// <summary>
    /// Row i shows message i + StandIndex - 1. With StandIndex 1, row 0 shows message 0; with
    /// StandIndex 0, row 0 is blank. Indexes outside the list blank the row.
    /// </summary>
    public void Replace(int StandIndex)
    {
        for(int i=0; i < ChatingText.Length; ++i)
        {
            int _acatchIndex = i + StandIndex - 1;
            if (_acatchIndex < 0 || _acatchIndex >= NetworkScript.ListChate.Count)
            {
                ChatingText[i].text = string.Empty;
            }
            else
            {
                ChatingText[i].text = NetworkScript.ListChate[_acatchIndex];
            }
        }
    }


    /// <summary>
    /// Empty input sends nothing. Otherwise the message is sent under the current character's name
    /// and the field is cleared.
    /// </summary>
    public void ChatingEnd()
    {
        if (Input_Field.text == string.Empty)
        {
            return;
        }

        NetworkScript.Instance.SendChat(CharacterStorage.Current.name, Input_Field.text);
        Input_Field.text = string.Empty;

    }

    /// <summary>
    /// Only sets the item count; the visible rows are refilled when the scroll view calls Replace.
    /// </summary>
    private void OnChatReplace()
    {
        {
            ScrollView.SetMaxItemCount(NetworkScript.ListChate.Count);
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Input_Field = null;
        NowChannelText.font = null;
        NowChannelText = null;
        ScrollView = null;
        for (int i = 0; i < ChatingText.Length; ++i)
        {
            ChatingText[i].font = null;
        }
        ChatingText = null;

        NetworkScript.OnChatReplace -= OnChatReplace;
    }
}
