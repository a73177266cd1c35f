// Stand-in for UnityEngine.Serialization.FormerlySerializedAs: a field's old serialized name (ignored here).
using System;

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}
