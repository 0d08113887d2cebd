/*
 * Helpers that create scene objects and UI parts, with optional parent and local position, for the
 * scene builders, and record each one in a shared list. Every helper here builds on Obj or Ui, so
 * every object it makes lands in that list. Placeholders is meant to run last in a scene build. It
 * walks the list, gives each empty art field a blank object named after the field, and then
 * empties the list for the next scene.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers for the scene builders: objects, UI parts, prefabs and placeholder art.
/// </summary>
public static class Build
{
    /// <summary>
    /// Obj and Ui append here. Placeholders reads the list and clears it, so each scene build only
    /// touches the objects made since the last call.
    /// </summary>
    static readonly List<GameObject> made = new List<GameObject>();

    public static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject go = new GameObject(name);
        // A null parent leaves the object at the scene root. Passing false keeps local values, so
        // the position set next is relative to the parent.
        if (parent)
            go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        made.Add(go);
        return go;
    }

    public static GameObject Ui(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent)
            go.transform.SetParent(parent, false);
        go.SetActive(active);
        made.Add(go);
        return go;
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Image Picture(string name, Transform parent)
    {
        return Ui(name, parent).AddComponent<Image>();
    }

    public static GameObject Menu(string name, Transform parent)
    {
        GameObject menu = Ui(name, parent);
        // Menus start fully transparent; Program.Show treats alpha 0 as hidden and reports a menu
        // only when its alpha is exactly 1.
        menu.AddComponent<CanvasGroup>().alpha = 0f;
        return menu;
    }

    public static ParticleSystem Particles(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<ParticleSystem>();
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    public static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }

    public static GameObject Prefab(GameObject go)
    {
        return Engine.KeepAsPrefab(go);
    }

    /// <summary>
    /// Fills every art reference left empty (clips, sprites, textures, materials) with a blank
    /// placeholder named after the field, as the scene's art would be.
    /// </summary>
    public static void Placeholders()
    {
        foreach (GameObject go in made)
        {
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            {
                foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    // For array fields the element type decides. An AudioClip[] field counts like
                    // an AudioClip field.
                    Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
                    // Only public instance fields that are still null and hold clips, sprites,
                    // textures or materials get a placeholder. Anything a builder already assigned
                    // is left alone.
                    if (field.GetValue(script) != null || !(type == typeof(AudioClip) || type == typeof(Sprite) || type == typeof(Texture) || type == typeof(Material)))
                        continue;
                    UnityEngine.Object art = (UnityEngine.Object)Activator.CreateInstance(type);
                    art.name = field.Name;
                    if (field.FieldType.IsArray)
                    {
                        // A null array field gets a one-element array. For example, a null
                        // Sprite[] field named icons ends up holding one Sprite named "icons".
                        Array one = Array.CreateInstance(type, 1);
                        one.SetValue(art, 0);
                        field.SetValue(script, one);
                    }
                    else
                    {
                        field.SetValue(script, art);
                    }
                }
            }
        }
        // Clearing here means the next scene's Placeholders call ignores objects from this one.
        made.Clear();
    }
}
