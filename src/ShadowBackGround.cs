/*
 * A dimming overlay that is clickable as a Button, which calls
 * GlobalController.Instance.BackOneTouch. ScreenPosition hides it, or shows it, centres it and
 * moves it among its siblings so it sits just under a given subject.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShadowBackGround : MonoBehaviour 
{
    public Image BackGround;

    private Camera GUICamera;

    #region MonoBehaviour
    private void Awake()
    {
        // An object named "GUI Camera" must exist when Awake runs.
        GUICamera = GameObject.Find("GUI Camera").GetComponent<Camera>();
        
        Button _button = gameObject.AddComponent<Button>();
        _button.onClick.AddListener(GlobalController.Instance.BackOneTouch);
    }
    #endregion

    public void ScreenPosition(bool show, Transform subject = null)
    {
        BackGround.enabled = show;
        if (show == false)
            return;

        // The screen point 640,360 is converted to world space, which is the centre of a 1280x720
        // screen.
        Vector2 Pos = new Vector2(640f, 360f);
        Pos = GUICamera.ScreenToWorldPoint(Pos);
        transform.position = Pos;

        if (subject == null) {
            // With no subject, the overlay goes to sibling index 2.
            transform.SetSiblingIndex(2);
        }
        else {
            // Placed just under the subject so it darkens everything behind it.
            int subjectIndex = subject.GetSiblingIndex();
            // If the overlay is at 1 and the subject at 4, taking the overlay out shifts the
            // subject to 3, so the overlay goes to 3 and ends just before it. If the overlay is at
            // 5 and the subject at 2, the overlay takes 2 and pushes the subject to 3.
            transform.SetSiblingIndex(transform.GetSiblingIndex() < subjectIndex ? subjectIndex - 1 : subjectIndex);
        }
    }

    public void OnDestroy()
    {
        BackGround.sprite = null;
        BackGround = null;
        GUICamera = null;
    }
}
