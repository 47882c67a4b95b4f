using System.Xml.Serialization;

namespace Common
{
    /// <summary>
    /// Base of every compared database object: a name and its compare state. ToString gives the
    /// name, so an object can be written into a script as it stands.
    /// </summary>
    public class SQLObject
    {
        protected string _name;
        protected ComparedEnum _compared;

        protected SQLObject()
        {
        }

        public SQLObject(string name) : this(name, ComparedEnum.New)
        {
        }

        public SQLObject(string name, ComparedEnum compared)
        {
            _name = name;
            _compared = compared;
        }

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlIgnore]
        public ComparedEnum Compared
        {
            get { return _compared; }
            set { _compared = value; }
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
