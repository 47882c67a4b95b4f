/*
 * Exposes the ConfigProject element of a configuration section as a typed collection.
 */
using System.Configuration;

namespace MideNor
{
	public class ConfigProjectSection : ConfigurationSection
	{
		[ConfigurationProperty("ConfigProject")]
		public ConfigProjectCollection ConfigProjectItems
		{
			get
			{
				return ((ConfigProjectCollection)(base["ConfigProject"]));
			}
		}
	}
}
