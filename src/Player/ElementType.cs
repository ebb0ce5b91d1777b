using UnityEngine;

namespace VALLATRO.Player
{
    /// <summary>
    /// Element kinds, with None meaning no element.
    /// </summary>
    public enum ElementType { None, Fire, Water} //Enum type for different element types
}
