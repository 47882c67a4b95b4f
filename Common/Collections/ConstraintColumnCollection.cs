/*
 * Typed wrapper over the List inherited from CollectionWithEvents for ConstraintColumn items. Add,
 * Remove, Insert and Contains forward straight to List, and the read-only indexer casts with as,
 * so an entry of another type reads back as null.
 */
using System;
using System.Collections.Generic;

namespace Common.Collections
{
    public class ConstraintColumnCollection : CollectionWithEvents
    {
        public ConstraintColumnCollection()
        {
        }

        public int Add(ConstraintColumn value)
        {
            return List.Add(value);
        }

        public void Remove(ConstraintColumn value)
        {
            List.Remove(value);
        }

        public void Insert(int index, ConstraintColumn value)
        {
            List.Insert(index, value);
        }

        public bool Contains(ConstraintColumn value)
        {
            return (List.Contains(value));
        }

        public ConstraintColumn this[int index]
        {
            get
            {
                return List[index] as ConstraintColumn;
            }
        }
    }
}
