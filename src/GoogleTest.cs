/*
 * A test screen for Google Play Games sign-in and account data. UI buttons call OnButton with an
 * index, and some indexes start a Play Games request. Requests that use callbacks write their
 * results into dynamicText only when they succeed, and failures are only logged. After every
 * button press, Replace rewrites the text entries with the current sign-in state, user id and
 * display name.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GoogleTest : MonoBehaviour
{
   
    /// <summary>
    /// Replace rewrites slots 0 to 2 after every button press, so the array needs at least three
    /// entries.
    /// </summary>
    public Text[] text;
    /// <summary>
    /// Slots 0 and 1 are filled by sign-in, 2 by the email request, 3 by the server auth code and 4
    /// by the access token, so at least five entries are needed.
    /// </summary>
    public Text[] dynamicText;

    // Use this for initialization
    public void Start () {
        // Forces a 1280 by 720 full-screen mode at start.
        Screen.SetResolution (1280, 720, true);
    }
    
    /// <summary>
    /// btn is the index wired on each UI button; any index other than 0, 1, 2, 3 and 5 only
    /// refreshes the status text.
    /// </summary>
    public void OnButton (int btn) {
        switch (btn) {
        case 0:
            PlayGamesPlatform.Instance.SignOut ();
            break;
        
        case 1: 
            // The callback changes dynamicText only on success, so a failure leaves the earlier
            // text in place.
            PlayGamesPlatform.Instance.Authenticate ((bool success, string result) =>
            {
                if (success)
                {
                    dynamicText[0].text = "localUser.authenticated : " + PlayGamesPlatform.Instance.localUser.authenticated;
                    dynamicText[1].text = "authenticated.result : " + result;
                }
                else
                {
                    Debug.Log("Google Authenticate Failed => " + result);
                }
            });
            break;
        
        case 2: 
            PlayGamesPlatform.Instance.GetUserEmail ((getEmailResult, email) =>
            {
                if (getEmailResult == CommonStatusCodes.Success)
                {
                    dynamicText[2].text = "GetUserEmail : " + email;
                }
                else
                {
                    Debug.Log("Google Authenticate Failed => " + getEmailResult);
                }
            });
            break;
        
        case 3: 
            PlayGamesPlatform.Instance.GetServerAuthCode ((getServerAuthResult, authCode) =>
            {
                if (getServerAuthResult == CommonStatusCodes.Success)
                {
                    dynamicText[3].text = "GetServerAuthCode : " + authCode;
                }
                else
                {
                    Debug.Log("Google GetServerAuthCode Failed => " + getServerAuthResult);
                }
            });
            break;
        
        case 4:
            
            break;
        
        case 5: 
            // Read at once here, unlike the callback-based requests above.
            dynamicText[4].text = "GetAccessToken : " + PlayGamesPlatform.Instance.GetAccessToken ();
            break;
        
        case 6:
            
            break;
        
        case 7:
            
            break;
        
        case 8:
            
            break;
        
        case 9:
            
            break;
        }
        // Runs right after the request is issued, not from the callbacks, so it shows the state
        // the platform holds at that moment.
        Replace ();
    }




    public void Replace () {
        text[0].text = "localUser.authenticated : " + PlayGamesPlatform.Instance.localUser.authenticated;
        text[1].text = "GetUserId : " + PlayGamesPlatform.Instance.GetUserId();
        text[2].text = "GetUserDisplayName : " + PlayGamesPlatform.Instance.GetUserDisplayName();
    }
}
