using System.Configuration;

namespace MideNor
{
	/// <summary>
	/// The project entries of the "ConfigProject" element, each keyed by its name.
	/// </summary>
	public class ConfigProjectCollection : ConfigurationElementCollection
	{
		protected override ConfigurationElement CreateNewElement()
		{
			return new ConfigProjectElement();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			return ((ConfigProjectElement)element).Name;
		}
	}

	public class ConfigProjectElement : ConfigurationElement
	{
		[ConfigurationProperty("name", IsKey = true, IsRequired = true)]
		public string Name
		{
			get { return (string)base["name"]; }
		}
	}
}
