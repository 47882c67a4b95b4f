using System.Collections.Generic;
using Common;

namespace LorbeNia.DBTyp.Forms
{
    /// <summary>
    /// The objects an object depends on, by kind; GUIHelper shows them as a tree.
    /// </summary>
    public class DependencyLookup
    {
        public List<Table> Tables = new List<Table>();
        public List<View> Views = new List<View>();
        public List<StoredProcedure> StoredProcedures = new List<StoredProcedure>();
        public List<Function> Function = new List<Function>();
    }
}
