/*
 * Marks a string field with a list of allowed values for inspector drawing. The list is given
 * either directly or by a public static method found by name through reflection.
 */
using System;
using System.Reflection;
using UnityEngine;

public class StringInList : PropertyAttribute
{
    public delegate string[] GetStringList();
    public string[] List { get; private set; }

    public StringInList(params string[] list)
    {
        List = list;
    }

    public StringInList(Type type, string methodName)
    {
        // GetMethod with only a name finds public methods only, and invoking with a null target
        // needs a static method.
        MethodInfo foundedMethod = type.GetMethod(methodName);
        if (foundedMethod != null)
        {
            // The as cast leaves List null if the method returns something other than string[]; a
            // missing method also leaves it null.
            List = foundedMethod.Invoke(null, null) as string[];
        }
        else
        {
            Debug.LogError("NO SUCH METHOD " + methodName + " FOR " + type);
        }
    }
}
