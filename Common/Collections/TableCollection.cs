/*
 * Typed wrapper over the inherited List store that accepts and returns Table objects, giving
 * callers compile-time typing while storage and any behaviour of CollectionWithEvents stay in the
 * base class.
 */
using System;
using System.Collections.Generic;

namespace Common.Collections
{
    public class TableCollection : CollectionWithEvents
    {

        public TableCollection()
        {
        }
        #region IList
        public int Add(Table value)
        {
            return List.Add(value);
        }        

        public void Remove(Table value)
        {
            List.Remove(value);
        }

        public void Insert(int index, Table value)
        {
            List.Insert(index, value);
        }

        public bool Contains(Table value)
        {
            return List.Contains(value);
        }

        public Table this[int index]
        {
            get 
            {
                // The as cast yields null instead of throwing if the stored item is not a Table.
                return this.List[index] as Table;
            }
        }

        #endregion
    }
}
