/*
 * Defines the result record that calculations fill with named values and errors, plus small data
 * types and XML helpers used alongside it. Result keeps one name-keyed dictionary per value type.
 * Every AddResult overload funnels into a level-checked upsert that reads
 * AssessmentCase.ResultLevel, so what gets stored depends on that setting at call time.
 * GetFieldNames, GetFieldTypes and GetFieldValues walk the dictionaries in the same fixed order to
 * produce matching lists. XmlObjectSerializer<T> reads and writes any T through XmlSerializer.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Types.PlotData;
namespace VELVETRO.CYVAVIO.Types
{
	[XmlRoot("Results")]
	[Serializable]
	[ProtoContract]
	public class Result
	{
		public Result()
		{
			dResults = new SerializableDictionary<string, double>();
			iResults = new SerializableDictionary<string, int>();
			bResults = new SerializableDictionary<string, bool>();
			sResults = new SerializableDictionary<string, string>();
			Errors = new ErrorList();
		}

		/// <summary>
		/// Protobuf field numbers 1600 to 1604 identify these members in stored data, so they must
		/// not be renumbered. OverwriteList makes deserialization replace the dictionaries that the
		/// constructor already created instead of appending to them.
		/// </summary>
		[ProtoMember(1600, OverwriteList = true)]
		public SerializableDictionary<String, double> dResults { get; set; }

		[ProtoMember(1601, OverwriteList = true)]
		public SerializableDictionary<String, int> iResults { get; set; }

		[ProtoMember(1602, OverwriteList = true)]
		public SerializableDictionary<String, bool> bResults { get; set; }

		[ProtoMember(1603, OverwriteList = true)]
		public SerializableDictionary<String, string> sResults { get; set; }

		[ProtoMember(1604, OverwriteList = true)]
		public ErrorList Errors { get; set; }

		/// <summary>
		/// True only when at least one entry has ErrorLevel.Error; a list holding only other levels
		/// reports false.
		/// </summary>
		public bool HasErrors
		{
			get
			{
				if (Errors.Count > 0)
				{
					foreach (ErrorMessage em in Errors)
					{
						if (em.ErrorLevel == ErrorLevel.Error)
							return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// An entry whose level compares above AssessmentCase.ResultLevel is dropped silently.
		/// Otherwise the value is inserted, or it replaces an existing value of the same name, so
		/// the last write wins. The other three typed overloads follow the same rule, and one name
		/// may exist in several dictionaries at once.
		/// </summary>
		public void AddResult(string name, double value, ResultLevel level)
		{
			if (level> AssessmentCase.ResultLevel)
				return;
			if (dResults.ContainsKey(name))
			{
				dResults[name] = value;
			}
			else
				dResults.Add(name, value);
		}

		public void AddResult(string name, int value, ResultLevel level)
		{
			if (level > AssessmentCase.ResultLevel)
				return;
			if (iResults.ContainsKey(name))
			{
				iResults[name] = value;
			}
			else
				iResults.Add(name, value);
		}

		public void AddResult(string name, bool value, ResultLevel level)
		{
			if (level > AssessmentCase.ResultLevel)
				return;
			if (bResults.ContainsKey(name))
			{
				bResults[name] = value;
			}
			else
				bResults.Add(name, value);
		}

		public void AddResult(string name, string value, ResultLevel level)
		{
			if (level > AssessmentCase.ResultLevel)
				return;
			if (sResults.ContainsKey(name))
			{
				sResults[name] = value;
			}
			else
				sResults.Add(name, value);
		}

		public void AddResult(string name, double value)
		{
			AddResult(name, value, ResultLevel.Normal);
		}

		/// <summary>
		/// name is a String.Format pattern: name "K{0}" with theta 30 stores the value under "K30"
		/// at Normal level.
		/// </summary>
		public void AddResult(string name, double theta, double value)
		{
			AddResult(String.Format(name, theta), value, ResultLevel.Normal);
		}

		/// <summary>
		/// Intermediate values are kept only when the threshold is exactly ResultLevel.Testing, and
		/// kept values still pass the Normal-level check. Non-intermediate calls behave like
		/// AddResult(name, value).
		/// </summary>
		public void AddResult(string name, double value, bool intermediate)
		{
			if (AssessmentCase.ResultLevel != ResultLevel.Testing && intermediate)
				return;
			AddResult(name, value);
		}

		public void AddResult(string name, double theta, double value, bool intermediate)
		{
			if (AssessmentCase.ResultLevel != ResultLevel.Testing && intermediate)
				return;
			AddResult(name, theta, value);
		}

		public void AddResult(string name, int value)
		{
			AddResult(name, value, ResultLevel.Normal);
		}

		public void AddResult(string name, bool value)
		{
			AddResult(name, value, ResultLevel.Normal);
		}

		public void AddResult(string name, string value)
		{
			AddResult(name, value, ResultLevel.Normal);
		}
		
		/// <summary>
		/// Merges the other result's values by name, overwriting matching entries here, in double,
		/// bool, int, string order. Each value goes through the Normal-level check, and the other
		/// result's Errors are not brought over.
		/// </summary>
		public void AddResults(Result result)
		{
			foreach (var kvp in result.dResults)
			{
				AddResult(kvp.Key, kvp.Value);
			}

			foreach (var kvp in result.bResults)
			{
				AddResult(kvp.Key, kvp.Value);
			}

			foreach (var kvp in result.iResults)
			{
				AddResult(kvp.Key, kvp.Value);
			}

			foreach (var kvp in result.sResults)
			{
				AddResult(kvp.Key, kvp.Value);
			}
		}

		/// <summary>
		/// A null error or list is ignored rather than added.
		/// </summary>
		public void AddError(ErrorMessage error)
		{
			if (error == null)
				return;
			Errors.Add(error);
		}

		public void AddErrors(ErrorList errors)
		{
			if (errors == null)
				return;
			Errors.AddRange(errors);
		}

		/// <summary>
		/// Names come out in double, int, bool, string order, the same order GetFieldTypes and
		/// GetFieldValues use. So index i in each list describes one entry, provided the
		/// dictionaries don't change between the calls. Null or empty dictionaries add nothing, and
		/// a name used in two dictionaries appears twice.
		/// </summary>
		public IList<string> GetFieldNames()
		{
			List<string> names = new List<string>();

			if (dResults != null && dResults.Count > 0)
			{
				foreach (var item in dResults)
					names.Add(item.Key);
			}

			if (iResults != null && iResults.Count > 0)
			{
				foreach (var item in iResults)
					names.Add(item.Key);
			}

			if (bResults != null && bResults.Count > 0)
			{
				foreach (var item in bResults)
					names.Add(item.Key);
			}

			if (sResults != null && sResults.Count > 0)
			{
				foreach (var item in sResults)
					names.Add(item.Key);
			}

			return names;
		}

		/// <summary>
		/// Adds one type per entry by count alone; for example, two doubles and one string give
		/// double, double, string.
		/// </summary>
		public IList<Type> GetFieldTypes()
		{
			List<Type> types = new List<Type>();

			if (dResults != null && dResults.Count > 0)
			{
				for (var i = 0; i < dResults.Count; i++)
					types.Add(typeof(double));
			}

			if (iResults != null && iResults.Count > 0)
			{
				for (var i = 0; i < iResults.Count; i++)
					types.Add(typeof(int));
			}

			if (bResults != null && bResults.Count > 0)
			{
				for (var i = 0; i < bResults.Count; i++)
					types.Add(typeof(bool));
			}

			if (sResults != null && sResults.Count > 0)
			{
				for (var i = 0; i < sResults.Count; i++)
					types.Add(typeof(string));
			}

			return types;
		}

		public IList<object> GetFieldValues()
		{
			List<object> values = new List<object>();

			if (dResults != null && dResults.Count > 0)
			{
				foreach (var item in dResults)
					values.Add(item.Value);
			}

			if (iResults != null && iResults.Count > 0)
			{
				foreach (var item in iResults)
					values.Add(item.Value);
			}

			if (bResults != null && bResults.Count > 0)
			{
				foreach (var item in bResults)
					values.Add(item.Value);
			}

			if (sResults != null && sResults.Count > 0)
			{
				foreach (var item in sResults)
					values.Add(item.Value);
			}

			return values;
		}

		/// <summary>
		/// Builds the copy by replaying each entry through AddResult at Normal level, so entries
		/// are dropped if Normal exceeds the current AssessmentCase.ResultLevel. The error entries
		/// are added from this list rather than recreated.
		/// </summary>
		public Result Clone()
		{
			Result result = new Result();

			result.Errors.AddRange(this.Errors);

			if (dResults != null && dResults.Count > 0)
			{
				foreach (var item in dResults)
					result.AddResult(item.Key, this.dResults[item.Key]);
			}

			if (iResults != null && iResults.Count > 0)
			{
				foreach (var item in iResults)
					result.AddResult(item.Key, this.iResults[item.Key]);
			}

			if (bResults != null && bResults.Count > 0)
			{
				foreach (var item in bResults)
					result.AddResult(item.Key, this.bResults[item.Key]);
			}

			if (sResults != null && sResults.Count > 0)
			{
				foreach (var item in sResults)
					result.AddResult(item.Key, this.sResults[item.Key]);
			}

			return result;
		}

		/// <summary>
		/// Empties the errors and all four dictionaries while keeping the same collection
		/// instances.
		/// </summary>
		internal void Clear()
		{
			this.Errors.Clear();
			this.dResults.Clear();
			this.iResults.Clear();
			this.bResults.Clear();
			this.sResults.Clear();
		}
	}

	/// <summary>
	/// A stress/strain pair that XmlSerializer and protobuf can persist under tags 1900 and 1901,
	/// and that reports each real change through the base OnPropertyChanged.
	/// </summary>
	[XmlRoot("StressStrainPoint")]
	[Serializable]
	[ProtoContract]
	public class StressStrainPoint : VELVETRO.CYVAVIO.DataModel.DataObject
	{
		double _Strain;
		double _Stress;
		[ProtoMember(1900)]
		public double Stress
		{
			get { return _Stress; }
			set
			{
				// Skipping equal values avoids notifications for no-op assignments; NaN never
				// equals itself, so assigning NaN notifies every time.
				if (_Stress == value)
					return;
				_Stress = value;
				OnPropertyChanged("Stress");
			}
		}

		[ProtoMember(1901)]
		public double Strain
		{
			get { return _Strain; }
			set
			{
				if (_Strain == value)
					return;
				_Strain = value;
				OnPropertyChanged("Strain");
			}
		}

		/// <summary>
		/// Assigns through the setters, so notifications fire for any value that differs from the
		/// starting zero.
		/// </summary>
		public StressStrainPoint(double stress, double strain)
		{
			this.Stress = stress;
			this.Strain = strain;
		}

		public StressStrainPoint():base()
		{
		}
	}

	/// <summary>
	/// Holds Cycles, DPm and DPb, each raising OnPropertyChanged only on change; unlike
	/// StressStrainPoint, it carries no serialization attributes.
	/// </summary>
	public class CyclicStressData : DataModel.DataObject
	{
		double _DPb;
		double _Cycles;
		double _DPm;

		public double Cycles
		{
			get { return _Cycles; }
			set
			{
				if (_Cycles == value)
					return;
				_Cycles = value;
				OnPropertyChanged("Cycles");
			}
		}

		public double DPm
		{
			get { return _DPm; }
			set
			{
				if (_DPm == value)
					return;
				_DPm = value;
				OnPropertyChanged("DPm");
			}
		}

		public double DPb
		{
			get { return _DPb; }
			set
			{
				if (_DPb == value)
					return;
				_DPb = value;
				OnPropertyChanged("DPb");
			}
		}

	}

	/// <summary>
	/// Orders by ascending Strain and breaks ties by ascending Stress: (strain 0.01, stress 200)
	/// sorts before (0.01, 250), which sorts before (0.02, 100). Equal pairs return 0.
	/// </summary>
	public class SortStrainTheStress : IComparer<StressStrainPoint>
	{
		public int Compare(StressStrainPoint x, StressStrainPoint y)
		{
			if (x.Strain > y.Strain)
				return 1;
			if (x.Strain < y.Strain)
				return -1;
			else
			{
				if (x.Stress > y.Stress)
					return 1;
				if (x.Stress < y.Stress)
					return -1;
				else
					return 0;
			}
		}
	}

	/// <summary>
	/// One row of user-supplied tabular values. SetParameter accepts several spellings per field
	/// and records the canonical name of each field it sets, in first-set order, in a private list
	/// that GetFields returns.
	/// </summary>
	[XmlRoot("UserDefinedTabularPoint")]
	[Serializable]
	[ProtoContract]
	public class UserDefinedTabularDataPoint
	{
		private List<string> _fields;
		/// <summary>
		/// Creates the list on first use, so callers never get null. Only SetParameter adds to it,
		/// so assigning the properties directly records nothing.
		/// </summary>
		public List<string> GetFields()
		{
			if (_fields == null)
			{
				_fields = new List<string>();
			}
			return _fields;
		}
		
		/// <summary>
		/// Text that double.TryParse rejects under the current culture is ignored with no error;
		/// parsed numbers go to the numeric overload.
		/// </summary>
		public void SetParameter(string parameter, string value)
		{
			double val = 0.0;
			if (double.TryParse(value, out val))
			{
				SetParameter(parameter, val);
			}
			return;
		}

		public void SetParameter(string parameter, double value)
		{
			if (_fields == null)
			{
				_fields = new List<string>();
			}
			// Matching trims and lowercases the name, so "A/C ", "a\c" and "a over c" all set
			// a_over_c and record "a/c". Recorded names keep their canonical case, such as "B" or
			// "KIP".
			switch (parameter.Trim().ToLower())
			{
				case "a":
					if (!_fields.Contains("a")) { _fields.Add("a"); }
					this.a = value;
					break;
				// Doubled inputs are halved: "2a" with 10 stores a = 5 and records "a", the same
				// as passing "a" with 5.
				case "2a":
					if (!_fields.Contains("a")) { _fields.Add("a"); }
					this.a = value / 2.0;
					break;
				case "c":
					if (!_fields.Contains("c")) { _fields.Add("c"); }
					this.c = value;
					break;
				case "2c":
					if (!_fields.Contains("c")) { _fields.Add("c"); }
					this.c = value / 2.0;
					break;
				case "p":
					if (!_fields.Contains("p")) { _fields.Add("p"); }
					this.p = value;
					break;
				case "b":
					if (!_fields.Contains("B")) { _fields.Add("B"); }
					this.B = value;
					break;
				case "w":
					if (!_fields.Contains("W")) { _fields.Add("W"); }
					this.W = value;
					break;
				case "a/c":
				case "a\\c":
				case "a over c":
					if (!_fields.Contains("a/c")) { _fields.Add("a/c"); }
					this.a_over_c = value;
					break;
				case "a/b":
				case "a\\b":
				case "a over b":
					if (!_fields.Contains("a/B")) { _fields.Add("a/B"); }
					this.a_over_B = value;
					break;
				case "c/w":
				case "c\\w":
				case "c over w":
					if (!_fields.Contains("c/W")) { _fields.Add("c/W"); }
					this.c_over_W = value;
					break;
				case "rm":
					if (!_fields.Contains("Rm")) { _fields.Add("Rm"); }
					this.Rm = value;
					break;
				case "b/w":
				case "b\\w":
				case "b over w":
					if (!_fields.Contains("B/W")) { _fields.Add("B/W"); }
					this.B_over_W = value;
					break;
				case "kip":
				case "k1p":
					if (!_fields.Contains("KIP")) { _fields.Add("KIP"); }
					this.KIP = value;
					break;
				case "kis":
				case "k1s":
					if (!_fields.Contains("KIS")) { _fields.Add("KIS"); }
					this.KIS = value;
					break;
				case "refstress":
				case "sref":
					if (!_fields.Contains("RefStress")) { _fields.Add("RefStress"); }
					this.RefStress = value;
					break;
				// Unknown names throw NotImplementedException rather than being ignored.
				default:
					throw new NotImplementedException(string.Format("{0} not in the available list", parameter));
			}
		}

		/// <summary>
		/// Accepts the same aliases as SetParameter except "2a" and "2c", which throw here; a field
		/// that was never set returns its default of 0.
		/// </summary>
		public double GetParameter(string parameter)
		{
			double retval = 0.0;
			switch (parameter.Trim().ToLower())
			{
				case "a":
					retval = a; break;
				case "c":
					retval = c; break;
				case "p":
					retval = p; break;
				case "b":
					retval = B; break;
				case "w":
					retval = W; break;
				case "a/c":
				case "a\\c":
				case "a over c":
					retval = a_over_c; break;
				case "a/b":
				case "a\\b":
				case "a over b":
					retval = a_over_B; break;
				case "c/w":
				case "c\\w":
				case "c over w":
					retval = c_over_W; break;
				case "rm":
					retval = Rm; break;
				case "b/w":
				case "b\\w":
				case "b over w":
					retval = B_over_W; break;
				case "kip":
				case "k1p":
					retval = KIP; break;
				case "kis":
				case "k1s":
					retval = KIS; break;
				case "refstress":
				case "sref":
					retval = RefStress; break;
				default:
					throw new NotImplementedException(string.Format("{0} not in the available list", parameter));
			}
			return retval;
		}

		/// <summary>
		/// Shows only a, a_over_c, KIP and KIS, separated by tabs.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}\t{1}\t{2}\t{3}", this.a, this.a_over_c, this.KIP, this.KIS);
		}

		public double a { get; set; }
		public double c { get; set; }
		public double p { get; set; }
		public double B { get; set; }
		public double W { get; set; }
		public double a_over_c { get; set; }
		public double a_over_B { get; set; }
		public double c_over_W { get; set; }
		public double Rm { get; set; }
		public double B_over_W { get; set; }
		public double KIP { get; set; }
		public double KIS { get; set; }
		public double RefStress { get; set; }

	}

	/// <summary>
	/// Static XML helpers for any T that XmlSerializer handles. Every read ends in DoStreamRead and
	/// every write in DoStreamWrite, and each builds a new XmlSerializer for typeof(T).
	/// </summary>
	public class XmlObjectSerializer<T>
	{
		/// <summary>
		/// Reads an object from an XML string
		/// </summary>
		/// <param name="strXML">The XML data from stream.</param>
		/// <returns></returns>
		public static T ReadFromXml(string strXML)
		{
			using (System.IO.TextReader reader = new System.IO.StringReader(strXML))
			{
				return DoStreamRead(reader);
			}
		}

		/// <summary>
		/// Reads an object from an XML document at a URI
		/// </summary>
		/// <param name="uri">The location of the XML data.</param>
		/// <returns></returns>
		public static T ReadFromUri(string uri)
		{
			using (var webclient = new System.Net.WebClient())
			{
				using (System.IO.Stream stream = webclient.OpenRead(uri))
				{
					return ReadFromStream(stream);
				}
			}
		}

		/// <summary>
		/// Reads an object from an XML file
		/// </summary>
		/// <param name="strFilename">XML file.</param>
		/// <returns></returns>
		public static T ReadFromFile(string strFilename)
		{
			using (System.IO.Stream stream = new System.IO.FileStream(strFilename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
			{
				return ReadFromStream(stream);
			}
		}

		/// <summary>
		/// Reads an object from a data stream.
		/// </summary>
		/// <param name="stream">The data stream.</param>
		/// <returns>The object in the stream.</returns>
		public static T ReadFromStream(System.IO.Stream stream)
		{
			// Disposing the StreamReader also closes the caller's stream, so that stream cannot be
			// used afterwards.
			using (System.IO.TextReader sr = new System.IO.StreamReader(stream))
			{
				return DoStreamRead(sr);
			}
		}

		/// <summary>
		/// Failures are written to Trace and rethrown with the original stack, so callers still get
		/// the exception.
		/// </summary>
		protected static T DoStreamRead(System.IO.TextReader reader)
		{
			System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
			try
			{
				T returnObject = (T)serializer.Deserialize(reader);
				return returnObject;
			}

			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				throw;
			}
		}

		/// <summary>
		/// Save object data to a XML.
		/// </summary>
		/// <param name="obj">The object to serialize.</param>
		/// <param name="strXML">Where to store the resulting XML data.</param>
		public static void WriteToXml(T obj, ref string strXML)
		{
			// Serializes into a memory buffer, rewinds it, then reads the whole buffer back as
			// text into strXML.
			using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
			{
				using (System.IO.TextWriter context = new System.IO.StreamWriter(stream))
				{
					DoStreamWrite(obj, context);
					stream.Seek(0, System.IO.SeekOrigin.Begin);
					using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
						strXML = reader.ReadToEnd();
				}
			}
		}

		/// <summary>
		/// Writes an object to a data stream
		/// </summary>
		/// <param name="obj">The object to save.</param>
		/// <param name="stream">The data stream.</param>
		public static void WriteToStream(T obj, System.IO.Stream stream)
		{
			// Serializes twice: first to a string whose length sizes the stream, then straight
			// into the stream. Disposing the writer closes that stream.
			string xml = "";
			WriteToXml(obj, ref xml);
			stream.SetLength(xml.Length);
			using (System.IO.TextWriter writer = new System.IO.StreamWriter(stream))
				DoStreamWrite(obj, writer);
		}

		/// <summary>
		/// Save object data to a XML file.
		/// </summary>
		/// <param name="obj">The object to serialize.</param>
		/// <param name="strFilename">Specifies the file path where the data is to be saved.</param>
		public static void WriteToFile(T obj, string strFilename)
		{
			// StreamWriter creates the file or overwrites an existing one.
			using (System.IO.TextWriter context = new System.IO.StreamWriter(strFilename))
			{
				DoStreamWrite(obj, context);
			}
		}

		protected static void DoStreamWrite(T obj, System.IO.TextWriter writer)
		{
			// Declares the xsd and xsi prefixes for the standard XML Schema namespaces in the
			// output.
			System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
			ns.Add("xsd", "http://www.w3.org/2001/XMLSchema");
			ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");

			System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
			try
			{
				serializer.Serialize(writer, obj, ns);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				throw;
			}
		}
	}
}
