// Stand-in for the Unity engine, written from this game's calls: UnityEngine.SerializeField.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Marks a private field that a scene sets and Instantiate copies.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
