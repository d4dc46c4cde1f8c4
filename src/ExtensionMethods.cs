/*
 * Adds helper extensions: null-tolerant invocation of UnityEvent and Action delegates,
 * single-component setters for Vector3 and Vector2, Button sprite-state setters, and a font swap
 * over a GameObject's UI Text children.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;

// 확장 메서드로 Null 체크
public static class ExtensionMethods
{
    /// <summary>
    /// Extension methods can be called on a null reference, so event.Call() works when nothing is
    /// subscribed. The return value tells whether anything was invoked; the other Call overloads
    /// work the same way.
    /// </summary>
    public static bool Call(this UnityEvent action)
    {
        if (action != null)
        {
            action.Invoke();
            return true;
        }
        return false;
    }

    public static bool Call(this System.Action action)
    {
        if (action != null)
        {
            action();
            return true;
        }
        return false;
    }

    public static bool Call<T>(this System.Action<T> action, T Value)
    {
        if (action != null)
        {
            action(Value);
            return true;
        }
        return false;
    }

    public static bool Call<T1, T2>(this System.Action<T1, T2> action, T1 Value1, T2 Value2)
    {
        if (action != null)
        {
            action(Value1, Value2);
            return true;
        }
        return false;
    }

    public static bool Call<T1, T2, T3>(this System.Action<T1, T2, T3> action, T1 Value1, T2 Value2, T3 Value3)
    {
        if (action != null)
        {
            action(Value1, Value2, Value3);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Vector3 and Vector2 are value types, so these setters take the caller's vector by reference.
    /// </summary>
    public static void X(this ref Vector3 vector, float value)
    {
        // The receiver must be an assignable variable, not a property such as transform.position,
        // because it is passed by ref. For example, pos.X(2f) changes only pos.x.
        Vector3 v = vector;
        v.x = value;
        vector = v;
    }
    public static void Y(this ref Vector3 vector, float value)
    {
        Vector3 v = vector;
        v.y = value;
        vector = v;
    }
    public static void Z(this ref Vector3 vector, float value)
    {
        Vector3 v = vector;
        v.z = value;
        vector = v;
    }

    public static void X(this ref Vector2 vector, float value)
    {
        Vector2 v = vector;
        v.x = value;
        vector = v;
    }
    public static void Y(this ref Vector2 vector, float value)
    {
        Vector2 v = vector;
        v.y = value;
        vector = v;
    }

    public static void SetSpriteState(this Button button, Sprite highlightedSprite, Sprite pressedSprite, Sprite disabledSprite, Sprite normalSprite = null)
    {
        // A fresh SpriteState replaces the whole state, so any sprite not passed here is reset to
        // null.
        SpriteState newSprite = new SpriteState();
        newSprite.highlightedSprite = highlightedSprite;
        newSprite.pressedSprite = pressedSprite;
        newSprite.disabledSprite = disabledSprite;
        // Unity's Object truth test skips both null and destroyed sprites, which keeps the current
        // image sprite.
        if(normalSprite)
        {
            button.image.sprite = normalSprite;
        }
        button.spriteState = newSprite;
    }

    public static void SetPressedSprite(this Button button, Sprite pressedSprite)
    {
        // SpriteState is a struct, so it is copied, edited and assigned back, and the other
        // sprites stay as they were.
        SpriteState state = button.spriteState;
        state.pressedSprite = pressedSprite;
        button.spriteState = state;
    }

    public static void ChangeFonts(this GameObject myGameObject)
    {
        // The true argument includes inactive children. A Text whose font name matches mainFont's
        // name gets mainFont, and every other Text, whatever its font, gets subFont.
        Text[] texts = myGameObject.GetComponentsInChildren<Text>(true);

        for (int i = 0; i < texts.Length; i++)
        {
            if (texts[i].font.name.Equals(GlobalController.mainFont.name))
            {
                texts[i].font = GlobalController.mainFont;
            }
            else
                texts[i].font = GlobalController.subFont;
        }
    }    
}
