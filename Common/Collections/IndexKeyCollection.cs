/*
 * Typed list of IndexKey values built on CollectionWithEvents. Index holds one per index, and its
 * script builders read the keys in stored order, so the position given to Insert decides column
 * order in the generated statement.
 */
namespace Common.Collections
{
    public class IndexKeyCollection : CollectionWithEvents
    {
        public int Add(IndexKey value)
        {
            return List.Add(value);
        }

        public void Remove(IndexKey value)
        {
            List.Remove(value);
        }

        public void Insert(int index, IndexKey value)
        {
            List.Insert(index, value);
        }

        public bool Contains(IndexKey value)
        {
            return List.Contains(value);
        }

        public IndexKey this[int index]
        {
            get
            {
                return List[index] as IndexKey;
            }
        }
    }
}
