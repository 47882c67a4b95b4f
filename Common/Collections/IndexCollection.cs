/*
 * Typed wrapper over the list inherited from CollectionWithEvents that takes and returns only
 * Index values; the indexer is read-only and casts with "as", so an entry of another type reads
 * back as null.
 */
namespace Common.Collections
{
    public class IndexCollection : CollectionWithEvents
    {
        public int Add(Index value)
        {
            return List.Add(value);
        }

        public void Remove(Index value)
        {
            List.Remove(value);
        }

        public void Insert(int index, Index value)
        {
            List.Insert(index, value);
        }

        public bool Contains(Index value)
        {
            return List.Contains(value);
        }

        public Index this[int index]
        {
            get
            {
                return List[index] as Index;
            }
        }
    }
}
