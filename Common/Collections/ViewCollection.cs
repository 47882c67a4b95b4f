/*
 * Same typed-wrapper pattern as the table collection, here for View objects, with each member
 * forwarding straight to the inherited List.
 */
using System;
using System.Collections.Generic;

namespace Common.Collections
{
    public class ViewCollection : CollectionWithEvents
    {
        #region IList
        public int Add(View value)
        {
            return List.Add(value);
        }

        public void Remove(View value)
        {
            List.Remove(value);
        }

        public void Insert(int index, View value)
        {
            List.Insert(index, value);
        }

        public bool Contains(View value)
        {
            return List.Contains(value);
        }

        public View this[int index]
        {
            get
            {
                // An element that is not a View comes back as null instead of raising a cast
                // error.
                return this.List[index] as View;
            }
        }

        #endregion
    }
}
