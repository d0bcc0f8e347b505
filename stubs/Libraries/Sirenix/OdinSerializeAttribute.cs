// Stand-in for Sirenix.Serialization.OdinSerializeAttribute (Odin Serializer): marks a member for Odin's serializer.
using System;

namespace Sirenix.Serialization
{
    /// <summary>Marks a field or property to be serialized by Odin.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class OdinSerializeAttribute : Attribute
    {
    }
}
