using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Helpers that build a scene's objects the way the editor would: a child with its components, a
/// tagged object, a text label.
/// </summary>
public static class Ui
{
    public static GameObject Add(GameObject parent, string name, params Type[] components)
    {
        GameObject child = new GameObject(name, components);
        if (parent != null)
        {
            child.transform.parent = parent.transform;
            child.transform.localPosition = Vector3.zero;
        }
        return child;
    }

    public static GameObject Tagged(GameObject parent, string name, string tag, params Type[] components)
    {
        GameObject child = Add(parent, name, components);
        child.tag = tag;
        return child;
    }

    public static TextMeshProUGUI Text(GameObject parent, string name)
    {
        return Add(parent, name, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
    }

    public static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }
}
