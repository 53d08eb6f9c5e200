// Stand-in for Unity's SerializeField, written for this project (not Unity's code):
// marks the fields that Instantiate copies and that the scene sets.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
