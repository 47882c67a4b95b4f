using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BrameLix
{
    /// <summary>
    /// Project object for DBTyp .NET
    /// </summary>
    [XmlRootAttribute("DBTYPProject", IsNullable = false)]
    public class Project
    {
        /// <summary>
        /// Project file extension.
        /// </summary>
        private const string _extension = ".dby";

        /// <summary>
        /// Serialized as the Name attribute of the DBTYPProject root element.
        /// </summary>
        private string _name;
        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them right away.
        /// </summary>
        private List<ComparisonDefinition> _comparisonDefinitions = new List<ComparisonDefinition>();
        private List<ComparisonDataDefinition> _comparisonDataDefinitions = new List<ComparisonDataDefinition>();
        /// <summary>
        /// Default Ctor
        /// </summary>
        public Project()
        {
            // XmlSerializer needs this public parameterless constructor. The empty name keeps a
            // new project usable before Name is set.
            this._name = "";
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="name">Project name</param>
        public Project(String name)
        {
            this._name = name;
        }

        /// <summary>
        /// Project name property
        /// </summary>
        [XmlAttribute]
        public String Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// List with comparison definitions
        /// </summary>
        public List<ComparisonDefinition> ComparisonDefinitions
        {
            get { return this._comparisonDefinitions; }
            set { this._comparisonDefinitions = value; }
        }

        public List<ComparisonDataDefinition> ComparisonDataDefinitions
        {
            get { return this._comparisonDataDefinitions; }
            set { this._comparisonDataDefinitions = value; }
        }

        /// <summary>
        /// Save project into *.dby file
        /// </summary>
        /// <param name="path">Desired path+name of the project file.</param>
        public void Save(String path)
        {
            // Any serialization error is replaced by a plain Exception with a fixed message, so
            // the caller does not receive the original cause.
            try
            {
                XmlSerialization serializer = new XmlSerialization(typeof(Project));
                serializer.SerializeObject(this, path);
            }
            catch (Exception)
            {
                throw new Exception("Can not save project. Problems in serialization.");
            }
        }
    }
}
