/*
 * Sorts items of type T by one public property chosen at run time. A constructor fixes the
 * reflected type, the property name and a direction. Compare then reads that property from both
 * items and orders them with a case-insensitive comparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;


public class Preface<T> : IComparer<T>
{
    PrefaceInfo info;

    Type type = null;
    public Preface(Type type, string name, PrefaceInfo.Direction direction)
    {
        this.type = type;
        info.name = name;
        if (direction != PrefaceInfo.Direction.none)
            info.direction = direction;
    }
    public Preface(string className, string name, PrefaceInfo.Direction direction)
    {
        try
        {
            type = Type.GetType(className, true);
            info.name = name;
            info.direction = direction;
        }
        catch (Exception e) { throw new Exception(e.Message); }
    }
    public Preface(T t, string name, PrefaceInfo.Direction direction)
    {
        type = t.GetType();
        info.name = name;
        info.direction = direction;
    }
    public int Compare(T t1, T t2)
    {
        object x = type.InvokeMember(info.name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Public, null, t1, null);
        object y = type.InvokeMember(info.name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Public, null, t2, null);
        // Any direction other than none swaps the operands and reverses the order, so none gives
        // ascending order.
        if (info.direction != PrefaceInfo.Direction.none)
            Swap(ref x, ref y);
        // Strings are compared ignoring case, and other values must implement IComparable; a null
        // value sorts before any non-null one.
        return new CaseInsensitiveComparer().Compare(x, y);
    }
    void Swap(ref object x, ref object y)
    {
        object t = x;
        x = y;
        y = t;
    }
}
