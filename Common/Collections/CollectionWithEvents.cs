using System.Collections;

namespace Common.Collections
{
    /// <summary>
    /// Base of the typed collections; each one narrows the element type over List.
    /// </summary>
    public class CollectionWithEvents : CollectionBase
    {
    }
}
