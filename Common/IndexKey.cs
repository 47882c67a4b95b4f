/*
 * Declares a named index-key schema object whose comparison state defaults to New unless given
 * explicitly.
 */
namespace Common
{
    public class IndexKey : SQLObject
    {
        private IndexKey() { }

        public IndexKey(string name)
            : this(name, ComparedEnum.New)
        {
        }

        public IndexKey(string name, ComparedEnum compared)
            : base(name, compared)
        {
        }
    }
}
