// Stand-in for the DeployLX Licensing v5 runtime (commercial, not to be had here): the named values
// of a licence, as the 004 plug-in reads them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace DeployLX.Licensing.v5.Model
{
	/// <summary>Named values of a licence, read from XML as &lt;Value name="..."&gt;text&lt;/Value&gt; elements.</summary>
	[Serializable]
	public class LicenseValuesDictionary : IEnumerable
	{
		private const string ValueElement = "Value";
		private const string NameAttribute = "name";
		private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

		public string this[string name]
		{
			get { return _values.TryGetValue(name, out string value) ? value : null; }
		}

		/// <summary>Reads the values of the element at the reader, over those already held.</summary>
		public void ReadFromXml(XmlReader reader)
		{
			reader.MoveToContent();
			if (reader.IsEmptyElement)
			{
				reader.Read();
				return;
			}

			reader.Read();
			while (reader.IsStartElement())
			{
				if (reader.LocalName == ValueElement)
				{
					string name = reader.GetAttribute(NameAttribute);
					_values[name] = reader.ReadElementContentAsString();
				}
				else
					reader.Skip();
			}
			reader.Read();
		}

		public IEnumerator GetEnumerator()
		{
			foreach (KeyValuePair<string, string> pair in _values)
				yield return new DictionaryEntry(pair.Key, pair.Value);
		}
	}
}
