/*
 * Typed wrapper that keeps StoredProcedure items in the inherited List and offers add, remove,
 * insert, contains and a read-only indexer over it.
 */
using System;
using Common;
using System.Collections.Generic;

namespace Common.Collections
{
    public class StoredProcedureCollection : CollectionWithEvents
    {
        public StoredProcedureCollection() { }



        public int Add(StoredProcedure value)
        {
            return (List.Add(value));
        }

        public void Remove(StoredProcedure value)
        {
            List.Remove(value);
        }

        public void Insert(int index, StoredProcedure value)
        {
            List.Insert(index, value);
        }

        public bool Contains(StoredProcedure value)
        {
            return (List.Contains(value));
        }

        public StoredProcedure this[int index]
        {
            get
            {
                // The as cast gives null, rather than throwing, when the slot holds an object that
                // is not a StoredProcedure.
                return List[index] as StoredProcedure;
            }
        }
    }
}
