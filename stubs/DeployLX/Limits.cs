// Stand-in for the DeployLX Licensing v5 runtime (commercial, not to be had here): the limits of a
// licence and their XML, as the 004 plug-in uses them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using DeployLX.Licensing.Nlm.v5;

namespace DeployLX.Licensing.v5
{
	/// <summary>
	/// One rule of a licence, with child limits. Saved as a &lt;Limit type="QualifiedTypeName"&gt;
	/// element; the type is found again among the loaded limit classes by that name.
	/// </summary>
	[Serializable]
	public abstract class Limit
	{
		private const string TypeAttribute = "type";
		private const string NameAttribute = "name";
		private static Dictionary<string, Type> _types;
		private string _name;

		public LimitCollection Limits { get; } = new LimitCollection();

		/// <summary>True for a limit read from XML: its settings can't be changed.</summary>
		public bool IsReadOnly { get; private set; }

		public virtual string Name
		{
			get { return _name; }
			set
			{
				AssertNotReadOnly();
				_name = value;
				OnChanged(nameof(Name));
			}
		}

		public abstract string Description { get; }

		public virtual string QualifiedTypeName
		{
			get { return GetType().FullName; }
		}

		[field: NonSerialized]
		public event PropertyChangedEventHandler Changed;

		/// <summary>Valid when every child limit is valid; otherwise the first child's result.</summary>
		public virtual ValidationResult Validate(SecureLicenseContext context)
		{
			foreach (Limit limit in Limits)
			{
				ValidationResult result = limit.Validate(context);
				if (result != ValidationResult.Valid)
					return result;
			}
			return ValidationResult.Valid;
		}

		/// <summary>Writes this limit as one element, its child limits inside.</summary>
		public void Save(XmlWriter writer, LicenseSaveType signing)
		{
			writer.WriteStartElement(StringTable.Limit);
			writer.WriteAttributeString(TypeAttribute, QualifiedTypeName);
			if (_name != null)
				writer.WriteAttributeString(NameAttribute, _name);
			WriteToXml(writer, signing);
			WriteChildLimitsToXml(writer, signing);
			writer.WriteEndElement();
		}

		/// <summary>Reads the limit element at the reader; null when the limit fails to read.</summary>
		public static Limit Load(XmlReader reader)
		{
			reader.MoveToContent();
			string typeName = reader.GetAttribute(TypeAttribute);
			if (!LimitTypes(false).TryGetValue(typeName ?? string.Empty, out Type type)
				&& !LimitTypes(true).TryGetValue(typeName ?? string.Empty, out type))
				throw new SecureLicenseException(TypeAttribute, null, ErrorSeverity.Low, typeName);

			Limit limit = (Limit)Activator.CreateInstance(type);
			limit._name = reader.GetAttribute(NameAttribute);
			if (!limit.ReadFromXml(reader))
				return null;
			limit.IsReadOnly = true;
			return limit;
		}

		protected void AssertNotReadOnly()
		{
			if (IsReadOnly)
				throw new SecureLicenseException(nameof(IsReadOnly), null, ErrorSeverity.Low, Name);
		}

		protected void OnChanged(string property)
		{
			Changed?.Invoke(this, new PropertyChangedEventArgs(property));
		}

		/// <summary>Writes the attributes (then any content of its own) of this limit.</summary>
		protected abstract bool WriteToXml(XmlWriter writer, LicenseSaveType signing);

		protected virtual bool WriteChildLimitsToXml(XmlWriter writer, LicenseSaveType signing)
		{
			foreach (Limit limit in Limits)
				limit.Save(writer, signing);
			return true;
		}

		/// <summary>Reads this limit's element from its start to past its end.</summary>
		protected abstract bool ReadFromXml(XmlReader reader);

		/// <summary>Reads the child limits up to and past the end of this limit's element.</summary>
		protected bool ReadChildLimits(XmlReader reader)
		{
			if (reader.IsEmptyElement)
			{
				reader.Read();
				return true;
			}

			reader.Read();
			while (!reader.EOF)
			{
				if (reader.IsStartElement())
				{
					if (reader.LocalName != StringTable.Limit)
						reader.Skip();
					else if (!ReadChildLimit(reader))
						return false;
				}
				else
				{
					reader.Read();
					break;
				}
			}
			return true;
		}

		/// <summary>Reads the child limit element at the reader and adds it.</summary>
		protected bool ReadChildLimit(XmlReader reader)
		{
			Limit limit = Load(reader);
			if (limit == null)
				return false;
			Limits.Add(limit);
			return true;
		}

		/// <summary>The limit classes of the loaded assemblies by their QualifiedTypeName, looked for again when <paramref name="rescan"/>.</summary>
		private static Dictionary<string, Type> LimitTypes(bool rescan)
		{
			if (_types != null && !rescan)
				return _types;

			var types = new Dictionary<string, Type>();
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] found;
				try
				{
					found = assembly.GetTypes();
				}
				catch (System.Reflection.ReflectionTypeLoadException ex)
				{
					found = ex.Types.Where(t => t != null).ToArray();
				}
				foreach (Type type in found)
				{
					if (type.IsAbstract || !type.IsSubclassOf(typeof(Limit)) || type.GetConstructor(Type.EmptyTypes) == null)
						continue;
					types[((Limit)Activator.CreateInstance(type)).QualifiedTypeName] = type;
				}
			}
			return _types = types;
		}
	}

	/// <summary>A limit that resets the limits below it.</summary>
	[Serializable]
	public abstract class ResetLimit : Limit
	{
		protected ResetLimit()
		{
		}
	}

	public enum UseLimitType
	{
		EntireLifetime
	}

	/// <summary>Counts uses against a number of allowed uses.</summary>
	[Serializable]
	public class UseLimit : Limit, IResettable, IExtendableLimit
	{
		private int _uses;
		private int _used;

		public override string Description
		{
			get { return nameof(UseLimit); }
		}

		public int Uses
		{
			get { return _uses; }
			set
			{
				AssertNotReadOnly();
				_uses = value;
				OnChanged(nameof(Uses));
			}
		}

		public UseLimitType UseLimitType { get; set; }
		public bool AutoUseOnValidate { get; set; }
		public bool CanExtend { get; set; }
		public bool CanExtendByCode { get; set; }

		/// <summary>Counts a use when AutoUseOnValidate; refuses once more uses are made than allowed.</summary>
		public override ValidationResult Validate(SecureLicenseContext context)
		{
			if (AutoUseOnValidate)
				_used++;
			if (_used > _uses)
				return context.ReportError(nameof(Uses), this);
			return base.Validate(context);
		}

		/// <summary>Sets the count of uses made.</summary>
		public void Reset(SecureLicenseContext context, int value)
		{
			_used = value;
		}

		protected override bool WriteToXml(XmlWriter writer, LicenseSaveType signing)
		{
			writer.WriteAttributeString(nameof(Uses), XmlConvert.ToString(_uses));
			writer.WriteAttributeString(nameof(UseLimitType), UseLimitType.ToString());
			writer.WriteAttributeString(nameof(AutoUseOnValidate), XmlConvert.ToString(AutoUseOnValidate));
			writer.WriteAttributeString(nameof(CanExtend), XmlConvert.ToString(CanExtend));
			writer.WriteAttributeString(nameof(CanExtendByCode), XmlConvert.ToString(CanExtendByCode));
			return true;
		}

		protected override bool ReadFromXml(XmlReader reader)
		{
			_uses = XmlConvert.ToInt32(reader.GetAttribute(nameof(Uses)));
			UseLimitType = (UseLimitType)Enum.Parse(typeof(UseLimitType), reader.GetAttribute(nameof(UseLimitType)));
			AutoUseOnValidate = XmlConvert.ToBoolean(reader.GetAttribute(nameof(AutoUseOnValidate)));
			CanExtend = XmlConvert.ToBoolean(reader.GetAttribute(nameof(CanExtend)));
			CanExtendByCode = XmlConvert.ToBoolean(reader.GetAttribute(nameof(CanExtendByCode)));
			return ReadChildLimits(reader);
		}
	}

	/// <summary>The child limits of a limit or licence.</summary>
	[Serializable]
	public class LimitCollection : IEnumerable
	{
		private readonly List<Limit> _limits = new List<Limit>();

		/// <summary>The first limit of that name, or null.</summary>
		public Limit this[string name]
		{
			get { return _limits.FirstOrDefault(l => l.Name == name); }
		}

		public void Add(Limit limit)
		{
			_limits.Add(limit);
		}

		/// <summary>The first limit of that type (or derived), searching below each limit too when <paramref name="recursive"/>.</summary>
		public Limit FindLimitByType(Type type, bool recursive)
		{
			foreach (Limit limit in _limits)
			{
				if (type.IsInstanceOfType(limit))
					return limit;
				Limit found = recursive ? limit.Limits.FindLimitByType(type, true) : null;
				if (found != null)
					return found;
			}
			return null;
		}

		public IEnumerator GetEnumerator()
		{
			return _limits.GetEnumerator();
		}
	}
}
