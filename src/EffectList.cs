/*
 * Keeps pooled effect objects in a doubly linked list. Push adds at the front, Get hands out the
 * object at the back and rotates its node to the front, and Remove and RemoveAll take from the
 * front, with RemoveAll also destroying each object.
 */
using UnityEngine;

public class EffectListNode
{
    public EffectListNode Prev;
    public EffectListNode Next;
    public GameObject Obj;

    public EffectListNode(GameObject Obj)
    {
        this.Obj = Obj;
    }
    
}

public class EffectList
{
    public GameObject clone;
    private EffectListNode Last = null;
    private EffectListNode Frist = null;
    public int Count;

    public EffectList()
    {
    }

    public void Push(GameObject Obj)
    {
        if (Frist == null)
        {
            Frist = new EffectListNode(Obj);
            Last = Frist;
        }
        else
        {
            EffectListNode NewNode = new EffectListNode(Obj);

            NewNode.Next = Frist;
            Frist.Prev = NewNode;
            Frist = NewNode;
        }

        Count++;
    }

    public GameObject Get()
    {
        // Get needs at least one Push first. If the back object is still active, every pooled
        // object is in use and null is returned. Otherwise, with Push order A, B, C the list reads
        // C, B, A; Get returns A and the list becomes A, C, B. Count does not change.
        GameObject Result = Last.Obj;

        if (Result.activeSelf) return null;

        else if (Frist != Last)
        {
            Last.Next = Frist;
            Frist.Prev = Last;
            Frist = Last;

            Last = Last.Prev;
            Last.Next = null;
            Frist.Prev = null;
        }

        return Result;
    }

    public GameObject Remove()
    {
        GameObject Result = Frist.Obj;

        if (Frist != Last)
        {
            Frist = Frist.Next;
            Frist.Prev.Next = null;
            Frist.Prev = null;
        }
        else
        {
            Frist.Obj = null;
            Frist = null;
            Last = null;
        }
        Count--;

        return Result;
    }


    public void RemoveAll()
    {
        while (Count > 0)
        {
            GameObject NowObj = Remove();
            if (NowObj != null)
            {
                GameObject.Destroy(NowObj);
            }
        }
        clone = null;
    }

   
}
