/*
 * Typed wrapper over the List inherited from CollectionWithEvents that takes and returns
 * Constraint objects. Add passes on the int from List.Add, and the read-only indexer casts with
 * as, so an entry that is not a Constraint reads back as null.
 */
using System;
using System.Collections.Generic;

namespace Common.Collections
{
    public class ConstraintCollection : CollectionWithEvents
    {
        public ConstraintCollection()
        {
        }

        public int Add(Constraint value)
        {
            return List.Add(value);
        }

        public void Remove(Constraint value)
        {
            List.Remove(value);
        }

        public void Insert(int index, Constraint value)
        {
            List.Insert(index, value);
        }

        public bool Contains(Constraint value)
        {
            return (List.Contains(value));
        }

        public Constraint this[int index]
        {
            get
            {
                return List[index] as Constraint;
            }
        }
    }

}
