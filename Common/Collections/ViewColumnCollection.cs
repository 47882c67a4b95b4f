/*
 * Holds ViewColumn items by forwarding add, remove, insert and lookup calls to the inherited List,
 * and narrows the indexer's result to ViewColumn.
 */
using System;
using System.Collections.Generic;

namespace Common.Collections
{
    public class ViewColumnCollection : CollectionWithEvents
    {
        #region IList
        public int Add(ViewColumn value)
        {
            // Returns whatever the inherited List reports for the added item, unchanged.
            return List.Add(value);
        }

        public void Remove(ViewColumn value)
        {
            List.Remove(value);
        }

        public void Insert(int index, ViewColumn value)
        {
            List.Insert(index, value);
        }

        public bool Contains(ViewColumn value)
        {
            return List.Contains(value);
        }

        public ViewColumn this[int index]
        {
            get
            {
                return this.List[index] as ViewColumn;
            }
        }

        #endregion
    }
}
