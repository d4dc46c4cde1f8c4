/*
 * Shows a damage number as a row of digit sprites under NumberTransform. SetDamage picks a sprite
 * for each digit, adds renderers when there are more digits than children, and lays the digits out
 * right-aligned or centred. The coroutines move or fade the digits and then deactivate the object,
 * and OnEnable puts it back where it stood at Awake, so a reused object starts from the same
 * place. The highlight methods change a float on the shared HighLight material, which every added
 * digit renderer uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SpriteFont : MonoBehaviour
{    
    public enum SpriteFontAlignment : int 
    {
        CENTER = 0,        
        RIGHT,
    }
    public SpriteFontAlignment Alignment;
   
    public Transform NumberTransform;
    Transform MyTransform;
    Animator MyAnimator;
        
    //벌어지는 간격    
    public float WidthofOne = 0.5f;

    //이미지 파일
    public Sprite[] SpriteNumber = new Sprite[10];

    //변경 판
    public SpriteRenderer[] SpriteRender = new SpriteRenderer[5];

    public Material HighLight;
    
    Vector2 InitPos;

    public float MoveUpSpeed = 2.5f;
    
    public void Awake()
    {
        MyTransform = transform;        
        MyAnimator = GetComponent<Animator>();

        InitPos = MyTransform.position;

        // Looks the shader up again by its own name and assigns it back to the material.
        HighLight.shader = Shader.Find(HighLight.shader.name);
    }

    public void OnEnable()
    {
        MyTransform.position = InitPos;
    }

    public void Init(Transform Subject)
    {   
        MyTransform.position = Subject.position;
    }

    public void SetPosition(Vector2 Pos)
    {        
        MyTransform.position = Pos;
    }

    void SetSub()
    {
        MyAnimator.Play("CriticalAniSub",0,0f);
    }


    /// <summary>
    /// Damage should not be negative, since every character of its text becomes an index into
    /// SpriteNumber.
    /// </summary>
    public void SetDamage(int Damage)
    {
        Color ResultColor = new Color(1f,1f,1f,1f);
        string DamageStr = Damage.ToString();

        int Length = DamageStr.Length;
        int ChildCount = NumberTransform.childCount;

        // SpriteRender is assumed to hold one renderer per existing child. The array grows to the
        // digit count, new renderers fill the slots from ChildCount onward, and the array never
        // shrinks.
        if (Length > ChildCount)
        {
            System.Array.Resize<SpriteRenderer>(ref SpriteRender, Length);
            for (int i = ChildCount; i < Length; ++i)
            {
                GameObject Temp = new GameObject("Number");
                Temp.layer = 5;
                SpriteRender[i] = Temp.AddComponent<SpriteRenderer>();
                SpriteRender[i].sortingLayerName = "Front";
                SpriteRender[i].material = HighLight;
                Temp.transform.parent = NumberTransform;
            }
        }

       
        // With width 0.5 and three digits, RIGHT starts at -1.0 and places digits at -1.0, -0.5
        // and 0, so the last digit sits on the origin. CENTER halves the start to -0.5, giving
        // -0.5, 0 and 0.5.
        float LeftPos = -WidthofOne * (Length-1);
        if (Alignment.Equals(SpriteFontAlignment.CENTER))
            LeftPos *= 0.5f;

        for (int i = 0; i < SpriteRender.Length; ++i)
        {
            if (i < Length)
            {
                int Number = DamageStr[i] - '0';
                SpriteRender[i].sprite = SpriteNumber[Number];
                SpriteRender[i].transform.localPosition = new Vector2(LeftPos + WidthofOne * i, 0f);
                SpriteRender[i].transform.localScale = new Vector2(1f, 1f);
                SpriteRender[i].color = ResultColor;
                
            }
            else
            {                
                // Unused renderers keep their place but show nothing.
                SpriteRender[i].sprite = null;                
            }            
        }        
    }

    void OnHighLight()
    {
        HighLight.SetFloat("_HighLightValue", 0.35f);
    }
    void OffHighLight()
    {
        HighLight.SetFloat("_HighLightValue", 0f);
    }

    IEnumerator MoveUp()
    {        
        Color MainColor = new Color(1f, 1f, 1f, 1f);

        while (true)
        {
            MyTransform.Translate(Vector2.up * Time.deltaTime * MoveUpSpeed);
                     
            // Alpha falls by 3.5 per second, so starting from 1 it drops below 0.3 after about 0.2
            // seconds of rising.
            MainColor.a -= Time.deltaTime * 3.5f;

            if (MainColor.a < 0.3f)
                break;

            for (int i = 0; i < SpriteRender.Length; ++i)
                SpriteRender[i].color = MainColor;

            yield return new WaitForEndOfFrame();
        }
        gameObject.SetActive(false);
    }


    IEnumerator MoveRight()
    {
        float MoveDistance = 2f;

        while (true)
        {
            Vector2 MoveValue = Vector2.right * Time.deltaTime * MoveUpSpeed;

            MyTransform.Translate(MoveValue);

            // Stops after about 2 units; at the default speed of 2.5 that takes 0.8 seconds.
            MoveDistance -= MoveValue.x;

            if (MoveDistance < 0f)
                break;
            
            yield return new WaitForEndOfFrame();
        }
        gameObject.SetActive(false);

    }

    IEnumerator AlphaMiddleDown()
    {
        // Starts at 0.65 alpha and runs until alpha is below 0, about 0.19 seconds.
        Color MainColor = new Color(1f, 1f, 1f, 0.65f);

        while (true)
        {            
            MainColor.a -= Time.deltaTime * 3.5f;

            if (MainColor.a < 0f)
                break;

            for (int i = 0; i < SpriteRender.Length; ++i)
                SpriteRender[i].color = MainColor;

            yield return new WaitForEndOfFrame();
        }
        gameObject.SetActive(false);
    }

    IEnumerator AlphaDown()
    {
        Color MainColor = new Color(1f, 1f, 1f, 1f);

        while (true)
        {
            MainColor.a -= Time.deltaTime * 3.5f;

            if (MainColor.a < 0.3f)
                break;

            for (int i = 0; i < SpriteRender.Length; ++i)
                SpriteRender[i].color = MainColor;

            yield return new WaitForEndOfFrame();
        }
        gameObject.SetActive(false);
    }

    void AlphaZero()
    {
        // Hides every digit at once without deactivating the object.
        Color MainColor = new Color(1f, 1f, 1f, 0f);

        for (int i = 0; i < SpriteRender.Length; ++i)
            SpriteRender[i].color = MainColor;
    }

    public void OnDestroy()
    {
        SpriteRender = null;
        HighLight = null;

        NumberTransform = null;
        MyTransform = null;
        MyAnimator = null;    
    }
}
