/*
 * Turns a converter's XML dataset description into an object model keyed by propRef strings.
 * SetDataset splits the x.y.z dataset version and the V number, then reads three sources in order:
 * the converter specifics file for the type's prefix, free units and quick setup; the
 * version-specific dataset file, which becomes converters, groups and single value, double value
 * and single-choice objects; and the hardware options file. It then links groups to option groups
 * and builds a sorted index of all objects. Objects never store database values: their
 * DatabaseValue properties raise the decoder's get and set events with their propRef, and the host
 * supplies and stores the text. The public lookups (GetGdcObject, defaults, descriptions, object
 * lists) parse propRefs of the form prefix + subnr + "_" + objectnr + "_" + sequence, and need a
 * SetDataset call that returned true.
 */
using Renvirio.Common.Ui.ErrorHandling;
using Renvirio.Jaldeto.Common.Bu.Configuration;
using Renvirio.Common.Bu.DraneVo;
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using System.Data;
using System.Xml.Schema;

namespace Renvirio.Jaldeto.Common.Bu.Gdc
{

	/// <summary>
	/// Holds the state of one loaded dataset: the version parts, the V number fields, the converter
	/// specifics, the object model and the index table. Instances share only the static lastError.
	/// </summary>
	public class Decoder
	{
		//============================================================================================================= GdcXmlFileName ----//
		public string GdcXmlFileName
		{
			// The dataset file name built by the last SetDataset that reached that step; it stays
			// empty until then.
			get
			{
				return gdcXmlFileName;
			}
		}

		private ErrorHandler errHandler;
		/// <summary>
		/// A reader for the "GdcDecoder" section; the constructor uses it only to resolve the
		/// common GdcPath.
		/// </summary>
		private Configuration.Reader config;

		//============================================================================================================= ObjectValueEventArgs ----//
		public class ObjectValueEventArgs : EventArgs
		{
			private string gdcObjectPropRef = "";
			private string gdcObjectValue = "";

			/// <summary>
			/// The constructor is internal, so only this assembly creates these args. propRef is
			/// fixed once set, while a handler can rewrite the value through the GdcObjectValue
			/// setter.
			/// </summary>
			internal ObjectValueEventArgs(string gdcObjectPropRef, string value)
			{
				this.gdcObjectPropRef = gdcObjectPropRef;
				gdcObjectValue = value;
			}

			public string GdcObjectPropRef
			{
				get
				{
					return gdcObjectPropRef;
				}
			}

			public string GdcObjectValue
			{
				get
				{
					return gdcObjectValue;
				}
				// Get handlers write the looked-up database value here, and the raising code reads
				// it back after the event returns.
				set
				{
					gdcObjectValue = value;
				}
			}
		}
		/// <summary>
		/// Raised synchronously by the DatabaseValue getters of value and choice objects. A handler
		/// looks up e.GdcObjectPropRef and stores the result in e.GdcObjectValue. The event is
		/// invoked without a null check, so a subscriber must be attached before any database value
		/// is read.
		/// </summary>
		public event GdcObjectValue_GetValue GdcObjectValueGetValue;
		public delegate void GdcObjectValue_GetValue(Decoder sender,
			ObjectValueEventArgs e);
		/// <summary>
		/// Raised by the DatabaseValue setters with the propRef and the new text. A subscriber must
		/// be attached before any value is written, since the event is invoked without a null
		/// check.
		/// </summary>
		public event GdcObjectValue_SetValue GdcObjectValueSetValue;
		public delegate void GdcObjectValue_SetValue(Decoder sender,
			ObjectValueEventArgs e);

		/// <summary>
		/// The full V number from the last SetDataset. Characters 0 to 3 give vNumberType, and
		/// characters 14, 15 and 16 give the f10, f11 and f12 feature codes.
		/// </summary>
		private string vNumber = "";
		private string dataSetVersion = "";
		/// <summary>
		/// The parts of dataSetVersion split at its dots. X alone decides
		/// IsDatasetVersionCompatible.
		/// </summary>
		private string gdcVersionX = "";
		private string gdcVersionY = "";
		private string gdcVersionZ = "";
		private string vNumberType = "";
		/// <summary>
		/// _subType1 keeps the caller-supplied subtype, so that later calls to GetGdcUserInterface,
		/// such as the one in IsProfibus, apply the same override. _subType2 is set to "0" once a V
		/// number is parsed.
		/// </summary>
		private string _subType1 = "";
		private string _subType2 = "";
		private string gdcXmlFileName = "";
		/// <summary>
		/// The constructor replaces this value with the configured GdcPath. Every file name is
		/// appended directly to the path, so the path must end with a path separator.
		/// </summary>
		private string filePath = @"c:\NETProjects\Renvirio\Jaldeto\common\bu\gdc\decoder\";
		private XmlGdcConverterSpecifics xmlGdcConverterSpecifics = null;
		private XmlGdcHardwareOptions xmlGdcHardwareOptions = null;
		/// <summary>
		/// A copy of ConverterSpecifics.Prefix taken once that file parses. All propRef building
		/// and parsing helpers depend on it.
		/// </summary>
		private string gdcObjectPrefix = "";
		private XmlGdcConverterComposite gdcConverterComposite = null;
		private XmlGdcUnitObjectList gdcUnitObjectList = null;

		/// <summary>
		/// The index of every parsed object: one row per XmlGdcObject, holding its propRef part,
		/// whether it came from a full list, and its group and object positions. The columns are
		/// added without a type, so the DataTable stores each value as a string.
		/// </summary>
		private System.Data.DataTable dtGdcObjects;
		/// <summary>
		/// A sorted view over dtGdcObjects, built at the end of a successful SetDataset.
		/// GetGdcObject cannot be used before the view exists.
		/// </summary>
		private DataView dvGdcObjects;

		/// <summary>
		/// The name of the last dataset file that parsed without error. ParseXmlFile uses it to
		/// skip reparsing the same file.
		/// </summary>
		private string lastPastGdcXmlFile = "";

		/// <summary>
		/// Static, so every Decoder instance, and the static GetGdcUserInterface, read and
		/// overwrite the same message.
		/// </summary>
		private static string lastError = "";

		public Decoder()
		{
			// The error handler is a shared singleton. The column order added below must match the
			// order of values in the row array of AddObjectToTable.
			errHandler = ErrorHandler.GetInstance();
			config = new Configuration.Reader("GdcDecoder");
			filePath = config.GetCommonPath("GdcPath");

			dtGdcObjects = new System.Data.DataTable("GdcObjects");
			dtGdcObjects.Columns.Add("propRef");
			dtGdcObjects.Columns.Add("fullList");
			dtGdcObjects.Columns.Add("groupIndx");
			dtGdcObjects.Columns.Add("objectIndx");
		}

		//============================================================================================================= LastError ----//
		public string LastError
		{
			// Returns the static message, which another Decoder instance may have written.
			get
			{
				return lastError;
			}
		}
		//============================================================================================================= IsDatasetVersionCompatible ----//
		public bool IsDatasetVersionCompatible(string converterDatasetVersion)
		{
			// Compatibility means only that the text before the first dot of
			// converterDatasetVersion equals the X part of the loaded dataSetVersion. For example,
			// "3.1.0" against a loaded "3.4.2" gives true. The argument must contain a dot: with
			// none, IndexOf gives -1 and Substring(0, -1) throws ArgumentOutOfRangeException.
			// Before SetDataset runs, gdcVersionX is empty.
			bool retVal;
			int firstDotPos = converterDatasetVersion.IndexOf('.');
			string epromDatasetVersion = converterDatasetVersion.Substring(0, firstDotPos);

			if (gdcVersionX.Equals(epromDatasetVersion))
			{
				retVal = true;
			}
			else
			{
				retVal = false;
			}

			return retVal;
		}
		
		//============================================================================================================= AddObjectToTable ----//
		internal void AddObjectToTable(string propRefPart, bool userInfoList, int groupIndx, int objectIndx)
		{
			// The fullList column gets the inverse of userInfoList, so a true row marks an object
			// parsed from a _FULLLIST converter. The values are boxed here but stored as strings,
			// which is why GetGdcObject parses them back.
			object[] row ={ propRefPart, !userInfoList, groupIndx, objectIndx };
			dtGdcObjects.Rows.Add(row);
		}
		//============================================================================================================= SetDataset ----//
		public bool SetDataset(string vNumber, string dataSetVersion,
			string subType1)
		{
			// Each step runs only if every earlier step succeeded: retVal accumulates with &=, and
			// any failure skips the rest. The order matters. The converter specifics file supplies
			// the prefix that XmlGdcObject constructors read through ConverterSpecifics while the
			// dataset file is parsed. The hardware options are then linked to groups that the
			// dataset file created.
			bool retVal = true;
			// Stored before parsing, so that GetGdcUserInterface, both here and in IsProfibus,
			// returns this value instead of deriving one from the V number whenever it is
			// non-empty.
			_subType1 = subType1;

			try
			{
				// Clears the shared static message; the steps below refill it on failure.
				lastError = "";
				this.vNumber = vNumber;
				this.dataSetVersion = dataSetVersion;
				bool sameAsPreviousFile = false;

				//============================================================================================================= Parse vNumber; get gdcVersion; get filename by parsing currentVNumber string, parse dataSetVersion string ----//
				if (this.dataSetVersion.Length >= 5)
				{
					// For example, "2.10.3" has dots at positions 1 and 4, giving X="2", Y="10"
					// and Z="3". Five characters is the shortest x.y.z form. A shorter or dotless
					// string fails with a message, but the V number block below still runs.
					int firstDotPos = this.dataSetVersion.IndexOf('.');
					int secondDotPos = this.dataSetVersion.IndexOf('.', firstDotPos + 1);
					if (firstDotPos < 0 || secondDotPos < 0)
					{
						lastError = "dataSetVersion should have format x.y.z";
						retVal = false;
					}
					else
					{
						gdcVersionX = this.dataSetVersion.Substring(0, firstDotPos);
						gdcVersionY = this.dataSetVersion.Substring(firstDotPos + 1, secondDotPos - firstDotPos - 1);
						gdcVersionZ = this.dataSetVersion.Substring(secondDotPos + 1);
					}
				}
				else
				{
					lastError = "dataSetVersion should have length of at least 5 positions";
					retVal = false;
				}

				// parse vNumber
				if (this.vNumber.Length >= 17)
				{
					// The first four characters are the type. It selects entries in every XML file
					// and forms the start of the dataset file name.
					vNumberType = this.vNumber.Substring(0, 4);

					// Characters 14, 15 and 16 are the f10, f11 and f12 feature codes. Passing the
					// subType1 parameter as the out argument overwrites it with the resolved
					// subtype, which goes into the file name below; the caller's original value
					// survives in _subType1.
					string f10 = this.vNumber.Substring(14, 1);
					string f11 = this.vNumber.Substring(15, 1);
					string f12 = this.vNumber.Substring(16, 1);
					retVal &= GetGdcUserInterface(f10, f11, f12, out subType1, _subType1);
					// The second subtype is fixed at "0" and appears only in the file name.
					_subType2 = "0";
				}
				else
				{
					lastError = "Length of v number of gdc converter must be at least 17 positions.";
					retVal = false;
				}

				if (retVal == true)
				{
					xmlGdcConverterSpecifics = new XmlGdcConverterSpecifics(errHandler);
					// Picks the entry for vNumberType from the converter specifics file. Its out
					// parameter replaces lastError, which clears any warning left by
					// GetGdcUserInterface when the match succeeds.
					retVal &= xmlGdcConverterSpecifics.ParseXmlFile(filePath + "gdcConverterSpecificsWithQuickSetup.xml", vNumberType, out lastError);
					if (retVal == true)
					{
						// Cached so that the propRef helpers need not go through
						// ConverterSpecifics.
						gdcObjectPrefix = ConverterSpecifics.Prefix;
					}
				}


				if (retVal == true)
				{
					// For example, type "ABCD", version 2.10.3 and subtype "1" give
					// "ABCD-config-V2.10.3_1_0.xml", which ParseXmlFile reads from filePath.
					gdcXmlFileName = vNumberType + "-config-V" + gdcVersionX + "." + gdcVersionY + "." + gdcVersionZ + "_" + subType1 + "_" + _subType2 + ".xml";
					// When the name equals the last successfully parsed file, the existing object
					// model and index rows are reused instead of being rebuilt.
					retVal &= ParseXmlFile(gdcXmlFileName, out sameAsPreviousFile);
				}


				if (retVal == true)
				{
					xmlGdcHardwareOptions = new XmlGdcHardwareOptions(errHandler);
					// The hardware options file tags its entries with the version followed by a
					// trailing dot, for example "2.10.3.".
					string versionOptions = gdcVersionX + "." + gdcVersionY + "." + gdcVersionZ + ".";
					// The second file is consulted only when the first has no entry matching both
					// the vtype and the version.
					retVal &= xmlGdcHardwareOptions.ParseXmlFile(this, filePath + "hardwareOptions.xml", filePath + "hardwareOptionsNonKMT.xml", vNumberType, this.vNumber, versionOptions, out lastError);
					// Runs even when the hardware options parse returned false. With no matching
					// entry, HardwareOptions.Count is 0, so every group is left unlinked.
					LinkHardwareOptionGroupsToGroups();
				}


				if (retVal == true)
				{
					// Set before the view is created, so that Find compares propRef values
					// case-sensitively.
					dtGdcObjects.CaseSensitive = true;
					dvGdcObjects = new DataView(dtGdcObjects);
					// Sorting by propRef is what allows dvGdcObjects.Find to look up rows by that
					// column.
					dvGdcObjects.Sort = "propRef";
				}
			}
			catch (System.Exception e)
			{
				// Any exception from the steps above is reported through the error handler and
				// turns into a false result. lastError keeps whatever the last completed step
				// wrote.
				errHandler.Error(e, "SetDataset failed for '" + vNumber + "' version '" + dataSetVersion + "'");
				retVal = false;
			}
			return retVal;
		}

		//============================================================================================================= IsProfibus ----//
		public bool IsProfibus
		{
			get
			{
				// Recomputes the subtype from the stored V number on every read, applying the
				// _subType1 override. The result is true only for subtypes "4" and "6", which the
				// derivation produces for f10 "D" and "F". It needs a V number of at least 17
				// characters, otherwise Substring throws.
				bool retVal = false;
				string subType1;
				string f10 = vNumber.Substring(14, 1);
				string f11 = vNumber.Substring(15, 1);
				string f12 = vNumber.Substring(16, 1);
				retVal |= GetGdcUserInterface(f10, f11, f12, out subType1, _subType1);
				if (retVal == true)
				{
					retVal = subType1.Equals("6") || subType1.Equals("4");
				}
				else
				{
					errHandler.Error("Renvirio.Jaldeto.Common.Bu.Gdc.Decoder.IsProfibus. Can not determine subtype 1 (user interface type)");
				}
				return retVal;
			}

		}


		//============================================================================================================= LinkHardwareOptions ----//
		private void LinkHardwareOptionGroupsToGroups()
		{
			// Gives every group in every converter at most one hardware option group. The group's
			// link is cleared first. The option lists are then searched in order, and within each
			// list the off groups come before the on groups, which come before the conditional
			// groups. The first GroupId match wins, and bLinked stops every remaining loop. A
			// group named in no option group keeps a null link, which VisibleInUserInterface
			// treats as not visible.
			for (int converterIndx = 0; converterIndx < gdcConverterComposite.Count; converterIndx++)
			{
				for (int grpIndx = 0; grpIndx < gdcConverterComposite[converterIndx].Count; grpIndx++)
				{
					bool bLinked = false;
					XmlGdcObjectGroup grp = gdcConverterComposite[converterIndx][grpIndx];
					// Clearing first matters when the same object model is reused for another V
					// number; otherwise a link from the previous options would remain.
					grp.SetHardwareOptionGroup(null);
					string groupId = grp.GroupId;
					string optionGroupId = "";
					for (int hwOptionlstIndx = 0; hwOptionlstIndx < HardwareOptions.Count && bLinked == false; hwOptionlstIndx++)
					{
						for (int offGroupsIndx = 0; offGroupsIndx < HardwareOptions[hwOptionlstIndx].OffGroups.Count && bLinked == false; offGroupsIndx++)
						{
							// The casts assume that each composite holds only its own group type,
							// which follows from how XmlGdcHardwareOptionList fills them.
							XmlGdcHardwareOptionOffGroup offGroup = (XmlGdcHardwareOptionOffGroup)HardwareOptions[hwOptionlstIndx].OffGroups[offGroupsIndx];
							optionGroupId = offGroup.GroupId;
							if (groupId.Equals(optionGroupId))
							{
								grp.SetHardwareOptionGroup(offGroup);
								bLinked = true;
								break;
							}

						}

						for (int onGroupsIndx = 0; onGroupsIndx < HardwareOptions[hwOptionlstIndx].OnGroups.Count && bLinked == false; onGroupsIndx++)
						{
							XmlGdcHardwareOptionOnGroup onGroup = (XmlGdcHardwareOptionOnGroup)HardwareOptions[hwOptionlstIndx].OnGroups[onGroupsIndx];
							optionGroupId = onGroup.GroupId;
							if (groupId.Equals(optionGroupId))
							{
								grp.SetHardwareOptionGroup(onGroup);
								bLinked = true;
								break;
							}

						}

						for (int conditionalGroupsIndx = 0; conditionalGroupsIndx < HardwareOptions[hwOptionlstIndx].ConditionalGroups.Count && bLinked == false; conditionalGroupsIndx++)
						{
							XmlGdcHardwareOptionConditionalGroup conditionalGroup = (XmlGdcHardwareOptionConditionalGroup)HardwareOptions[hwOptionlstIndx].ConditionalGroups[conditionalGroupsIndx];
							optionGroupId = conditionalGroup.GroupId;
							if (groupId.Equals(optionGroupId))
							{
								grp.SetHardwareOptionGroup(conditionalGroup);
								bLinked = true;
								break;
							}

						}
					}
				}

			}
		}

		//============================================================================================================= GetGdcUserInterface ----//
		public static bool GetGdcUserInterface(string f10, string f11, string f12, out string subType1, string subType1FromDatabaseViaTSheet)
		{
			// Static, so it can be called without a loaded dataset. A non-empty override wins
			// without looking at the feature codes. Otherwise f10 decides: "1" gives "1" only when
			// f11 is "0"; "2" and "3" give "1" when f11 is "0", "1" or "2"; "4" to "C" give "1";
			// "D" gives "4", "E" gives "5", "F" gives "6", and "G" and "H" give "7". f12 appears
			// only in the warning text.
			bool retVal = true;
			if (subType1FromDatabaseViaTSheet.Length > 0)
			{
				subType1 = subType1FromDatabaseViaTSheet;
			}
			else
			{
				subType1 = "-";
				switch (f10)
				{
					case "1":
						if (f11.Equals("0"))
						{
							subType1 = "1";
						}
						break;
					case "2":
					case "3":
						if (f11.Equals("0"))
						{
							subType1 = "1";
						}
						else
						{
							if (f11.Equals("1") || f11.Equals("2"))
							{
								subType1 = "1";
							}
						}
						break;
					case "4":
					case "5":
					case "6":
					case "7":
					case "8":
					case "9":
					case "A":
					case "B":
					case "C":
						subType1 = "1";
						break;
					case "D":
						subType1 = "4";
						break;
					case "E":
						subType1 = "5";
						break;
					case "F":
						subType1 = "6";
						break;
					case "G":
					case "H":
						subType1 = "7";
						break;
					default:
						break;
				}

				// Any unmapped combination, for example f10 "2" with f11 "5", logs a warning,
				// leaves that warning in the static lastError and falls back to "1". The method
				// therefore returns true in every path, and subType1 never ends as "-".
				if (subType1.Equals("-"))
				{
					retVal = false;
					lastError = "GDC feature combination f10,f11,f12 = " + f10 + f11 + f12 + " is not supported the default subtype1=1 will be used";
					ErrorHandler.GetInstance().Warning(lastError);
					retVal = true;
					subType1 = "1";
				}
			}
			return retVal;
		}

		//============================================================================================================= GdcConverterComposite ----//
		public XmlGdcConverterComposite GdcConverterComposite
		{
			get
			{
				return gdcConverterComposite;
			}
		}

		//============================================================================================================= XmlGdcHardwareSingleChoiceObject ----//
		public class XmlGdcHardwareSingleChoiceObject
		{
			private string subNo = "";
			private string objectNo = "";
			private string defaultValue = "";
			private Decoder dec = null;
			private ArrayList possibleValues = new ArrayList();

			/// <summary>
			/// Reads subnr, objectnr and default from the element, and one allowed value from the
			/// val attribute of each child, in document order. A missing attribute makes
			/// GetNamedItem return null, and reading .Value then throws NullReferenceException.
			/// </summary>
			internal XmlGdcHardwareSingleChoiceObject(Decoder dec, System.Xml.XmlNode choiceObject)
			{
				this.dec = dec;
				subNo = choiceObject.Attributes.GetNamedItem("subnr").Value;
				objectNo = choiceObject.Attributes.GetNamedItem("objectnr").Value;
				defaultValue = choiceObject.Attributes.GetNamedItem("default").Value;
				string possibleValue = "";
				for (int possibleValueIndx = 0; possibleValueIndx < choiceObject.ChildNodes.Count; possibleValueIndx++)
				{
					possibleValue = choiceObject.ChildNodes[possibleValueIndx].Attributes.GetNamedItem("val").Value;
					possibleValues.Add(possibleValue);
				}
			}

			public string SubNo
			{
				get
				{
					return subNo;
				}
			}

			public string ObjectNo
			{
				get
				{
					return objectNo;
				}
			}

			public string Default
			{
				get
				{
					return defaultValue;
				}
			}

			public string PropRef
			{
				get
				{
					// Built on every read from the decoder's current prefix, so it follows any
					// later SetDataset. For example, prefix "AB_", subnr "33" and objectnr "12"
					// give "AB_33_12_1".
					return (dec.gdcObjectPrefix + subNo + "_" + objectNo + "_1");
				}
			}

			public ArrayList PossibleValues
			{
				get
				{
					return possibleValues;
				}
			}


		}
		//============================================================================================================= XmlGdcHardwareOptionGroup ----//
		public class XmlGdcHardwareOptionGroup
		{
			private string groupId = "";

			/// <summary>
			/// The base of the on, off and conditional variants. LinkHardwareOptionGroupsToGroups
			/// matches groupId against XmlGdcObjectGroup.GroupId, and VisibleInUserInterface tells
			/// the variants apart by their exact runtime type.
			/// </summary>
			internal XmlGdcHardwareOptionGroup(System.Xml.XmlNode optionGroup)
			{
				groupId = optionGroup.Attributes.GetNamedItem("groupId").Value;
			}

			public string GroupId
			{
				get
				{
					return groupId;
				}
			}
		}
		//============================================================================================================= XmlGdcHardwareOptionOnGroup ----//
		public class XmlGdcHardwareOptionOnGroup : XmlGdcHardwareOptionGroup
		{
			/// <summary>
			/// An object group linked to an on group is visible in the user-interface list with no
			/// further condition.
			/// </summary>
			internal XmlGdcHardwareOptionOnGroup(System.Xml.XmlNode optionGroup) : base(optionGroup)
			{}
		}
		//============================================================================================================= XmlGdcHardwareOptionOffGroup ----//
		public class XmlGdcHardwareOptionOffGroup : XmlGdcHardwareOptionGroup
		{
			/// <summary>
			/// A link to an off group hides the objects of that group, with the same result as
			/// having no link at all.
			/// </summary>
			internal XmlGdcHardwareOptionOffGroup(System.Xml.XmlNode optionGroup) : base(optionGroup)
			{}
		}
		//============================================================================================================= XmlGdcHardwareOptionConditionalGroup ----//
		public class XmlGdcHardwareOptionConditionalGroup : XmlGdcHardwareOptionGroup
		{
			private string subNo = "";
			private string objectNo = "";
			private string onVal = "";

			/// <summary>
			/// Adds the subnr and objectnr of a choice object and the val that switches the group
			/// on. VisibleInUserInterface compares val with that object's current database value.
			/// </summary>
			internal XmlGdcHardwareOptionConditionalGroup(System.Xml.XmlNode optionGroup) : base(optionGroup)
			{
				subNo = optionGroup.Attributes.GetNamedItem("subnr").Value;
				objectNo = optionGroup.Attributes.GetNamedItem("objectnr").Value;
				onVal = optionGroup.Attributes.GetNamedItem("val").Value;
			}

			public string SubNo
			{
				get
				{
					return subNo;
				}
			}

			public string ObjectNo
			{
				get
				{
					return objectNo;
				}
			}

			public string OnVal
			{
				get
				{
					return onVal;
				}
			}
		}
		//============================================================================================================= XmlGdcHardwareSingleChoiceObjectComposite ----//
		public class XmlGdcHardwareSingleChoiceObjectComposite : ArrayList
		{
			/// <summary>
			/// These composites are untyped ArrayLists whose elements callers cast back, so each
			/// one may only receive its matching element type.
			/// </summary>
			public XmlGdcHardwareSingleChoiceObjectComposite()
			{}
		}
		//============================================================================================================= XmlGdcHardwareOptionOnGroupComposite ----//
		public class XmlGdcHardwareOptionOnGroupComposite : ArrayList
		{
			public XmlGdcHardwareOptionOnGroupComposite()
			{}
		}
		//============================================================================================================= XmlGdcHardwareOptionOffGroupComposite ----//
		public class XmlGdcHardwareOptionOffGroupComposite : ArrayList
		{
			public XmlGdcHardwareOptionOffGroupComposite()
			{}
		}
		//============================================================================================================= XmlGdcHardwareOptionConditionalGroupComposite ----//
		public class XmlGdcHardwareOptionConditionalGroupComposite : ArrayList
		{
			public XmlGdcHardwareOptionConditionalGroupComposite()
			{}
		}
		//============================================================================================================= XmlGdcHardwareOptionList ----//
		public class XmlGdcHardwareOptionList
		{
			private string f10 = "";
			private string f11 = "";
			private string f12 = "";
			private Decoder dec = null;
			private XmlGdcHardwareSingleChoiceObjectComposite singleChoiceObjects = new XmlGdcHardwareSingleChoiceObjectComposite();
			private XmlGdcHardwareOptionOnGroupComposite hardwareOptionsOnGroups = new XmlGdcHardwareOptionOnGroupComposite();
			private XmlGdcHardwareOptionOffGroupComposite hardwareOptionsOffGroups = new XmlGdcHardwareOptionOffGroupComposite();
			private XmlGdcHardwareOptionConditionalGroupComposite hardwareOptionsConditionalGroups = new XmlGdcHardwareOptionConditionalGroupComposite();

			/// <summary>
			/// Reads one option list node for the given V number. Its children are processed one at
			/// a time, and within each child a VALUE element decides whether the option elements
			/// that follow it in that child are kept. vNumberMatch is reset for each child but only
			/// ever set to true inside it. Once a VALUE matches, the rest of that child is
			/// therefore kept, even after a later VALUE that does not match.
			/// </summary>
			internal XmlGdcHardwareOptionList(Decoder dec,
				System.Xml.XmlNode optionList, string vNumber)
			{
				this.dec = dec;
				f10 = vNumber.Substring(14, 1);
				f11 = vNumber.Substring(15, 1);
				f12 = vNumber.Substring(16, 1);

				string vf10 = "";
				string vf11 = "";
				string vf12 = "";

				bool bf10 = false;
				bool bf11 = false;
				bool bf12 = false;
				bool vNumberMatch = false;

				XmlNode valueNode = null;
				XmlNode optionNode = null;
				for (int indx = 0; indx < optionList.ChildNodes.Count; indx++)
				{
					vNumberMatch = false;
					valueNode = optionList.ChildNodes[indx];
					for (int ctrl = 0; ctrl < valueNode.ChildNodes.Count; ctrl++)
					{
						optionNode = valueNode.ChildNodes[ctrl];
						string nodeName = optionNode.Name;
						switch (nodeName)
						{
							case "VALUE":
								// A pattern matches when it starts with "*" or contains the V
								// number's character anywhere. For example, with f10 "D", "CDE"
								// and "*" match and "AB" does not. All three patterns must match,
								// and the attributes must be non-empty for Substring(0, 1).
								vf10 = optionNode.Attributes.GetNamedItem("f10").Value;
								vf11 = optionNode.Attributes.GetNamedItem("f11").Value;
								vf12 = optionNode.Attributes.GetNamedItem("f12").Value;

								bf10 = vf10.Substring(0, 1).Equals("*");
								bf10 |= (vf10.IndexOf(f10) != -1);

								bf11 = vf11.Substring(0, 1).Equals("*");
								bf11 |= (vf11.IndexOf(f11) != -1);

								bf12 = vf12.Substring(0, 1).Equals("*");
								bf12 |= (vf12.IndexOf(f12) != -1);

								if (bf10 == true && bf11 == true && bf12 == true)
								{
									vNumberMatch = true;
								}


								break;
							case "SINGLE_CHOICE_OBJECT":
								// Option elements that appear before any matching VALUE in the
								// same child are skipped.
								if (vNumberMatch == true)
								{
									singleChoiceObjects.Add(new XmlGdcHardwareSingleChoiceObject(dec, optionNode));
								}
								break;
							case "ON_GROUP":
								if (vNumberMatch == true)
								{
									hardwareOptionsOnGroups.Add(new XmlGdcHardwareOptionOnGroup(optionNode));
								}
								break;
							case "OFF_GROUP":
								if (vNumberMatch == true)
								{
									hardwareOptionsOffGroups.Add(new XmlGdcHardwareOptionOffGroup(optionNode));
								}
								break;
							case "CONDITIONAL_GROUP":
								if (vNumberMatch == true)
								{
									hardwareOptionsConditionalGroups.Add(new XmlGdcHardwareOptionConditionalGroup(optionNode));
								}
								break;
							// Unknown element names are ignored.
							default:
								break;
						}
					}
				}
			}

			public XmlGdcHardwareSingleChoiceObjectComposite SingleChoiceObjects
			{
				get
				{
					return singleChoiceObjects;
				}
			}
			public XmlGdcHardwareOptionOnGroupComposite OnGroups
			{
				get
				{
					return hardwareOptionsOnGroups;
				}
			}
			public XmlGdcHardwareOptionOffGroupComposite OffGroups
			{
				get
				{
					return hardwareOptionsOffGroups;
				}
			}
			public XmlGdcHardwareOptionConditionalGroupComposite ConditionalGroups
			{
				get
				{
					return hardwareOptionsConditionalGroups;
				}
			}
		}

		//============================================================================================================= XmlGdcHardwareOptions ----//
		public class XmlGdcHardwareOptions
		{
			private ErrorHandler errorHandler;
			private XmlGdcHardwareOptionList[] optionLists = null;

			internal XmlGdcHardwareOptions(ErrorHandler errorHandler)
			{
				this.errorHandler = errorHandler;
			}

			internal bool ParseXmlFile(Decoder dec, string file,
				string fileNonKMT, string vNumberType, string vNumber,
				string version, out string lastError)
			{
				// Loads the main file with DTD validation, so a validation or load failure throws
				// into the catch below. It then looks for a top-level child whose vtype equals
				// vNumberType ignoring case and whose versionnr equals version exactly. One
				// XmlGdcHardwareOptionList is built from each child of that entry's first child.
				// The scan does not stop at a match, so a later matching entry replaces the lists
				// built from an earlier one.
				bool retVal = true;
				XmlDocument xmlDocument = new XmlDocument();
				XmlDocument xmlDocNonKMT = new XmlDocument();
				lastError = "";
				try
				{
					try
					{
						//======================================================================================================= LOAD AND PARSE KMT XML-HARDWARE-OPTIONS FILE ----//
						bool foundMatch = false;

						XmlReaderSettings settings = new XmlReaderSettings();
						settings.IgnoreComments = true;
						settings.IgnoreWhitespace = true;
						settings.ProhibitDtd = false;
						settings.ValidationType = ValidationType.DTD;
						using (XmlReader reader = XmlReader.Create(file, settings))
						{
							xmlDocument.Load(reader);
						}

						// Preset so that the message is in place if neither file matches; it is
						// cleared only when a match is found.
						lastError = "vnumbertype information in " + file + " and " + fileNonKMT + " not found";
						if (foundMatch == false)
						{
							XmlNode hardwareOptionsFileNode = xmlDocument.DocumentElement;
							for (int verIndex = 0; verIndex < hardwareOptionsFileNode.ChildNodes.Count; verIndex++)
							{
								XmlNode hardwareOptionsFileVersionNode = hardwareOptionsFileNode.ChildNodes[verIndex];
								string vTypeFromGdcXml = hardwareOptionsFileVersionNode.Attributes.GetNamedItem("vtype").Value;
								string versionFromGdcXml = hardwareOptionsFileVersionNode.Attributes.GetNamedItem("versionnr").Value;
								if (vTypeFromGdcXml.ToUpper().Equals(vNumberType.ToUpper()) && versionFromGdcXml.Equals(version))
								{
									foundMatch = true;
									XmlNode hardwareOptionFileNode = hardwareOptionsFileVersionNode.ChildNodes[0];
									optionLists = new XmlGdcHardwareOptionList[(hardwareOptionFileNode.ChildNodes.Count)];
									for (int drvElementIndx = 0; drvElementIndx < optionLists.Length; drvElementIndx++)
									{
										optionLists[drvElementIndx] = new XmlGdcHardwareOptionList(dec, hardwareOptionFileNode.ChildNodes[drvElementIndx], vNumber);
									}
								}
							}
						}
						//======================================================================================================= LOAD AND PARSE NON KMT XML-HARDWARE-OPTIONS FILE ----//
						if (foundMatch == false)
						{
							// The second file is optional. When it is missing, the error handler
							// is told, and the result is false with the not-found message.
							if (System.IO.File.Exists(fileNonKMT) == true)
							{
								using (XmlReader eprReader = XmlReader.Create(fileNonKMT, settings))
								{
									xmlDocNonKMT.Load(eprReader);
								}
								XmlNode eprhardwareOptionsFileNode = xmlDocNonKMT.DocumentElement;
								for (int verIndex = 0; verIndex < eprhardwareOptionsFileNode.ChildNodes.Count; verIndex++)
								{
									XmlNode epromHardwareOptionsFileVersionNode = eprhardwareOptionsFileNode.ChildNodes[verIndex];
									string vTypeFromGdcXml = epromHardwareOptionsFileVersionNode.Attributes.GetNamedItem("vtype").Value;
									string versionFromGdcXml = epromHardwareOptionsFileVersionNode.Attributes.GetNamedItem("versionnr").Value;
									if (vTypeFromGdcXml.ToUpper().Equals(vNumberType.ToUpper()) && versionFromGdcXml.Equals(version))
									{
										foundMatch = true;
										XmlNode hardwareOptionFileNode = epromHardwareOptionsFileVersionNode.ChildNodes[0];
										optionLists = new XmlGdcHardwareOptionList[(hardwareOptionFileNode.ChildNodes.Count)];
										for (int drvElementIndx = 0; drvElementIndx < optionLists.Length; drvElementIndx++)
										{
											optionLists[drvElementIndx] = new XmlGdcHardwareOptionList(
												dec, hardwareOptionFileNode.ChildNodes[drvElementIndx], vNumber);
										}
									}
								}
							}
							else
							{
								errorHandler.Error("Could not find file " + fileNonKMT);
							}
						}
						// The result depends only on whether either file had a matching entry; an
						// entry with no option lists still counts as found.
						retVal = foundMatch;
						if (foundMatch == true)
						{
							lastError = "";
						}
					}
					catch (Exception eParse)
					{
						// Errors from either file, including a missing main file, land here and
						// are reported under the main file's name.
						lastError = (file + " could not be parsed");
						retVal = false;
						errorHandler.Error(eParse, lastError);
					}
				}
				catch (Exception e)
				{
					lastError = (file + " could not be opened");
					retVal = false;
					errorHandler.Error(e, lastError);
				}

				return retVal;
			}

			public int Count
			{
				get
				{
					// Zero when no entry was matched, in which case
					// LinkHardwareOptionGroupsToGroups links nothing.
					int cnt = 0;
					if (optionLists != null)
					{
						cnt = optionLists.Length;
					}
					return cnt;
				}
			}
			public XmlGdcHardwareOptionList this[int index]
			{
				get
				{
					return optionLists[index];
				}
			}
		}

		//============================================================================================================= XmlGdcUnitFreeParam ----//
		public class XmlGdcUnitFreeParam
		{
			private string freeUnitFactorGdcObjectPropRef = null;
			private string freeUnitTextGdcObjectPropRef = null;
			private string freeUnitTimeGdcObjectPropRef = null;
			private string freeUnitDescription = null;

			/// <summary>
			/// Both propRef attributes are stored with the converter prefix in front. The
			/// description, factor and string attributes are required. The time object is optional
			/// and becomes an empty string when absent.
			/// </summary>
			internal XmlGdcUnitFreeParam(string prefix, XmlNode freeUnit)
			{
				freeUnitDescription = freeUnit.Attributes.GetNamedItem("description").Value;
				freeUnitFactorGdcObjectPropRef = prefix + freeUnit.Attributes.GetNamedItem("objectFreeUnitFactor").Value;
				freeUnitTextGdcObjectPropRef = prefix + freeUnit.Attributes.GetNamedItem("objectFreeUnitString").Value;

				if (freeUnit.Attributes.GetNamedItem("objectFreeUnitTime") != null)
				{
					freeUnitTimeGdcObjectPropRef = prefix + freeUnit.Attributes.GetNamedItem("objectFreeUnitTime").Value;
				}
				else
				{
					freeUnitTimeGdcObjectPropRef = "";
				}
			}

			public string FreeUnitFactorGdcObjectPropRef
			{
				get
				{
					return freeUnitFactorGdcObjectPropRef;
				}
			}

			public string FreeUnitTextGdcObjectPropRef
			{
				get
				{
					return freeUnitTextGdcObjectPropRef;
				}
			}

			public string FreeUnitTimeGdcObjectPropRef
			{
				get
				{
					return freeUnitTimeGdcObjectPropRef;
				}
			}

			public string FreeUnitDescription
			{
				get
				{
					return freeUnitDescription;
				}
			}
		}
		//============================================================================================================= XmlGdcUnitFreeParamComposite ----//
		public class XmlGdcUnitFreeParamComposite
		{
			private ErrorHandler errHandler;
			private XmlGdcUnitFreeParam[] freeUnits = null;

			/// <summary>
			/// One entry per child node, in document order.
			/// </summary>
			internal XmlGdcUnitFreeParamComposite(string prefix, ErrorHandler errHandler, XmlNode freeUnitComposite)
			{
				this.errHandler = errHandler;
				freeUnits = new XmlGdcUnitFreeParam[freeUnitComposite.ChildNodes.Count];
				for (int indx = 0; indx < freeUnits.Length; indx++)
				{
					freeUnits[indx] = new XmlGdcUnitFreeParam(prefix, freeUnitComposite.ChildNodes[indx]);
				}
			}

			public XmlGdcUnitFreeParam this[int index]
			{
				get
				{
					return freeUnits[index];
				}
			}

			public XmlGdcUnitFreeParam this[string freeUnitDescription]
			{
				get
				{
					// A linear search by exact, case-sensitive description. The first match wins,
					// and null means no match.
					XmlGdcUnitFreeParam freeUnitRet = null;
					for (int freeUnitsIndx = 0; freeUnitsIndx < freeUnits.Length && freeUnitRet == null; freeUnitsIndx++)
					{
						if (freeUnits[freeUnitsIndx].FreeUnitDescription.Equals(freeUnitDescription))
						{
							freeUnitRet = freeUnits[freeUnitsIndx];
						}
					}
					return freeUnitRet;
				}
			}

			public int Count
			{
				get
				{
					return freeUnits.Length;
				}
			}

		}

		//============================================================================================================= XmlGdcConverterSpecifics ----//
		public class XmlGdcConverterSpecifics
		{
			private ErrorHandler errHandler;
			private string prefix = "";
			private XmlGdcUnitFreeParamComposite freeUnits = null;

			/// <summary>
			/// Stays null unless the matched entry has exactly two children and the second one is
			/// named QuickSetup.
			/// </summary>
			private XmlGdcQuickSetup quickSetup = null;

			//============================================================================================================= XmlGdcQuickSetup ----//
			public class XmlGdcQuickSetup
			{
				//============================================================================================================= UnitComposite ----//
				public class UnitComposite
				{
					//============================================================================================================= Group ----//
					public class Group
					{
						//============================================================================================================= Unit ----//
						public class Unit
						{
							private string prefix = "";
							private ErrorHandler errHandler = null;
							private XmlNode unitNode = null;
							private string name = "";
							private string unitDropDown = "";
							private string unitFreeFactor = "";
							private string unitFreeText = "";
							private string description = "";

							/// <summary>
							/// name, description and unitDropDown are required. unitFreeFactor and
							/// unitFreeText stay empty strings when absent.
							/// </summary>
							internal Unit(string prefix, ErrorHandler errHandler, XmlNode unitNode)
							{
								this.prefix = prefix;
								this.errHandler = errHandler;
								this.unitNode = unitNode;
								name = unitNode.Attributes.GetNamedItem("name").Value;
								description = unitNode.Attributes.GetNamedItem("description").Value;
								unitDropDown = unitNode.Attributes.GetNamedItem("unitDropDown").Value;
								if (unitNode.Attributes.GetNamedItem("unitFreeFactor") != null)
								{
									unitFreeFactor = unitNode.Attributes.GetNamedItem("unitFreeFactor").Value;
								}
								if (unitNode.Attributes.GetNamedItem("unitFreeText") != null)
								{
									unitFreeText = unitNode.Attributes.GetNamedItem("unitFreeText").Value;
								}
							}

							public string Name
							{
								get
								{
									return name;
								}
							}

							public string Description
							{
								get
								{
									return description;
								}
							}

							public string UnitDropDown
							{
								get
								{
									return unitDropDown;
								}
							}

							public string UnitFreeFactor
							{
								get
								{
									return unitFreeFactor;
								}
							}

							public string UnitFreeText
							{
								get
								{
									return unitFreeText;
								}
							}
						}

						internal class UnitArrayList : ArrayList
						{
							/// <summary>
							/// Hides the ArrayList indexer with a typed one. It applies only when
							/// the list is used through this type, and the cast throws
							/// InvalidCastException for any other element type.
							/// </summary>
							internal new Unit this[int index]
							{
								get
								{
									return (Unit)base[index];
								}
							}

						}

						private string prefix = "";
						private ErrorHandler errHandler = null;
						private XmlNode groupNode = null;
						private string label = "";
						private bool hidden = false;
						private UnitArrayList unitArrayList = null;

						/// <summary>
						/// label and hidden are required. hidden goes through bool.Parse, which
						/// accepts "true" or "false" in any case and throws FormatException for
						/// anything else. Each child becomes a Unit in document order.
						/// </summary>
						internal Group(string prefix, ErrorHandler errHandler, XmlNode groupNode)
						{
							this.prefix = prefix;
							this.errHandler = errHandler;
							this.groupNode = groupNode;
							label = groupNode.Attributes.GetNamedItem("label").Value;
							hidden = bool.Parse(groupNode.Attributes.GetNamedItem("hidden").Value);


							unitArrayList = new UnitArrayList();
							for (int i = 0; i < groupNode.ChildNodes.Count; i++)
							{
								unitArrayList.Add(new Unit(prefix, errHandler, groupNode.ChildNodes[i]));
							}
						}

						public string Label
						{
							get
							{
								return label;
							}
						}

						public bool Hidden
						{
							get
							{
								return hidden;
							}
						}

						public Unit this[int index]
						{
							get
							{
								return unitArrayList[index];
							}
						}

						public int Count
						{
							get
							{
								return unitArrayList.Count;
							}
						}

					}

					/// <summary>
					/// Uses the same typed-indexer pattern as UnitArrayList.
					/// </summary>
					internal class GroupArrayList : ArrayList
					{
						internal new Group this[int index]
						{
							get
							{
								return (Group)base[index];
							}
						}

					}

					private string prefix = "";
					private ErrorHandler errHandler = null;
					private XmlNode unitCompositeNode = null;
					private GroupArrayList groupArrayList = null;

					/// <summary>
					/// Each child node of the unit section becomes one Group. Groups and units keep
					/// document order, which is the order the indexers expose.
					/// </summary>
					internal UnitComposite(string prefix, ErrorHandler errHandler, XmlNode unitCompositeNode)
					{
						this.prefix = prefix;
						this.errHandler = errHandler;
						this.unitCompositeNode = unitCompositeNode;


						groupArrayList = new GroupArrayList();
						for (int i = 0; i < unitCompositeNode.ChildNodes.Count; i++)
						{
							groupArrayList.Add(new Group(prefix, errHandler, unitCompositeNode.ChildNodes[i]));
						}
					}


					public Group this[int index]
					{
						get
						{
							return groupArrayList[index];
						}
					}

					public int Count
					{
						get
						{
							return groupArrayList.Count;
						}
					}
				}
				//============================================================================================================= ParamComposite ----//
				public class ParamComposite
				{
					//============================================================================================================= Group ----//
					public class Group
					{
						//============================================================================================================= Param ----//
						public class Param
						{
							private string prefix = "";
							private ErrorHandler errHandler = null;
							private XmlNode unitNode = null;
							private string label = "";
							private string name = "";
							private string unit = "";
							private string propRef = "";
							private bool dbVar = false;

							/// <summary>
							/// All five attributes are required, and dbVar is parsed with
							/// bool.Parse in the same way as Group.hidden.
							/// </summary>
							internal Param(string prefix, ErrorHandler errHandler, XmlNode unitNode)
							{
								this.prefix = prefix;
								this.errHandler = errHandler;
								this.unitNode = unitNode;
								label = unitNode.Attributes.GetNamedItem("label").Value;
								name = unitNode.Attributes.GetNamedItem("name").Value;
								unit = unitNode.Attributes.GetNamedItem("unit").Value;
								propRef = unitNode.Attributes.GetNamedItem("propRef").Value;
								dbVar = bool.Parse(unitNode.Attributes.GetNamedItem("dbVar").Value);
							}

							public string Label
							{
								get
								{
									return label;
								}
							}

							public string Name
							{
								get
								{
									return name;
								}
							}

							public string Unit
							{
								get
								{
									return unit;
								}
							}

							public string PropRef
							{
								get
								{
									return propRef;
								}
							}

							public bool DbVar
							{
								get
								{
									return dbVar;
								}
							}
						}

						internal class ParamArrayList : ArrayList
						{
							internal new Param this[int index]
							{
								get
								{
									return (Param)base[index];
								}
							}

						}

						private string prefix = "";
						private ErrorHandler errHandler = null;
						private XmlNode groupNode = null;
						private string label = "";
						private bool hidden = false;
						private ParamArrayList paramArrayList = null;

						/// <summary>
						/// Works like the unit group, except that each child becomes a Param.
						/// hidden must parse with bool.Parse.
						/// </summary>
						internal Group(string prefix, ErrorHandler errHandler, XmlNode groupNode)
						{
							this.prefix = prefix;
							this.errHandler = errHandler;
							this.groupNode = groupNode;
							label = groupNode.Attributes.GetNamedItem("label").Value;
							hidden = bool.Parse(groupNode.Attributes.GetNamedItem("hidden").Value);


							paramArrayList = new ParamArrayList();
							for (int i = 0; i < groupNode.ChildNodes.Count; i++)
							{
								paramArrayList.Add(new Param(prefix, errHandler, groupNode.ChildNodes[i]));
							}
						}

						public string Label
						{
							get
							{
								return label;
							}
						}

						public bool Hidden
						{
							get
							{
								return hidden;
							}
						}

						public Param this[int index]
						{
							get
							{
								return paramArrayList[index];
							}
						}

						public int Count
						{
							get
							{
								return paramArrayList.Count;
							}
						}
					}

					internal class GroupArrayList : ArrayList
					{
						internal new Group this[int index]
						{
							get
							{
								return (Group)base[index];
							}
						}

					}

					private string prefix = "";
					private ErrorHandler errHandler = null;
					private XmlNode paramCompositeNode = null;
					private GroupArrayList groupArrayList = null;

					/// <summary>
					/// Each child of the parameter section becomes one Group, in document order.
					/// </summary>
					internal ParamComposite(string prefix, ErrorHandler errHandler, XmlNode paramCompositeNode)
					{
						this.prefix = prefix;
						this.errHandler = errHandler;
						this.paramCompositeNode = paramCompositeNode;


						groupArrayList = new GroupArrayList();
						for (int i = 0; i < paramCompositeNode.ChildNodes.Count; i++)
						{
							groupArrayList.Add(new Group(prefix, errHandler, paramCompositeNode.ChildNodes[i]));
						}
					}


					public Group this[int index]
					{
						get
						{
							return groupArrayList[index];
						}
					}

					public int Count
					{
						get
						{
							return groupArrayList.Count;
						}
					}
				}
				//============================================================================================================= DirectRelationComposite ----//
				public class DirectRelationComposite
				{
					//============================================================================================================= Relation ----//
					public class Relation
					{
						private string prefix = "";
						private ErrorHandler errHandler = null;
						private XmlNode relationNode = null;
						private string trigger = "";
						private string output = "";
						private string formula = "";

						/// <summary>
						/// trigger, output and formula are kept as raw text; nothing in this class
						/// evaluates the formula.
						/// </summary>
						internal Relation(string prefix, ErrorHandler errHandler, XmlNode relationNode)
						{
							this.prefix = prefix;
							this.errHandler = errHandler;
							this.relationNode = relationNode;
							trigger = relationNode.Attributes.GetNamedItem("trigger").Value;
							output = relationNode.Attributes.GetNamedItem("output").Value;
							formula = relationNode.Attributes.GetNamedItem("formula").Value;
						}

						public string Trigger
						{
							get
							{
								return trigger;
							}
						}

						public string Output
						{
							get
							{
								return output;
							}
						}

						public string Formula
						{
							get
							{
								return formula;
							}
						}
					}

					internal class RelationArrayList : ArrayList
					{
						internal new Relation this[int index]
						{
							get
							{
								return (Relation)base[index];
							}
						}

					}

					private string prefix = "";
					private ErrorHandler errHandler = null;
					private XmlNode directRelationCompositeNode = null;
					private RelationArrayList directRelationArrayList = null;

					/// <summary>
					/// Each child of the direct relation section becomes one Relation, in document
					/// order.
					/// </summary>
					internal DirectRelationComposite(string prefix, ErrorHandler errHandler, XmlNode directRelationCompositeNode)
					{
						this.prefix = prefix;
						this.errHandler = errHandler;
						this.directRelationCompositeNode = directRelationCompositeNode;


						directRelationArrayList = new RelationArrayList();
						for (int i = 0; i < directRelationCompositeNode.ChildNodes.Count; i++)
						{
							directRelationArrayList.Add(new Relation(prefix, errHandler, directRelationCompositeNode.ChildNodes[i]));
						}
					}


					public Relation this[int index]
					{
						get
						{
							return directRelationArrayList[index];
						}
					}

					public int Count
					{
						get
						{
							return directRelationArrayList.Count;
						}
					}
				}
				//============================================================================================================= CopyRelationComposite ----//
				public class CopyRelationComposite
				{
					//============================================================================================================= Relation ----//
					public class Relation
					{
						private string prefix = "";
						private ErrorHandler errHandler = null;
						private XmlNode relationNode = null;
						private string destination = "";
						private string formula = "";
						private string info = "";

						/// <summary>
						/// destination, formula and info are all required attributes.
						/// </summary>
						internal Relation(string prefix, ErrorHandler errHandler, XmlNode relationNode)
						{
							this.prefix = prefix;
							this.errHandler = errHandler;
							this.relationNode = relationNode;
							destination = relationNode.Attributes.GetNamedItem("destination").Value;
							formula = relationNode.Attributes.GetNamedItem("formula").Value;
							info = relationNode.Attributes.GetNamedItem("info").Value;
						}

						public string Destination
						{
							get
							{
								return destination;
							}
						}

						public string Formula
						{
							get
							{
								return formula;
							}
						}

						public string Info
						{
							get
							{
								return info;
							}
						}
					}

					internal class RelationArrayList : ArrayList
					{
						internal new Relation this[int index]
						{
							get
							{
								return (Relation)base[index];
							}
						}

					}

					private string prefix = "";
					private ErrorHandler errHandler = null;
					private XmlNode copyRelationCompositeNode = null;
					private RelationArrayList copyRelationArrayList = null;

					internal CopyRelationComposite(string prefix, ErrorHandler errHandler, XmlNode copyRelationCompositeNode)
					{
						this.prefix = prefix;
						this.errHandler = errHandler;
						this.copyRelationCompositeNode = copyRelationCompositeNode;


						// Flattens two levels: every child of every child of the section becomes
						// one Relation. The intermediate grouping is not kept, and the indexer
						// runs over all relations in document order. For example, two sub-sections
						// with 2 and 3 relations give Count 5.
						copyRelationArrayList = new RelationArrayList();
						for (int i = 0; i < copyRelationCompositeNode.ChildNodes.Count; i++)
						{
							for (int j = 0; j < copyRelationCompositeNode.ChildNodes[i].ChildNodes.Count; j++)
							{
								copyRelationArrayList.Add(new Relation(prefix, errHandler, copyRelationCompositeNode.ChildNodes[i].ChildNodes[j]));
							}
						}
					}


					public Relation this[int index]
					{
						get
						{
							return copyRelationArrayList[index];
						}
					}

					public int Count
					{
						get
						{
							return copyRelationArrayList.Count;
						}
					}
				}


				private UnitComposite unitComposite;
				private ParamComposite paramComposite;
				private DirectRelationComposite directRelationComposite;
				private CopyRelationComposite copyRelationComposite;

				private string prefix = "";
				private ErrorHandler errHandler = null;
				private XmlNode quickSetupNode = null;

				internal XmlGdcQuickSetup(string prefix, ErrorHandler errHandler, XmlNode quickSetupNode)
				{
					this.prefix = prefix;
					this.errHandler = errHandler;
					this.quickSetupNode = quickSetupNode;

					// The four sections are taken by position: child 0 holds units, child 1
					// params, child 2 direct relations and child 3 copy relations. An exception is
					// reported and stops the sequence, so every section after the failing one
					// stays null. For example, a bad params section leaves Params, DirectRelations
					// and CopyRelations null while Units is set.
					try
					{
						unitComposite = new UnitComposite(prefix, errHandler, quickSetupNode.ChildNodes[0]);
						paramComposite = new ParamComposite(prefix, errHandler, quickSetupNode.ChildNodes[1]);
						directRelationComposite = new DirectRelationComposite(prefix, errHandler, quickSetupNode.ChildNodes[2]);
						copyRelationComposite = new CopyRelationComposite(prefix, errHandler, quickSetupNode.ChildNodes[3]);
					}
					catch (Exception e)
					{
						errHandler.Error(e);
					}
				}


				public UnitComposite Units
				{
					get
					{
						return unitComposite;
					}
				}

				public ParamComposite Params
				{
					get
					{
						return paramComposite;
					}
				}

				public DirectRelationComposite DirectRelations
				{
					get
					{
						return directRelationComposite;
					}
				}

				public CopyRelationComposite CopyRelations
				{
					get
					{
						return copyRelationComposite;
					}
				}

			}

			internal XmlGdcConverterSpecifics(ErrorHandler errHandler)
			{
				this.errHandler = errHandler;
			}

			/// <summary>
			/// Returns true only when a top-level child's vNumberType attribute matches the given
			/// type, ignoring case. The first such child supplies the prefix, the free units from
			/// its first child and, optionally, the quick setup.
			/// </summary>
			internal bool ParseXmlFile(string file, string vNumberType, out string lastError)
			{
				bool retVal = false;
				XmlDocument xmlDocument = new XmlDocument();
				string vType = "";
				string xmlPrefix = "";
				lastError = "";

				try
				{
					// Cleared before loading. The scan below runs only while ErrorRaised is false,
					// and the successful load path resets it explicitly.
					errHandler.ErrorRaised = false;
					bool retry = true;
					// Loading is retried for as long as it fails and the user answers yes to the
					// error handler's prompt. Answering no ends the loop without a loaded
					// document.
					while (retry == true)
					{
						try
						{
							using (XmlTextReader reader = new XmlTextReader(file))
							{
								// Entity references are expanded into the document.
								reader.EntityHandling = EntityHandling.ExpandEntities;
								xmlDocument.Load(reader);
							}
							retry = false;
							errHandler.ErrorRaised = false;
						}
						catch (Exception ereader)
						{
							lastError = "file '" + file + "' not found";
							errHandler.Error(ereader, lastError);
						}
						// Runs after every attempt, whether it succeeded or not.
						System.GC.Collect();
						if (retry == true)
						{
							retry = errHandler.AskYesNo("Do you want to retry to read the file ?");
						}
					}
					if (errHandler.ErrorRaised == false)
					{
						lastError = "vnumbertype information in " + file + " not found";
						// retVal == false in the loop condition stops the scan at the first
						// matching entry.
						for (int indx = 0; indx < xmlDocument.DocumentElement.ChildNodes.Count && retVal == false; indx++)
						{
							vType = xmlDocument.DocumentElement.ChildNodes[indx].Attributes.GetNamedItem("vNumberType").Value;
							xmlPrefix = xmlDocument.DocumentElement.ChildNodes[indx].Attributes.GetNamedItem("prefix").Value;
							if (vNumberType.ToUpper().Equals(vType.ToUpper()))
							{
								prefix = xmlPrefix;
								freeUnits = new XmlGdcUnitFreeParamComposite(prefix, errHandler, xmlDocument.DocumentElement.ChildNodes[indx].ChildNodes[0]);
								// The quick setup is read only when the entry has exactly two
								// children and the second one is named QuickSetup; otherwise
								// QuickSetup stays null.
								if (xmlDocument.DocumentElement.ChildNodes[indx].ChildNodes.Count == 2 && xmlDocument.DocumentElement.ChildNodes[indx].ChildNodes[1].Name.Equals("QuickSetup"))
								{
									quickSetup = new XmlGdcQuickSetup(prefix, errHandler, xmlDocument.DocumentElement.ChildNodes[indx].ChildNodes[1]);
								}
								retVal = true;
								lastError = "";
							}
						}
					}
				}
				catch (Exception e)
				{
					// Any exception after loading, such as a matching entry without a prefix
					// attribute, gives false with this message.
					lastError = file + " could not be parsed. (reason error in file)";

					errHandler.Error(e, lastError);
				}
				return retVal;
			}

			public string Prefix
			{
				get
				{
					return prefix;
				}
			}

			public XmlGdcUnitFreeParamComposite FreeUnits
			{
				get
				{
					return freeUnits;
				}
			}

			public XmlGdcQuickSetup QuickSetup
			{
				get
				{
					return quickSetup;
				}
			}
		}


		//============================================================================================================= XmlGdcObjectChoicePossibleValuesName ----//
		public class XmlGdcObjectChoicePossibleValuesName
		{
			private string language = "";
			private string name = "";

			/// <summary>
			/// The language is upper-cased when read, and the lookups upper-case their argument
			/// too. Language matching therefore ignores case, while names stay as written.
			/// </summary>
			internal XmlGdcObjectChoicePossibleValuesName(XmlNode possibleValuesName)
			{
				language = possibleValuesName.Attributes.GetNamedItem("language").Value.ToUpper();
				name = possibleValuesName.Attributes.GetNamedItem("name").Value;
			}

			internal string Language
			{
				get
				{
					return language;
				}
			}

			internal string Name
			{
				get
				{
					return name;
				}
			}
		}
		//============================================================================================================= XmlGdcObjectChoicePossibleValuesNameComposite ----//
		public class XmlGdcObjectChoicePossibleValuesNameComposite
		{
			private XmlGdcObjectChoicePossibleValuesName[] name = null;

			internal XmlGdcObjectChoicePossibleValuesNameComposite(XmlNode possibleValuesNameComposite)
			{
				name = new XmlGdcObjectChoicePossibleValuesName[possibleValuesNameComposite.ChildNodes.Count];

				for (int nameIndex = 0; nameIndex < name.Length; nameIndex++)
				{
					name[nameIndex] = new XmlGdcObjectChoicePossibleValuesName(possibleValuesNameComposite.ChildNodes[nameIndex]);
				}
			}

			/// <summary>
			/// Returns the first name for the language, or null when none exists. By contrast,
			/// XmlGdcObjectNameComposite.Name returns an empty string in that case.
			/// </summary>
			internal string Name(string language)
			{
				string retVal = null;
				language = language.ToUpper();
				for (int indx = 0; indx < name.Length && retVal == null; indx++)
				{
					if (name[indx].Language.Equals(language))
					{
						retVal = name[indx].Name;
					}
				}
				return retVal;
			}
		}
		//============================================================================================================= XmlGdcObjectChoicePossibleValues ----//
		public class XmlGdcObjectChoicePossibleValues
		{
			private string value;
			private XmlGdcObjectChoicePossibleValuesNameComposite possibleValueNameComposite = null;

			/// <summary>
			/// The same element carries the value attribute and, as its children, the value's names
			/// per language.
			/// </summary>
			internal XmlGdcObjectChoicePossibleValues(System.Xml.XmlNode value)
			{
				this.value = value.Attributes.GetNamedItem("value").Value;
				possibleValueNameComposite = new XmlGdcObjectChoicePossibleValuesNameComposite(value);
			}

			public string Name(string language)
			{
				return possibleValueNameComposite.Name(language);
			}

			public string Value
			{
				get
				{
					return value;
				}
			}
		}
		//============================================================================================================= XmlGdcObjectChoiceValueComposite ----//
		public class XmlGdcObjectChoiceValueComposite
		{
			private string defaultValue = "";
			private XmlGdcObjectNameComposite name = null;
			private XmlGdcObjectChoicePossibleValues[] possibleValues = null;
			private Decoder dec = null;
			private string propRef = null;

			/// <summary>
			/// Child 0 holds the object's names, and every later child is one allowed value, so
			/// Count is ChildNodes.Count - 1. propRef is the key passed with the decoder's value
			/// events.
			/// </summary>
			internal XmlGdcObjectChoiceValueComposite(System.Xml.XmlNode choiceValueComposite, string propRef, Decoder dec)
			{
				this.propRef = propRef;
				this.dec = dec;
				defaultValue = choiceValueComposite.Attributes.GetNamedItem("defaultValue").Value;
				name = new XmlGdcObjectNameComposite(choiceValueComposite.ChildNodes[0]);
				possibleValues = new XmlGdcObjectChoicePossibleValues[choiceValueComposite.ChildNodes.Count - 1];

				for (int possibleValuesIndex = 0; possibleValuesIndex < possibleValues.Length; possibleValuesIndex++)
				{
					possibleValues[possibleValuesIndex] = new XmlGdcObjectChoicePossibleValues(choiceValueComposite.ChildNodes[possibleValuesIndex + 1]);
				}

			}

			public string DefaultValue
			{
				get
				{
					return defaultValue;
				}
			}

			public int Count
			{
				get
				{
					return possibleValues.Length;
				}
			}

			public XmlGdcObjectChoicePossibleValues this[int i]
			{
				get
				{
					return possibleValues[i];
				}
			}

			public XmlGdcObjectChoicePossibleValues this[string value]
			{
				get
				{
					// Returns the first allowed value whose Value matches exactly, or null.
					// GetDefaultValueText relies on this to find the display text of the default.
					XmlGdcObjectChoicePossibleValues retVal = null;
					for (int possibleValuesIndex = 0; possibleValuesIndex < possibleValues.Length && retVal == null; possibleValuesIndex++)
					{
						if (value.Equals(possibleValues[possibleValuesIndex].Value))
						{
							retVal = possibleValues[possibleValuesIndex];
						}
					}

					return retVal;
				}
			}

			/// <summary>
			/// A reverse lookup from a display name in a language to the value; null when no value
			/// has that name.
			/// </summary>
			public XmlGdcObjectChoicePossibleValues this[string language, string name]
			{
				get
				{
					XmlGdcObjectChoicePossibleValues retVal = null;
					language = language.ToUpper();
					for (int possibleValuesIndex = 0; possibleValuesIndex < possibleValues.Length && retVal == null; possibleValuesIndex++)
					{
						if (name.Equals(possibleValues[possibleValuesIndex].Name(language)))
						{
							retVal = possibleValues[possibleValuesIndex];
						}
					}

					return retVal;
				}
			}

			public string Name(string language)
			{
				return name.Name(language);
			}

			public string DatabaseValue
			{
				get
				{
					// Not cached. Each read raises GdcObjectValueGetValue with this choice
					// object's propRef and returns whatever the handler stored, or null if the
					// handler stored nothing.
					string retVal = null;
					ObjectValueEventArgs e = new ObjectValueEventArgs(propRef, null);
					dec.GdcObjectValueGetValue(dec, e);
					retVal = e.GdcObjectValue;
					return retVal;
				}

				set
				{
					// Each write raises GdcObjectValueSetValue with the propRef and the new text;
					// this object keeps no copy.
					ObjectValueEventArgs e = new ObjectValueEventArgs(propRef, value);
					dec.GdcObjectValueSetValue(dec, e);
				}
			}

		}

		//============================================================================================================= XmlGdcObjectValue ----//
		public class XmlGdcObjectValue
		{
			private Decoder dec = null;
			/// <summary>
			/// This text stays in place when the XML gives no min or max and the storage type is
			/// not byte.
			/// </summary>
			private string defaultValue = "<NOT DEFINED>";
			private string minValue = "<NOT DEFINED>";
			private string maxValue = "<NOT DEFINED>";
			private int length = -1;
			private string propRef = "";

			/// <summary>
			/// defaultValue is required. A missing minValue or maxValue falls back to 0 or 255 when
			/// the owning object's storage type is byte, in any case. obj has already run its base
			/// constructor, so its storage type is set. length stays -1 unless given, and int.Parse
			/// throws on a non-integer length.
			/// </summary>
			internal XmlGdcObjectValue(System.Xml.XmlNode objectValue, string propRef, Decoder dec, XmlGdcObject obj)
			{
				this.dec = dec;
				this.propRef = propRef;
				defaultValue = objectValue.Attributes.GetNamedItem("defaultValue").Value;
				if (objectValue.Attributes.GetNamedItem("minValue") != null)
				{
					minValue = objectValue.Attributes.GetNamedItem("minValue").Value;
				}
				else
				{
					if (obj.StorageType.ToLower().Equals("byte"))
					{
						minValue = "0";
					}
				}

				if (objectValue.Attributes.GetNamedItem("maxValue") != null)
				{
					maxValue = objectValue.Attributes.GetNamedItem("maxValue").Value;
				}
				else
				{
					if (obj.StorageType.ToLower().Equals("byte"))
					{
						maxValue = "255";
					}
				}
				if (objectValue.Attributes.GetNamedItem("length") != null)
				{
					length = int.Parse(objectValue.Attributes.GetNamedItem("length").Value);
				}
			}

			public string DefaultValue
			{
				get
				{
					return defaultValue;
				}
			}

			public string MinValue
			{
				get
				{
					return minValue;
				}
			}

			public string MaxValue
			{
				get
				{
					return maxValue;
				}
			}

			public int Length
			{
				get
				{
					return length;
				}
			}

			public string DatabaseValue
			{
				set
				{
					ObjectValueEventArgs e = new ObjectValueEventArgs(propRef, value);
					dec.GdcObjectValueSetValue(dec, e);
				}
				get
				{
					string retVal = null;
					ObjectValueEventArgs e = new ObjectValueEventArgs(propRef, null);
					// Preloaded with an error text, so a handler that does not set the value
					// returns that text instead of null.
					e.GdcObjectValue = "SOFTWARE ERROR. Renvirio.Jaldeto.Common.Bu.Gdc.Decoder.GdcObjectValueGetValue";
					dec.GdcObjectValueGetValue(dec, e);
					retVal = e.GdcObjectValue;
					return retVal;
				}
			}
		}



		//============================================================================================================= XmlGdcObjectExtraInfo ----//
		public class XmlGdcObjectExtraInfo
		{
			private string extraInfo = "";
			private string language = "";

			/// <summary>
			/// Takes the element's inner text, and upper-cases the language in the same way as the
			/// name classes.
			/// </summary>
			internal XmlGdcObjectExtraInfo(System.Xml.XmlNode extraInfo)
			{
				language = extraInfo.Attributes.GetNamedItem("language").Value.ToUpper();
				this.extraInfo = extraInfo.InnerText;
			}

			internal string Language
			{
				get
				{
					return language;
				}
			}

			internal string ExtraInfo
			{
				get
				{
					return extraInfo;
				}
			}

		}

		//============================================================================================================= XmlGdcObjectExtraInfoComposite ----//
		public class XmlGdcObjectExtraInfoComposite
		{
			private XmlGdcObjectExtraInfo[] extraInfo = null;

			internal XmlGdcObjectExtraInfoComposite(System.Xml.XmlNode extraInfoComposite)
			{
				extraInfo = new XmlGdcObjectExtraInfo[extraInfoComposite.ChildNodes.Count];
				for (int extraInfoIndex = 0; extraInfoIndex < extraInfoComposite.ChildNodes.Count; extraInfoIndex++)
				{
					extraInfo[extraInfoIndex] = new XmlGdcObjectExtraInfo(extraInfoComposite.ChildNodes[extraInfoIndex]);
				}
			}

			/// <summary>
			/// Returns the first non-empty text for the language. The loop continues while retVal
			/// is empty, so an empty entry does not stop it from reaching a later entry for the
			/// same language. An empty string means none was found.
			/// </summary>
			internal string ExtraInfo(string language)
			{
				string retVal = "";
				language = language.ToUpper();
				for (int languageIndex = 0; languageIndex < extraInfo.Length && retVal.Length == 0; languageIndex++)
				{
					if (extraInfo[languageIndex].Language.Equals(language))
					{
						retVal = extraInfo[languageIndex].ExtraInfo;
					}
				}
				return retVal;
			}
		}

		//============================================================================================================= XmlGdcObject ----//
		public class XmlGdcObject
		{
			/// <summary>
			/// Fills three outputs, all empty by default. When the unit is set, is not "none" and a
			/// unit object is linked, unitGdcObject becomes prefix + "33_" + unit object number +
			/// "_1", and unitVal becomes the linked choice's current database value, read through
			/// the get event. For example, prefix "AB_" and unitobject "12" give "AB_33_12_1". For
			/// unit "UseUnitFromConverter" with no link, the same propRef is built with unitVal
			/// "-1".
			/// </summary>
			public void GetUnitProperties(out string unit, out string unitGdcObject, out string unitVal)
			{
				unitVal = "";
				unitGdcObject = "";
				unit = "";
				string prefix = dec.gdcObjectPrefix;
				if (Unit != null)
				{
					unit = Unit;
					if (Unit.Length > 0 && !Unit.Equals("none"))
					{
						if (UnitGdcObject != null)
						{
							if (XmlGdcObjectForUnit != null)
							{
								unitGdcObject = prefix + "33_" + UnitGdcObject + "_1";
								unitVal = XmlGdcObjectForUnit.Value.DatabaseValue;
							}
							else
							{
								if (Unit.Equals("UseUnitFromConverter"))
								{
									unitGdcObject = prefix + "33_" + UnitGdcObject + "_1";
									unitVal = "-1";
								}
							}

						}
					}
				}
			}

			public bool VisibleInUserInterface
			{
				get
				{
					// Only user-interface list objects can be visible, and only through their
					// group's hardware option link. An on group makes them visible; a conditional
					// group makes them visible only while its choice object's database value
					// equals OnVal; an off group or no link hides them. The type checks use exact
					// runtime types. The conditional's subnr and objectnr must name a
					// single-choice object that the decoder can find, since the result is cast and
					// dereferenced without a null check.
					bool retVal = false;
					if (userInfoList == true)
					{
						XmlGdcHardwareOptionGroup grp = parent.HardwareOptionGroup;
						if (grp != null)
						{
							if (grp.GetType() == typeof(XmlGdcHardwareOptionOnGroup))
							{
								retVal = true;
							}
							else
							{
								if (grp.GetType() == typeof(XmlGdcHardwareOptionConditionalGroup))
								{
									XmlGdcHardwareOptionConditionalGroup grpCondOn =
										(XmlGdcHardwareOptionConditionalGroup)grp;
									XmlGdcObjectSingleChoice singleChoice =
										(XmlGdcObjectSingleChoice)dec.GetGdcObject(grpCondOn.SubNo, grpCondOn.ObjectNo, true);
									if (grpCondOn.OnVal.Equals(singleChoice.Value.DatabaseValue))
									{
										retVal = true;
									}
								}
							}
						}
					}

					return retVal;
				}
			}
			private XmlNode gdcObject = null;
			private string gdcObjectType = "";
			private string subNo = "";
			private string objectNo = "";
			private string storageType = "";
			private string unit = "";
			private string unitGdcObject = "";

			private ReadWriteEnum readWrite = ReadWriteEnum.NoInfo;
			/// <summary>
			/// The values are distinct bits, but each object holds exactly one of them, chosen from
			/// its read__write attribute.
			/// </summary>
			public enum ReadWriteEnum
			{
				NoInfo = 0,
				CanReadNoWrite = 1,
				CanReadCanWrite = 2,
				MustReadNoWrite = 4,
				MustReadSoftwareNoWrite = 8,
				MustReadCanWrite = 16
			}
			private XmlGdcObjectGroup parent = null;
			private Decoder dec = null;

			/// <summary>
			/// Holds prefix + subnr + "_" + objectnr without the trailing sequence number.
			/// Subclasses append "_1" or "_2" for their value keys, and the index table stores this
			/// text as the lookup key.
			/// </summary>
			protected string propRefPart = null;

			public string PropRef1
			{
				get
				{
					// For example, prefix "AB_", subnr "10" and objectnr "7" give "AB_10_7_1".
					// PropRef2 ends in "_2", and GetAllObjects uses it only for double value
					// objects.
					return dec.gdcObjectPrefix + subNo + "_" + ObjectNo + "_" + 1;
				}
			}

			public string PropRef2
			{
				get
				{
					return dec.gdcObjectPrefix + subNo + "_" + ObjectNo + "_" + 2;
				}
			}

			public string UnitGdcObject
			{
				get
				{
					return unitGdcObject;
				}
			}

			public string UnitGdcObjectPropRef
			{
				get
				{
					// Uses the same "33" sub number as GetUnitProperties, but takes
					// ConverterSpecifics.Prefix. SetDataset copies that prefix into
					// gdcObjectPrefix, so both produce the same text.
					return dec.ConverterSpecifics.Prefix + "33" + "_" + unitGdcObject + "_" + 1;
				}
			}

			/// <summary>
			/// False for objects that come from a _FULLLIST converter.
			/// </summary>
			protected bool userInfoList = false;

			/// <summary>
			/// subnr, objectnr, type and unit are required, and unitobject is optional. The
			/// constructor registers the object in the decoder's index table with its group and
			/// object positions. It also reads ConverterSpecifics, which therefore must already be
			/// parsed when the dataset file is read.
			/// </summary>
			internal XmlGdcObject(XmlGdcObjectGroup parent, System.Xml.XmlNode gdcObject, Decoder dec, bool userInfoList, int groupIndx, int objectIndx)
			{
				this.dec = dec;
				this.parent = parent;
				gdcObjectType = gdcObject.Name;
				subNo = gdcObject.Attributes.GetNamedItem("subnr").Value;
				objectNo = gdcObject.Attributes.GetNamedItem("objectnr").Value;
				storageType = gdcObject.Attributes.GetNamedItem("type").Value;
				unit = gdcObject.Attributes.GetNamedItem("unit").Value;
				if (gdcObject.Attributes.GetNamedItem("unitobject") != null)
				{
					unitGdcObject = gdcObject.Attributes.GetNamedItem("unitobject").Value;
				}

				this.gdcObject = gdcObject;
				this.userInfoList = userInfoList;
				propRefPart = dec.ConverterSpecifics.Prefix + subNo + "_" + objectNo;
				// A missing attribute means NoInfo, and an unknown value becomes CanReadNoWrite
				// and is reported.
				if (gdcObject.Attributes.GetNamedItem("read__write") != null)
				{
					string readWriteValue = gdcObject.Attributes.GetNamedItem("read__write").Value;
					switch (readWriteValue)
					{
						case "can_read__no_write":
							readWrite = ReadWriteEnum.CanReadNoWrite;
							break;
						case "can_read__can_write":
							readWrite = ReadWriteEnum.CanReadCanWrite;
							break;
						case "must_read__no_write":
							readWrite = ReadWriteEnum.MustReadNoWrite;
							break;
						case "must_read_software__no_write":
							readWrite = ReadWriteEnum.MustReadSoftwareNoWrite;
							break;
						case "must_read__can_write":
							readWrite = ReadWriteEnum.MustReadCanWrite;
							break;
						default:
							readWrite = ReadWriteEnum.CanReadNoWrite;
							ErrorHandler.GetInstance().Error("Unknown read__write attribute value in gdc xml file for object " + subNo + "," + objectNo);
							break;
					}
				}
				else
				{
					readWrite = ReadWriteEnum.NoInfo;
				}
				dec.AddObjectToTable(propRefPart, userInfoList, groupIndx, objectIndx);
			}

			public string Type
			{
				get
				{
					return gdcObjectType;
				}
			}

			public string SubNo
			{
				get
				{
					return subNo;
				}
			}

			public string ObjectNo
			{
				get
				{
					return objectNo;
				}
			}

			public string StorageType
			{
				get
				{
					return storageType;
				}
			}

			public string Unit
			{
				get
				{
					return unit;
				}
			}

			public ReadWriteEnum ReadWrite
			{
				get
				{
					return readWrite;
				}
			}

			public XmlGdcObjectGroup ParentObjectGroup
			{
				get
				{
					return parent;
				}
			}

			public bool UserInfoList
			{
				get
				{
					return userInfoList;
				}
			}

			public bool MustRead
			{
				get
				{
					bool retVal = (readWrite == ReadWriteEnum.MustReadCanWrite || readWrite == ReadWriteEnum.MustReadNoWrite || readWrite == ReadWriteEnum.MustReadSoftwareNoWrite);
					return retVal;
				}
			}

			public bool WriteAllowed
			{
				get
				{
					// NoInfo counts as writable, which matches the selection made by
					// GetAllWritableObjects.
					bool retVal = (readWrite == ReadWriteEnum.CanReadCanWrite || readWrite == ReadWriteEnum.MustReadCanWrite || readWrite == ReadWriteEnum.NoInfo);
					return retVal;
				}
			}

			public bool MustBeStoredInKango
			{
				get
				{
					// With explicit read/write info, only the must-read kinds are stored. Without
					// it, full-list objects are stored and user-interface objects are not.
					bool retVal = (readWrite == ReadWriteEnum.MustReadCanWrite || readWrite == ReadWriteEnum.MustReadNoWrite || readWrite == ReadWriteEnum.MustReadSoftwareNoWrite);
					if (readWrite == ReadWriteEnum.NoInfo)
					{
						retVal = !userInfoList;
					}
					return retVal;
				}
			}

			public virtual int Length
			{
				get
				{
					// -1 means no fixed length; the value object classes override this.
					return -1;
				}
			}

			public virtual bool Validate(out string validationError, string language)
			{
				// The base type is created for unknown element tags, and it fails validation every
				// time.
				validationError = "base class XmlGdcObject can not be validated";
				return false;
			}

			public virtual bool Validate(out string validationError, string language, string value1, string value2)
			{
				validationError = "base class XmlGdcObject can not be validated";
				return false;
			}

			public virtual int GetProperties(out string propRef, out string databaseVal1, out string databaseVal2, out int length, out string storageType, out bool isDefault, out string unit, out string unitGdcObject, out string unitVal)
			{
				// Returns the number of database values the object has: 1 here and for single
				// value and choice objects, 2 for double values. The base fills neutral defaults,
				// PropRef1, the raw storage type and the unit outputs, and the subclasses
				// overwrite the value fields.
				int retVal = 1;
				databaseVal1 = "";
				databaseVal2 = "";
				length = -1;
				isDefault = true;
				storageType = this.storageType;
				propRef = this.PropRef1;
				GetUnitProperties(out unit, out unitGdcObject, out unitVal);
				return retVal;
			}

			/// <summary>
			/// Set by the third pass of XmlGdcUnitObjectList. It stays null when the object has no
			/// unit object, or when no single-choice definition was found for it.
			/// </summary>
			private XmlGdcObjectSingleChoice xmlGdcObjectForUnit = null;

			public XmlGdcObjectSingleChoice XmlGdcObjectForUnit
			{
				get
				{
					return xmlGdcObjectForUnit;
				}
				set
				{
					xmlGdcObjectForUnit = value;
				}
			}
		}

		//============================================================================================================= XmlGdcObjectSingleValue ----//
		public class XmlGdcObjectSingleValue : XmlGdcObject
		{
			private XmlGdcObjectNameComposite name;
			private XmlGdcObjectValue value;
			private XmlGdcObjectExtraInfoComposite extraInfo;

			/// <summary>
			/// The children are taken by position: 0 for names, 1 for the value and 2 for extra
			/// info. The value's key is propRefPart + "_1".
			/// </summary>
			internal XmlGdcObjectSingleValue(XmlGdcObjectGroup parent, System.Xml.XmlNode gdcObject, Decoder dec, bool userInterfaceList, int groupIndx, int objectIndx)
				: base(parent, gdcObject, dec, userInterfaceList, groupIndx, objectIndx)
			{
				name = new XmlGdcObjectNameComposite(gdcObject.ChildNodes[0]);
				value = new XmlGdcObjectValue(gdcObject.ChildNodes[1], this.propRefPart + "_1", dec, this);
				extraInfo = new XmlGdcObjectExtraInfoComposite(gdcObject.ChildNodes[2]);
			}

			public string Name(string language)
			{
				return name.Name(language);
			}

			public XmlGdcObjectValue Value
			{
				get
				{
					return value;
				}
			}

			public string ExtraInfo(string language)
			{
				return extraInfo.ExtraInfo(language);
			}

			public override int GetProperties(out string propRef, out string databaseVal1, out string databaseVal2, out int length, out string storageType, out bool isDefault, out string unit, out string unitGdcObject, out string unitVal)
			{
				int retVal = base.GetProperties(out propRef, out databaseVal1, out databaseVal2, out length, out storageType, out isDefault, out unit, out unitGdcObject, out unitVal);
				// Reading the database value raises the get event.
				databaseVal1 = this.Value.DatabaseValue;
				length = this.Value.Length;
				// isDefault compares text exactly, so "5.0" and "5" count as different. An "array"
				// storage type, compared exactly, is reported together with its length; for
				// example, length 8 gives "byte[8]".
				isDefault = databaseVal1.Equals(Value.DefaultValue);
				if (storageType.Equals("array"))
				{
					storageType = "byte[" + length.ToString() + "]";
				}

				return retVal;
			}

			public override int Length
			{
				get
				{
					return this.Value.Length;
				}
			}

			public override bool Validate(out string validationError, string language)
			{
				// Validates the current database value, which raises the get event.
				return Validate(out validationError, language, Value.DatabaseValue, "");
			}

			public override bool Validate(out string validationError, string language, string value1, string valu2)
			{
				// The range check runs only when the value, min and max all pass
				// RDouble.IsNumeric. The bounds are inclusive: with min 0 and max 255, 255 passes
				// and 256 fails with "must be less than 255". Otherwise, numeric storage types
				// fail with a message listing all three texts, while array, char and unknown types
				// pass unchecked. The second value is ignored.
				bool retVal = true;
				bool isNumeric = RDouble.IsNumeric(value1);
				isNumeric &= RDouble.IsNumeric(this.Value.MinValue);
				isNumeric &= RDouble.IsNumeric(this.Value.MaxValue);
				validationError = "";
				if (isNumeric)
				{
					RDouble db = new RDouble(value1);
					RDouble min = new RDouble(this.Value.MinValue);
					RDouble max = new RDouble(this.Value.MaxValue);
					if (db.ToDouble() < min.ToDouble())
					{
						validationError = "single value object " + PropRef1 + " must be higher than " + Value.MinValue;
						retVal = false;
					}
					if (db.ToDouble() > max.ToDouble())
					{
						validationError = "single value object " + PropRef1 + " must be less than " + Value.MaxValue;
						retVal = false;
					}
				}
				else
				{
					switch (this.StorageType.ToLower())
					{
						case "array":
							break;
						case "byte":
						case "ulong":
						case "word":
						case "long":
						case "float":
						case "integer":
						case "double":
							validationError = "single value object " + PropRef1 + " is numeric but the min value, max value or database value is not a number. min=" + Value.MinValue + ", max=" + Value.MaxValue + ", value=" + value1 + "";
							retVal = false;
							break;
						case "char":
							break;
						default:
							break;
					}

				}
				return retVal;
			}

		}


		//============================================================================================================= XmlGdcObjectCompareRule ----//
		public class XmlGdcObjectCompareRule
		{
			private string compareRule;

			/// <summary>
			/// Reads the rule name from the value attribute. XmlGdcObjectDoubleValue.Validate
			/// handles lessThan, lessThanEqual, moreThan, moreThanEqual, equal and unEqual.
			/// </summary>
			internal XmlGdcObjectCompareRule(XmlNode compareRule)
			{
				this.compareRule = compareRule.Attributes.GetNamedItem("value").Value;
			}

			public string CompareRule
			{
				get
				{
					return compareRule;
				}
			}

		}
		//============================================================================================================= XmlGdcObjectDoubleValue ----//
		public class XmlGdcObjectDoubleValue : XmlGdcObject
		{
			private XmlGdcObjectCompareRule compareRule;
			private XmlGdcObjectNameComposite name1;
			private XmlGdcObjectValue value1;
			private XmlGdcObjectExtraInfoComposite extraInfo1;
			private XmlGdcObjectNameComposite name2;
			private XmlGdcObjectValue value2;
			private XmlGdcObjectExtraInfoComposite extraInfo2;

			/// <summary>
			/// Seven children are taken by position: 0 is the compare rule, 1 to 3 are the name,
			/// value and extra info of value 1, and 4 to 6 the same for value 2. The value keys end
			/// in "_1" and "_2".
			/// </summary>
			internal XmlGdcObjectDoubleValue(XmlGdcObjectGroup parent, System.Xml.XmlNode gdcObject, Decoder dec, bool userInterfaceList, int groupIndx, int objectIndx)
				: base(parent, gdcObject, dec, userInterfaceList, groupIndx, objectIndx)
			{
				compareRule = new XmlGdcObjectCompareRule(gdcObject.ChildNodes[0]);

				name1 = new XmlGdcObjectNameComposite(gdcObject.ChildNodes[1]);
				value1 = new XmlGdcObjectValue(gdcObject.ChildNodes[2], this.propRefPart + "_1", dec, this);
				extraInfo1 = new XmlGdcObjectExtraInfoComposite(gdcObject.ChildNodes[3]);
				name2 = new XmlGdcObjectNameComposite(gdcObject.ChildNodes[4]);

				value2 = new XmlGdcObjectValue(gdcObject.ChildNodes[5], this.propRefPart + "_2", dec, this);
				extraInfo2 = new XmlGdcObjectExtraInfoComposite(gdcObject.ChildNodes[6]);
			}

			public string CompareRule
			{
				get
				{
					return compareRule.CompareRule;
				}
			}

			public string Name1(string language)
			{
				return name1.Name(language);
			}

			public XmlGdcObjectValue Value1
			{
				get
				{
					return value1;
				}
			}

			public string ExtraInfo1(string language)
			{
				return extraInfo1.ExtraInfo(language);
			}

			public string Name2(string language)
			{
				return name2.Name(language);
			}

			public XmlGdcObjectValue Value2
			{
				get
				{
					return value2;
				}
			}

			public string ExtraInfo2(string language)
			{
				return extraInfo2.ExtraInfo(language);
			}

			public override int GetProperties(out string propRef, out string databaseVal1, out string databaseVal2, out int length, out string storageType, out bool isDefault, out string unit, out string unitGdcObject, out string unitVal)
			{
				// Both database values are read, each raising the get event. isDefault needs both
				// to equal their defaults, and the length comes from value 1 only. The result 2
				// tells callers to use both PropRef1 and PropRef2.
				int retVal = base.GetProperties(out propRef, out databaseVal1, out databaseVal2, out length, out storageType, out isDefault, out unit, out unitGdcObject, out unitVal);
				databaseVal1 = Value1.DatabaseValue;
				databaseVal2 = Value2.DatabaseValue;
				length = Value1.Length;
				isDefault = (databaseVal1.Equals(Value1.DefaultValue) && databaseVal2.Equals(Value2.DefaultValue));
				retVal = 2;
				if (storageType.Equals("array"))
				{
					storageType = "byte[" + length.ToString() + "]";
				}

				return retVal;
			}

			public override int Length
			{
				get
				{
					return this.Value1.Length;
				}
			}

			public override bool Validate(out string validationError, string language)
			{
				return Validate(out validationError, language, Value1.DatabaseValue, Value2.DatabaseValue);
			}

			public override bool Validate(out string validationError, string language, string value1, string value2)
			{
				bool retVal = true;
				// All six texts must be numeric for any check to run. Each range check and the
				// compare rule overwrite validationError, so when several checks fail only the
				// last message remains, while the result is false.
				bool isNumeric = RDouble.IsNumeric(value1);
				isNumeric &= RDouble.IsNumeric(value2);
				isNumeric &= RDouble.IsNumeric(this.Value1.MinValue);
				isNumeric &= RDouble.IsNumeric(this.Value1.MaxValue);
				isNumeric &= RDouble.IsNumeric(this.Value2.MinValue);
				isNumeric &= RDouble.IsNumeric(this.Value2.MaxValue);
				validationError = "";
				if (isNumeric)
				{
					RDouble db1 = new RDouble(value1);
					RDouble min1 = new RDouble(this.Value1.MinValue);
					RDouble max1 = new RDouble(this.Value1.MaxValue);
					RDouble db2 = new RDouble(value2);
					RDouble min2 = new RDouble(this.Value2.MinValue);
					RDouble max2 = new RDouble(this.Value2.MaxValue);
					double double1 = db1.ToDouble();
					double double2 = db2.ToDouble();
					if (double1 < min1.ToDouble())
					{
						validationError = "double value object " + PropRef1 + " must be higher than " + Value1.MinValue;
						retVal = false;
					}
					if (double1 > max1.ToDouble())
					{
						validationError = "double value object " + PropRef1 + " must be less than " + Value1.MaxValue;
						retVal = false;
					}
					if (double2 < min2.ToDouble())
					{
						validationError = "double value object " + PropRef2 + " must be higher than " + Value2.MinValue;
						retVal = false;
					}
					if (double2 > max2.ToDouble())
					{
						validationError = "double value object " + PropRef2 + " must be less than " + Value2.MaxValue;
						retVal = false;
					}

					// Compares value 1 against value 2. For example, lessThan with 5 and 5 fails
					// because 5 >= 5, while lessThanEqual accepts it. "none", "default" and
					// unknown rules add no check.
					switch (this.compareRule.CompareRule)
					{
						case "lessThan":
							if (double1 >= double2)
							{
								retVal = false;
								validationError = "double value object " + this.name1.Name(language) +
									"' with numbers '" + SubNo + "," + ObjectNo + ",1'" +
									" must be less than " +
									"'double value object '" + this.name2.Name(language) +
									"' with numbers '" + SubNo + "," + ObjectNo + ",2'.";
							}
							break;
						case "lessThanEqual":
							if (double1 > double2)
							{
								retVal = false;
								validationError = "double value object '" + this.name1.Name(language) +
									"' with numbers '" + SubNo + "," + ObjectNo + ",1'" +
									" must be less than or equal to" +
									"'double value object '" + this.name2.Name(language) +
									"' with numbers '" + SubNo + "," + ObjectNo + ",2'.";
							}
							break;
						case "moreThan":
							if (double1 <= double2)
							{
								retVal = false;
								validationError = "double value object '" + this.name1.Name(language) +
									"' with numbers '" + SubNo + "," + ObjectNo + ",1'" +
									" must be more than " +
									"'double value object '" + this.name2.Name(language) +
									"' with numbers '" + SubNo + "," + ObjectNo + ",2'.";
							}
							break;
						case "moreThanEqual":
							if (double1 < double2)
							{
								retVal = false;
								validationError = "double value object '" + this.name1.Name(language) +
									"' with numbers '" + SubNo + "," + ObjectNo + ",1'" +
									" must be more than or equal to" +
									"'double value object '" + this.name2.Name(language) +
									"' with numbers '" + SubNo + "," + ObjectNo + ",2'.";
							}
							break;
						case "equal":
							if (double1 != double2)
							{
								retVal = false;
								validationError = "double value object '" + this.name1.Name(language) +
									"' with numbers '" + SubNo + "," + ObjectNo + ",1'" +
									" must be equal to " +
									"'double value object '" + this.name2.Name(language) +
									"' with numbers '" + SubNo + "," + ObjectNo + ",2'.";
							}
							break;
						case "unEqual":
							if (double1 == double2)
							{
								retVal = false;
								validationError = "double value object '" + this.name1.Name(language) +
									"' with numbers '" + SubNo + "," + ObjectNo + ",1'" +
									" must be unequal to " +
									"'double value object '" + this.name2.Name(language) +
									"' with numbers '" + SubNo + "," + ObjectNo + ",2'.";
							}
							break;
						case "none":
							break;
						case "default":
							break;
						default:
							break;
					}
				}
				else
				{
					switch (this.StorageType.ToLower())
					{
						case "array":
							break;
						case "byte":
						case "ulong":
						case "word":
						case "long":
						case "float":
						case "integer":
						case "double":
							validationError = "double value object " + PropRef1 + " is numeric but the min value, max value or database value is not a number. min1=" + Value1.MinValue + ", max1=" + Value1.MaxValue + ", value1=" + value1 + ", min2=" + Value2.MinValue + ", max2=" + Value2.MaxValue + ", value2='" + value2;
							retVal = false;
							break;
						case "char":
							break;
						default:
							break;
					}

				}
				return retVal;
			}
		}


		//============================================================================================================= XmlGdcObjectSingleChoice ----//
		public class XmlGdcObjectSingleChoice : XmlGdcObject
		{
			private XmlGdcObjectNameComposite name;
			private XmlGdcObjectChoiceValueComposite value;
			private XmlGdcObjectExtraInfoComposite extraInfo;

			/// <summary>
			/// The children are taken by position: 0 for names, 1 for the value composite holding
			/// the default and the allowed values, and 2 for extra info.
			/// </summary>
			internal XmlGdcObjectSingleChoice(XmlGdcObjectGroup parent, System.Xml.XmlNode gdcObject, Decoder dec, bool userInterfaceList, int groupIndx, int objectIndx)
				: base(parent, gdcObject, dec, userInterfaceList, groupIndx, objectIndx)
			{
				name = new XmlGdcObjectNameComposite(gdcObject.ChildNodes[0]);
				value = new XmlGdcObjectChoiceValueComposite(gdcObject.ChildNodes[1], this.propRefPart + "_1", dec);
				extraInfo = new XmlGdcObjectExtraInfoComposite(gdcObject.ChildNodes[2]);
			}

			public string Name(string language)
			{
				return name.Name(language);
			}

			public XmlGdcObjectChoiceValueComposite Value
			{
				get
				{
					return value;
				}
			}

			public string ExtraInfo(string language)
			{
				return extraInfo.ExtraInfo(language);
			}

			public override int GetProperties(out string propRef, out string databaseVal1, out string databaseVal2, out int length, out string storageType, out bool isDefault, out string unit, out string unitGdcObject, out string unitVal)
			{
				int retVal = base.GetProperties(out propRef, out databaseVal1, out databaseVal2, out length, out storageType, out isDefault, out unit, out unitGdcObject, out unitVal);
				// The length is -1 for choices. isDefault compares the current value text with the
				// default text.
				databaseVal1 = Value.DatabaseValue;
				length = -1;
				isDefault = databaseVal1.Equals(Value.DefaultValue);
				return retVal;
			}


			public override int Length
			{
				get
				{
					return -1;
				}
			}

			public override bool Validate(out string validationError, string language)
			{
				return Validate(out validationError, language, Value.DatabaseValue, "");
			}

			public override bool Validate(out string validationError, string language, string value1, string value2)
			{
				bool retVal = true;
				// Valid only when value1 equals one of the allowed values exactly. The error
				// message is preset and cleared on the first match, and value2 is ignored.
				retVal = false;
				validationError = "choice object " + PropRef1 + " can not have selection value " + value1;
				for (int indx = 0; retVal == false && indx < Value.Count; indx++)
				{
					if (value1.Equals(Value[indx].Value))
					{
						retVal = true;
						validationError = "";
					}
				}
				return retVal;
			}
		}


		//============================================================================================================= XmlGdcObjectName ----//
		public class XmlGdcObjectName
		{
			private string language = "";
			private string name = "";

			/// <summary>
			/// The language is upper-cased when read, so Name lookups ignore case.
			/// </summary>
			internal XmlGdcObjectName(XmlNode name)
			{
				language = name.Attributes.GetNamedItem("language").Value.ToUpper();
				this.name = name.Attributes.GetNamedItem("name").Value;
			}

			internal string Name
			{
				get
				{
					return name;
				}
			}

			internal string Language
			{
				get
				{
					return language;
				}
			}
		}

		//============================================================================================================= XmlGdcObjectNameComposite ----//
		public class XmlGdcObjectNameComposite
		{
			private XmlGdcObjectName[] objectName = null;

			internal XmlGdcObjectNameComposite(XmlNode objectNameComposite)
			{
				objectName = new XmlGdcObjectName[objectNameComposite.ChildNodes.Count];

				for (int nameIndex = 0; nameIndex < objectNameComposite.ChildNodes.Count; nameIndex++)
				{
					objectName[nameIndex] = new XmlGdcObjectName(objectNameComposite.ChildNodes[nameIndex]);
				}
			}

			/// <summary>
			/// Returns the first non-empty name for the language, or an empty string. An empty
			/// entry does not end the search.
			/// </summary>
			internal string Name(string language)
			{
				string retVal = "";
				language = language.ToUpper();
				for (int indx = 0; indx < objectName.Length && retVal.Length == 0; indx++)
				{
					if (objectName[indx].Language.Equals(language))
					{
						retVal = objectName[indx].Name;
					}
				}
				return retVal;
			}
		}

		//============================================================================================================= XmlGdcUnitObjectList ----//
		public class XmlGdcUnitObjectList
		{
			private Dictionary<string, XmlGdcObjectSingleChoice> unitObjectList =
				new Dictionary<string, XmlGdcObjectSingleChoice>();

			/// <summary>
			/// Maps a unit object number to the single-choice object that lists its units. It makes
			/// three passes over every converter, user-interface and full lists alike. Pass one
			/// collects the numbers named by objects whose unit is neither "none" nor
			/// "UseUnitFromConverter". Pass two fills each number with the first single-choice
			/// object with subnr "33" and that object number. Pass three gives each referring
			/// object its entry.
			/// </summary>
			internal XmlGdcUnitObjectList(XmlGdcConverterComposite converterComposite)
			{
				XmlGdcConverter converter = null;
				XmlGdcObjectGroup gdcObjectGroup = null;
				XmlGdcObject gdcObject = null;
				bool errorShown = false;

				//======================================================================================================= first pass - put all unit objects to list without gdc object definition ----//
				// fill up list with unit numbers - no definition
				for (int cnvIndx = 0; cnvIndx < converterComposite.Count; cnvIndx++)
				{
					converter = converterComposite[cnvIndx];
					for (int groupIndx = 0; groupIndx < converter.Count; groupIndx++)
					{
						gdcObjectGroup = converter[groupIndx];
						for (int objectIndx = 0; objectIndx < gdcObjectGroup.Count; objectIndx++)
						{
							gdcObject = gdcObjectGroup[objectIndx];
							if (gdcObject.UnitGdcObject.Length > 0
								&& !gdcObject.Unit.Equals("none")
								&& !gdcObject.Unit.Equals("UseUnitFromConverter"))
							{
								if (unitObjectList.ContainsKey(gdcObject.UnitGdcObject) == false)
								{
									unitObjectList.Add(gdcObject.UnitGdcObject, null);
								}
							}
						}
					}
				}
				//======================================================================================================= second pass - put all unit objects definitions ----//
				// put singlechoice objects definitions in the collection
				for (int cnvIndx = 0; cnvIndx < converterComposite.Count; cnvIndx++)
				{
					converter = converterComposite[cnvIndx];
					for (int groupIndx = 0; groupIndx < converter.Count; groupIndx++)
					{
						gdcObjectGroup = converter[groupIndx];
						for (int objectIndx = 0; objectIndx < gdcObjectGroup.Count; objectIndx++)
						{
							gdcObject = gdcObjectGroup[objectIndx];
							// Unit objects are looked for only under sub number 33; objects
							// elsewhere with the same object number are ignored.
							if (gdcObject.SubNo.Equals("33"))
							{
								if (unitObjectList.ContainsKey(gdcObject.ObjectNo) == true)
								{
									// Only the first single-choice object found for a number is
									// kept; later duplicates do not replace it.
									if (unitObjectList[gdcObject.ObjectNo] == null)
									{
										if (gdcObject.Type.Equals("SINGLE_CHOICE_OBJECT"))
										{
											unitObjectList[gdcObject.ObjectNo] = (XmlGdcObjectSingleChoice)gdcObject;
										}
										else
										{
											// Objects without read/write info are skipped
											// silently. The first mismatch in a build is shown as
											// an error, and later ones are only logged at level 9.
											if (gdcObject.ReadWrite != XmlGdcObject.ReadWriteEnum.NoInfo)
											{
												if (errorShown == false)
												{
													errorShown = true;
													ErrorHandler.GetInstance().Error("Gdc unit object '" + gdcObject.ObjectNo + "' should be of type SINGLE_CHOICE_OBJECT but is of type '" + gdcObject.Type + "'");
												}
												else
												{
													ErrorHandler.GetInstance().LogMessage(9, "Gdc unit object '" + gdcObject.ObjectNo + "' should be of type SINGLE_CHOICE_OBJECT but is of type '" + gdcObject.Type + "'");
												}
											}
										}
									}
								}
							}
						}
					}
				}
				//======================================================================================================= third pass - link unit-object with the unit number ----//
				// link unit-object with the unit number
				for (int cnvIndx = 0; cnvIndx < converterComposite.Count; cnvIndx++)
				{
					converter = converterComposite[cnvIndx];
					for (int groupIndx = 0; groupIndx < converter.Count; groupIndx++)
					{
						gdcObjectGroup = converter[groupIndx];
						for (int objectIndx = 0; objectIndx < gdcObjectGroup.Count; objectIndx++)
						{
							gdcObject = gdcObjectGroup[objectIndx];
							if (gdcObject.UnitGdcObject.Length > 0
								&& !gdcObject.Unit.Equals("none")
								&& !gdcObject.Unit.Equals("UseUnitFromConverter"))
							{
								// The condition matches pass one exactly, so every key exists. The
								// entry is null when pass two found no single-choice object for
								// it.
								gdcObject.XmlGdcObjectForUnit = unitObjectList[gdcObject.UnitGdcObject];
							}
						}
					}
				}
			}

			internal XmlGdcObjectSingleChoice this[string unitObject]
			{
				get
				{
					// Null both for unknown numbers and for numbers whose definition was never
					// found.
					XmlGdcObjectSingleChoice retVal = null;
					if (unitObjectList.ContainsKey(unitObject) == true)
					{
						retVal = unitObjectList[unitObject];
					}
					return retVal;
				}
			}

		}
		//============================================================================================================= XmlGdcObjectGroupName ----//
		public class XmlGdcObjectGroupName
		{
			private string language = "";
			private string name = "";

			/// <summary>
			/// The language is upper-cased when read, so group name lookups ignore case.
			/// </summary>
			internal XmlGdcObjectGroupName(XmlNode name)
			{
				language = name.Attributes.GetNamedItem("language").Value.ToUpper();
				this.name = name.Attributes.GetNamedItem("name").Value;
			}

			internal string Name
			{
				get
				{
					return name;
				}
			}

			internal string Language
			{
				get
				{
					return language;
				}
			}
		}

		//============================================================================================================= XmlGdcObjectGroupNameComposite ----//
		public class XmlGdcObjectGroupNameComposite
		{
			private XmlGdcObjectGroupName[] objectGroupName = null;

			internal XmlGdcObjectGroupNameComposite(XmlNode objectGroupNameComposite)
			{
				objectGroupName = new XmlGdcObjectGroupName[objectGroupNameComposite.ChildNodes.Count];

				for (int nameIndex = 0; nameIndex < objectGroupNameComposite.ChildNodes.Count; nameIndex++)
				{
					objectGroupName[nameIndex] = new XmlGdcObjectGroupName(objectGroupNameComposite.ChildNodes[nameIndex]);
				}
			}

			/// <summary>
			/// Returns the first non-empty group name for the language, or an empty string.
			/// </summary>
			internal string Name(string language)
			{
				string retVal = "";
				language = language.ToUpper();
				for (int indx = 0; indx < objectGroupName.Length && retVal.Length == 0; indx++)
				{
					if (objectGroupName[indx].Language.Equals(language))
					{
						retVal = objectGroupName[indx].Name;
					}
				}
				return retVal;
			}
		}

		//============================================================================================================= XmlGdcObjectGroup ----//
		public class XmlGdcObjectGroup
		{
			private ErrorHandler errHandler;
			private XmlGdcObjectGroupNameComposite groupNameComposite = null;
			private XmlGdcObject[] gdcObject = null;
			private string gdcObjectType = "";
			private string groupId = "";
			private XmlGdcHardwareOptionGroup optionGroup = null;

			/// <summary>
			/// Child 0 holds the group names, and every later child is one object. Each object is
			/// created by element name, with its index within the group (child index - 1) and the
			/// group's index within its converter. An unknown tag still produces a base
			/// XmlGdcObject, which fills that slot.
			/// </summary>
			internal XmlGdcObjectGroup(XmlNode objectGroup, Decoder dec, bool userInterfaceList, int groupIndx)
			{
				errHandler = ErrorHandler.GetInstance();
				int indx = 0;
				try
				{
					groupId = objectGroup.Attributes.GetNamedItem("groupId").Value;
					groupNameComposite = new XmlGdcObjectGroupNameComposite(objectGroup.ChildNodes[0]);
					gdcObject = new XmlGdcObject[objectGroup.ChildNodes.Count - 1];
					for (indx = 0; indx < gdcObject.Length; indx++)
					{
						gdcObjectType = objectGroup.ChildNodes[indx + 1].Name;
						switch (gdcObjectType)
						{
							case "SINGLE_VALUE_OBJECT":
								gdcObject[indx] = new XmlGdcObjectSingleValue(this, objectGroup.ChildNodes[indx + 1], dec, userInterfaceList, groupIndx, indx);
								break;
							case "DOUBLE_VALUE_OBJECT":
								gdcObject[indx] = new XmlGdcObjectDoubleValue(this, objectGroup.ChildNodes[indx + 1], dec, userInterfaceList, groupIndx, indx);
								break;
							case "SINGLE_CHOICE_OBJECT":
								gdcObject[indx] = new XmlGdcObjectSingleChoice(this, objectGroup.ChildNodes[indx + 1], dec, userInterfaceList, groupIndx, indx);
								break;
							default:
								gdcObject[indx] = new XmlGdcObject(this, objectGroup.ChildNodes[indx + 1], dec, userInterfaceList, groupIndx, indx);
								errHandler.Error("Invalid GDC XML file : unknown GDC object tag");
								break;
						}
					}
				}
				catch (System.Exception e)
				{
					// indx is turned into the failing element's child index, since the objects
					// start at child 1. The group keeps whatever was built before the failure.
					indx++;
					string strError = "error decoding XML dataset file in class : XmlGdcObjectGroup : groupId ='" + groupId + "' and object within group = '" + indx + "' and InnerXml of gdcObject=\r\n" + objectGroup.ChildNodes[indx].InnerXml;
					errHandler.Error(e, strError);
				}
			}

			public string Name(string language)
			{
				return groupNameComposite.Name(language);
			}

			public int Count
			{
				get
				{
					return gdcObject.Length;
				}
			}

			public string GroupId
			{
				get
				{
					return groupId;
				}
			}

			public XmlGdcObject this[string subNo, string objectNo]
			{
				get
				{
					XmlGdcObject retVal = null;
					// A linear search that requires both numbers to match; it returns the first
					// match or null.
					for (int indx = 0; indx < gdcObject.Length && retVal == null; indx++)
					{
						if (gdcObject[indx].ObjectNo.Equals(objectNo) && gdcObject[indx].SubNo.Equals(subNo))
						{
							retVal = gdcObject[indx];
						}
					}
					return retVal;
				}
			}

			public XmlGdcObject this[int index]
			{
				get
				{
					return gdcObject[index];
				}
			}

			/// <summary>
			/// Called only by LinkHardwareOptionGroupsToGroups, which clears and sets the link on
			/// each SetDataset that reaches that step.
			/// </summary>
			internal void SetHardwareOptionGroup(XmlGdcHardwareOptionGroup optionGroup)
			{
				this.optionGroup = optionGroup;
			}

			public XmlGdcHardwareOptionGroup HardwareOptionGroup
			{
				get
				{
					return optionGroup;
				}
			}

		}

		//============================================================================================================= XmlGdcConverter ----//
		public class XmlGdcConverter
		{
			private XmlGdcObjectGroup[] xmlObjectGroup = null;
			private string vtype = "";

			/// <summary>
			/// A vtype containing "_FULLLIST" marks every object in the converter as a full-list
			/// object. Each child becomes a group with its position, and the index table records
			/// that position.
			/// </summary>
			internal XmlGdcConverter(XmlNode converter, Decoder dec)
			{
				vtype = converter.Attributes.GetNamedItem("vtype").Value;
				xmlObjectGroup = new XmlGdcObjectGroup[converter.ChildNodes.Count];
				bool userInterfaceList = (vtype.IndexOf("_FULLLIST") == -1);
				for (int indx = 0; indx < xmlObjectGroup.Length; indx++)
				{
					xmlObjectGroup[indx] = new XmlGdcObjectGroup(converter.ChildNodes[indx], dec, userInterfaceList, indx);
				}
			}
			public int Count
			{
				get
				{
					return xmlObjectGroup.Length;
				}
			}

			public string VType
			{
				get
				{
					return vtype;
				}
			}


			public XmlGdcObjectGroup this[string groupId]
			{
				get
				{
					XmlGdcObjectGroup retVal = null;
					// A group lookup by exact groupId; it returns the first match or null.
					for (int indx = 0; indx < xmlObjectGroup.Length && retVal == null; indx++)
					{
						if (xmlObjectGroup[indx].GroupId.Equals(groupId))
						{
							retVal = xmlObjectGroup[indx];
						}
					}
					return retVal;
				}
			}

			public XmlGdcObjectGroup this[int index]
			{
				get
				{
					return xmlObjectGroup[index];
				}
			}

		}

		//============================================================================================================= XmlGdcConverterComposite ----//
		public class XmlGdcConverterComposite
		{
			private string vNumberType;
			private XmlGdcConverter[] xmlConverter = null;

			/// <summary>
			/// Creates one XmlGdcConverter for each child of the document element, in order.
			/// </summary>
			internal XmlGdcConverterComposite(XmlNode converterComposite, string vNumberType, Decoder dec)
			{
				this.vNumberType = vNumberType;
				xmlConverter = new XmlGdcConverter[converterComposite.ChildNodes.Count];
				for (int indx = 0; indx < xmlConverter.Length; indx++)
				{
					xmlConverter[indx] = new XmlGdcConverter(converterComposite.ChildNodes[indx], dec);
				}
			}
			public int Count
			{
				get
				{
					return xmlConverter.Length;
				}
			}

			public XmlGdcConverter UserInterfaceGroupList
			{
				get
				{
					// Finds the converter whose vtype equals vNumberType exactly. The loop does
					// not stop, so with duplicates the last one wins, and the result is null when
					// none exists. Callers such as GetGdcObject and GetAllObjects use the result
					// without a null check.
					XmlGdcConverter retVal = null;
					for (int indx = 0; indx < xmlConverter.Length; indx++)
					{
						if (xmlConverter[indx].VType.Length >= 4)
						{
							if (xmlConverter[indx].VType.Equals(vNumberType))
							{
								retVal = xmlConverter[indx];
							}
						}
					}
					return retVal;
				}
			}

			public XmlGdcConverter FullList
			{
				get
				{
					XmlGdcConverter retVal = null;
					for (int indx = 0; indx < xmlConverter.Length; indx++)
					{
						// 13 is the 4-character type plus the 9 characters of "_FULLLIST". The
						// vtype must equal vNumberType + "_FULLLIST"; the last match wins, and the
						// result is null when none exists.
						if (xmlConverter[indx].VType.Length >= 13)
						{
							if (xmlConverter[indx].VType.Equals(vNumberType + "_FULLLIST"))
							{
								retVal = xmlConverter[indx];
							}
						}
					}
					return retVal;
				}
			}

			public XmlGdcConverter this[int i]
			{
				get
				{
					return xmlConverter[i];
				}
			}
		}

		//=============================================================================================== GetGdcObjectGroup ----//
		public XmlGdcObjectGroup GetGdcObjectGroup(string groupId)
		{
			// Searches only the user-interface list, so full-list groups are not reachable here. A
			// missing list throws NullReferenceException.
			return gdcConverterComposite.UserInterfaceGroupList[groupId];
		}

		//=============================================================================================== GetGdcObject ----//
		public XmlGdcObject GetGdcObject(string subNo, string objectNo, bool SearchAlsoFullList)
		{
			// The fast path looks up prefix + subNo + "_" + objectNo in the sorted view and takes
			// the stored group and object positions. The columns hold strings, so fullList comes
			// back as "True" or "False" for bool.Parse, and the indices come back as digits for
			// int.Parse.
			XmlGdcObject gdcObj = null;
			XmlGdcObjectGroup gdcObjGrp = null;
			int rowIndx = dvGdcObjects.Find(xmlGdcConverterSpecifics.Prefix + subNo + "_" + objectNo);
			bool fullList;
			int gdcObjGroupIndx, gdcObjIndx;
			if (rowIndx != -1)
			{
				fullList = bool.Parse(dvGdcObjects[rowIndx]["fullList"].ToString());
				gdcObjGroupIndx = int.Parse(dvGdcObjects[rowIndx]["groupIndx"].ToString());
				gdcObjIndx = int.Parse(dvGdcObjects[rowIndx]["objectIndx"].ToString());
				// A full-list hit is returned only when SearchAlsoFullList is set. Otherwise
				// gdcObj stays null and the linear searches below run.
				if (fullList == true)
				{
					gdcObj = SearchAlsoFullList ? gdcConverterComposite.FullList[gdcObjGroupIndx][gdcObjIndx] : null;
				}
				else
				{
					gdcObj = gdcConverterComposite.UserInterfaceGroupList[gdcObjGroupIndx][gdcObjIndx];
				}
			}

			// The fallback runs when the index has no row or gave nothing. It scans the
			// user-interface groups, then the full-list groups if allowed, and returns null if
			// both fail.
			if (gdcObj == null)
			{
				for (int i = 0; i < gdcConverterComposite.UserInterfaceGroupList.Count && gdcObj == null; i++)
				{
					gdcObjGrp = gdcConverterComposite.UserInterfaceGroupList[i];
					if (gdcObjGrp != null)
					{
						gdcObj = gdcObjGrp[subNo, objectNo];
					}
				}
			}

			if (gdcObj == null && SearchAlsoFullList)
			{
				for (int i = 0; i < gdcConverterComposite.FullList.Count && gdcObj == null; i++)
				{
					gdcObjGrp = gdcConverterComposite.FullList[i];
					if (gdcObjGrp != null)
					{
						gdcObj = gdcObjGrp[subNo, objectNo];
					}
				}
			}

			return gdcObj;
		}
		//=============================================================================================== ParseXml ----//
		private bool ParseXmlFile(string fileName, out bool sameAsPreviousFile)
		{
			// When fileName equals the last successful file, all work is skipped and the existing
			// model and index table are kept. Otherwise the index rows are cleared first, because
			// building the object model adds one row per object again.
			bool retVal = true;
			sameAsPreviousFile = false;
			if (lastPastGdcXmlFile.Equals(fileName))
			{
				sameAsPreviousFile = true;
			}
			else
			{
				sameAsPreviousFile = false;
				XmlDocument xmlDocument = new XmlDocument();
				try
				{
					dtGdcObjects.Rows.Clear();
					XmlReaderSettings settings = new XmlReaderSettings();
					settings.IgnoreComments = true;
					settings.IgnoreWhitespace = true;
					settings.ProhibitDtd = false;
					// DTD validation is enabled with no validation handler, so an invalid document
					// throws and is reported below.
					settings.ValidationType = ValidationType.DTD;
					using (XmlReader reader = XmlReader.Create(filePath + fileName, settings))
					{
						xmlDocument.Load(reader);
					}
					// The unit object list is built only after every object exists, since it links
					// objects across all converters.
					gdcConverterComposite = new XmlGdcConverterComposite(xmlDocument.DocumentElement, vNumberType, this);
					gdcUnitObjectList = new XmlGdcUnitObjectList(gdcConverterComposite);
				}
				catch (System.Exception e)
				{
					retVal = false;
					lastError = "Gdc dataset file " + filePath + fileName + " could not be parsed";
					errHandler.Error(e, lastError);
				}
				// A failed file clears the remembered name, so the next call with the same name
				// parses the file again.
				lastPastGdcXmlFile = retVal ? fileName : "";
			}
			return retVal;
		}

		public XmlGdcConverterSpecifics ConverterSpecifics
		{
			get
			{
				return xmlGdcConverterSpecifics;
			}
		}

		public XmlGdcHardwareOptions HardwareOptions
		{
			get
			{
				return xmlGdcHardwareOptions;
			}
		}

		public string[] GetAllObjects()
		{
			// Collects propRefs from the user-interface list and then the full list, keeping
			// first-seen order. Double value objects contribute both their _1 and _2 keys.
			// ArrayList.Contains keeps each key once, at the cost of a linear scan for every add.
			// Both lists must exist, since neither is checked for null.
			System.Collections.ArrayList retVal = new ArrayList();
			XmlGdcConverter uiList = gdcConverterComposite.UserInterfaceGroupList;
			XmlGdcConverter fullList = gdcConverterComposite.FullList;
			XmlGdcObjectGroup grp;
			XmlGdcObject obj;
			int i;
			for (i = 0; i < uiList.Count; i++)
			{
				grp = uiList[i];
				for (int j = 0; j < grp.Count; j++)
				{
					obj = grp[j];
					if (obj.GetType() == typeof(XmlGdcObjectDoubleValue))
					{
						if (retVal.Contains(obj.PropRef1) == false)
						{
							retVal.Add(obj.PropRef1);
						}
						if (retVal.Contains(obj.PropRef2) == false)
						{
							retVal.Add(obj.PropRef2);
						}
					}
					else
					{
						if (retVal.Contains(obj.PropRef1) == false)
						{
							retVal.Add(obj.PropRef1);
						}
					}
				}
			}
			for (i = 0; i < fullList.Count; i++)
			{
				grp = fullList[i];
				for (int j = 0; j < grp.Count; j++)
				{
					obj = grp[j];
					if (obj.GetType() == typeof(XmlGdcObjectDoubleValue))
					{
						if (retVal.Contains(obj.PropRef1) == false)
						{
							retVal.Add(obj.PropRef1);
						}
						if (retVal.Contains(obj.PropRef2) == false)
						{
							retVal.Add(obj.PropRef2);
						}
					}
					else
					{
						if (retVal.Contains(obj.PropRef1) == false)
						{
							retVal.Add(obj.PropRef1);
						}
					}
				}
			}
			string[] aRet = new string[retVal.Count];
			for (i = 0; i < retVal.Count; i++)
			{
				aRet[i] = (string)retVal[i];
			}
			return aRet;
		}

		public string[] GetAllWritableObjects()
		{
			// Uses the same walk and de-duplication as GetAllObjects, limited to NoInfo,
			// CanReadCanWrite and MustReadCanWrite objects, which is the same set that
			// WriteAllowed accepts.
			System.Collections.ArrayList retVal = new ArrayList();
			XmlGdcConverter uiList = gdcConverterComposite.UserInterfaceGroupList;
			XmlGdcConverter fullList = gdcConverterComposite.FullList;
			XmlGdcObjectGroup grp;
			XmlGdcObject obj;
			int i;
			bool addObject;
			for (i = 0; i < uiList.Count; i++)
			{
				grp = uiList[i];
				for (int j = 0; j < grp.Count; j++)
				{
					obj = grp[j];
					addObject = false;
					switch (obj.ReadWrite)
					{
						case XmlGdcObject.ReadWriteEnum.CanReadNoWrite:
						case XmlGdcObject.ReadWriteEnum.MustReadNoWrite:
						case XmlGdcObject.ReadWriteEnum.MustReadSoftwareNoWrite:
							addObject = false;
							break;
						case XmlGdcObject.ReadWriteEnum.NoInfo:
						case XmlGdcObject.ReadWriteEnum.CanReadCanWrite:
						case XmlGdcObject.ReadWriteEnum.MustReadCanWrite:
							addObject = true;
							break;
						default:
							break;
					}
					if (addObject == true)
					{
						if (obj.GetType() == typeof(XmlGdcObjectDoubleValue))
						{
							if (retVal.Contains(obj.PropRef1) == false)
							{
								retVal.Add(obj.PropRef1);
							}
							if (retVal.Contains(obj.PropRef2) == false)
							{
								retVal.Add(obj.PropRef2);
							}
						}
						else
						{
							if (retVal.Contains(obj.PropRef1) == false)
							{
								retVal.Add(obj.PropRef1);
							}
						}
					}
				}
			}
			for (i = 0; i < fullList.Count; i++)
			{
				grp = fullList[i];
				for (int j = 0; j < grp.Count; j++)
				{
					obj = grp[j];
					addObject = false;
					switch (obj.ReadWrite)
					{
						case XmlGdcObject.ReadWriteEnum.CanReadNoWrite:
						case XmlGdcObject.ReadWriteEnum.MustReadNoWrite:
						case XmlGdcObject.ReadWriteEnum.MustReadSoftwareNoWrite:
							addObject = false;
							break;
						case XmlGdcObject.ReadWriteEnum.NoInfo:
						case XmlGdcObject.ReadWriteEnum.CanReadCanWrite:
						case XmlGdcObject.ReadWriteEnum.MustReadCanWrite:
							addObject = true;
							break;
						default:
							break;
					}
					if (addObject == true)
					{
						if (obj.GetType() == typeof(XmlGdcObjectDoubleValue))
						{
							if (retVal.Contains(obj.PropRef1) == false)
							{
								retVal.Add(obj.PropRef1);
							}
							if (retVal.Contains(obj.PropRef2) == false)
							{
								retVal.Add(obj.PropRef2);
							}
						}
						else
						{
							if (retVal.Contains(obj.PropRef1) == false)
							{
								retVal.Add(obj.PropRef1);
							}
						}
					}
				}
			}
			string[] aRet = new string[retVal.Count];
			for (i = 0; i < retVal.Count; i++)
			{
				aRet[i] = (string)retVal[i];
			}
			return aRet;
		}


		//=============================================================================================== IsGdcObjectFormat ----//
		public bool IsGdcObjectFormat(string propRef)
		{
			// True when the prefix is longer than one character, and the text is at least prefix
			// length + 5 long and starts with the prefix, compared case-sensitively. For example,
			// with prefix "AB_", "AB_33_12_1" (10 >= 8) passes and "AB_1_1" (6) fails. The rest of
			// the text is not checked.
			bool retVal = false;
			if (this.gdcObjectPrefix.Length > 1)
			{
				if (propRef.Length >= gdcObjectPrefix.Length + 5) // length minimum 5
				{
					if (propRef.Substring(0, this.gdcObjectPrefix.Length).Equals(this.gdcObjectPrefix))
					{
						retVal = true;
					}
				}
			}
			return retVal;
		}

		//=============================================================================================== GetGdcObjectNo ----//
		public string GetGdcObjectNo(string propRef)
		{
			// Returns the text between the first underscore after the prefix and the next one, so
			// "AB_33_12_1" gives "12". With fewer than two underscores after the prefix, IndexOf
			// returns -1 and Substring throws.
			string retVal = "";
			if (propRef.Length >= gdcObjectPrefix.Length + 5) // length minimum 5
			{
				int indx = propRef.IndexOf('_', gdcObjectPrefix.Length);
				int indx2 = propRef.IndexOf('_', indx + 1);
				retVal = propRef.Substring(indx + 1, indx2 - indx - 1);
			}
			return retVal;
		}

		//=============================================================================================== GetGdcSubNo ----//
		public string GetGdcSubNo(string propRef)
		{
			// Returns the text from the end of the prefix up to the next underscore, so
			// "AB_33_12_1" gives "33".
			string retVal = "";
			if (propRef.Length >= gdcObjectPrefix.Length + 5) // length minimum 5
			{
				int indx = propRef.IndexOf('_', gdcObjectPrefix.Length);
				retVal = propRef.Substring(gdcObjectPrefix.Length, indx - gdcObjectPrefix.Length);
			}
			return retVal;
		}

		//=============================================================================================== GetDoubleVersionNo ----//

		public string GetDoubleVersionNo(string propRef)
		{
			// Returns the single character after the second underscore past the prefix.
			// "AB_33_12_1" gives "1", and a multi-digit sequence yields only its first digit.
			string retVal = "";
			//THC_1_1_1

			if (propRef.Length >= gdcObjectPrefix.Length + 5) // length minimum 5
			{
				int indx = propRef.IndexOf('_', gdcObjectPrefix.Length);
				int indx2 = propRef.IndexOf('_', indx + 1);
				retVal = propRef.Substring(indx2 + 1, 1);
			}
			return retVal;
		}
		public string GetGdcSeqNo(string propRef)
		{
			// Returns the same value as GetDoubleVersionNo under another name.
			return GetDoubleVersionNo(propRef);
		}
		//=============================================================================================== GetGdcObject ----//
		public XmlGdcObject GetGdcObject(string propRef, bool searchAlsoFullList)
		{
			// Returns null for text that fails IsGdcObjectFormat; otherwise it splits the text and
			// searches by sub and object number. The sequence part is ignored, so the _1 and _2
			// keys return the same double value object.
			XmlGdcObject retVal = null;
			if (IsGdcObjectFormat(propRef))
			{
				string subNo = this.GetGdcSubNo(propRef);
				string objectNo = this.GetGdcObjectNo(propRef);
				retVal = GetGdcObject(subNo, objectNo, searchAlsoFullList);
			}
			return retVal;
		}

		public XmlGdcObjectSingleChoice GetGdcUnitObject(string unitObject)
		{
			// propRef e.g. is GDC_1_33i_123_1 i=sequence no if one exists
			if (unitObject.IndexOf('_') != -1)
			{
				// Takes the text between the second and third underscores as the unit object
				// number; with prefix "AB_", "AB_33_12_1" gives "12". Text with fewer than three
				// underscores is used unchanged as the key, so a bare number such as "12" also
				// works.
				int firstPos = unitObject.IndexOf('_', 0);
				int secondPos = unitObject.IndexOf('_', firstPos + 1);
				if (secondPos != -1)
				{
					int thirdPos = unitObject.IndexOf('_', secondPos + 1);
					if (thirdPos != -1)
					{
						unitObject = unitObject.Substring(secondPos + 1, thirdPos - secondPos - 1);
					}
				}
			}
			// Null for unknown numbers and for numbers with no single-choice definition.
			return gdcUnitObjectList[unitObject];
		}

		//=============================================================================================== GetDefaultValue ----//
		public string GetDefaultValue(string propRef)
		{
			// A convenience overload that discards the found object.
			XmlGdcObject obj = null;
			return GetDefaultValue(propRef, out obj);
		}

		//=============================================================================================== GetDefaultValue ----//
		public string GetDefaultValue(string propRef, out XmlGdcObject obj)
		{
			// Returns an empty string when the text is not in GDC format or no object is found;
			// the search includes the full list. obj reports what was found, including base
			// objects whose type gives no default. For double values, a sequence digit of "1"
			// picks value 1, and anything else picks value 2.
			string retVal = "";
			obj = null;
			if (IsGdcObjectFormat(propRef))
			{
				string subNo = this.GetGdcSubNo(propRef);
				string objectNo = this.GetGdcObjectNo(propRef);
				obj = GetGdcObject(subNo, objectNo, true);
				if (obj != null)
				{
					switch (obj.Type)
					{
						case "SINGLE_VALUE_OBJECT":
							retVal = ((XmlGdcObjectSingleValue)obj).Value.DefaultValue;
							break;
						case "DOUBLE_VALUE_OBJECT":
							if (GetDoubleVersionNo(propRef).Equals("1"))
							{
								retVal = ((XmlGdcObjectDoubleValue)obj).Value1.DefaultValue;
							}
							else
							{
								retVal = ((XmlGdcObjectDoubleValue)obj).Value2.DefaultValue;
							}
							break;
						case "SINGLE_CHOICE_OBJECT":
							retVal = ((XmlGdcObjectSingleChoice)obj).Value.DefaultValue;
							break;
						default:
							break;
					}
				}
			}
			return retVal;
		}


		//=============================================================================================== GetDefaultValueText ----//
		public string GetDefaultValueText(string propRef, string language)
		{
			// Works like GetDefaultValue, but returns null when nothing is found, and for choice
			// objects turns the default value into its display name in the given language. That
			// default must be one of the allowed values, since the lookup result is dereferenced
			// without a check.
			string retVal = null;
			XmlGdcObject obj = null;
			if (IsGdcObjectFormat(propRef))
			{
				string subNo = this.GetGdcSubNo(propRef);
				string objectNo = this.GetGdcObjectNo(propRef);
				obj = GetGdcObject(subNo, objectNo, true);
				if (obj != null)
				{
					switch (obj.Type)
					{
						case "SINGLE_VALUE_OBJECT":
							retVal = ((XmlGdcObjectSingleValue)obj).Value.DefaultValue;
							break;
						case "DOUBLE_VALUE_OBJECT":
							if (GetDoubleVersionNo(propRef).Equals("1"))
							{
								retVal = ((XmlGdcObjectDoubleValue)obj).Value1.DefaultValue;
							}
							else
							{
								retVal = ((XmlGdcObjectDoubleValue)obj).Value2.DefaultValue;
							}
							break;
						case "SINGLE_CHOICE_OBJECT":
							retVal = ((XmlGdcObjectSingleChoice)obj).Value.DefaultValue;
							retVal = ((XmlGdcObjectSingleChoice)obj).Value[retVal].Name(language);
							break;
						default:
							break;
					}
				}
			}
			return retVal;
		}

		//=============================================================================================== Description ----//
		public string Description(string propRef, string language)
		{
			// Builds "group name (groupId) object name" in the given language. For example, group
			// "Motor" with id "G1" and object "Speed" gives "Motor (G1) Speed". Double values
			// append " 1" or " 2" after the matching name. The result is null when nothing is
			// found.
			string retVal = null;
			XmlGdcObject obj = null;
			if (IsGdcObjectFormat(propRef))
			{
				string subNo = this.GetGdcSubNo(propRef);
				string objectNo = this.GetGdcObjectNo(propRef);
				obj = GetGdcObject(subNo, objectNo, true);
				if (obj != null)
				{
					switch (obj.Type)
					{
						case "SINGLE_VALUE_OBJECT":
							XmlGdcObjectSingleValue singleVal = (XmlGdcObjectSingleValue)obj;
							retVal =
								singleVal.ParentObjectGroup.Name(language) +
								" (" + singleVal.ParentObjectGroup.GroupId + ") " +
								singleVal.Name(language);
							break;
						case "DOUBLE_VALUE_OBJECT":
							XmlGdcObjectDoubleValue doubleVal = (XmlGdcObjectDoubleValue)obj;
							if (GetDoubleVersionNo(propRef).Equals("1"))
							{
								retVal =
									doubleVal.ParentObjectGroup.Name(language) +
									" (" + doubleVal.ParentObjectGroup.GroupId + ") " +
									doubleVal.Name1(language) + " 1";

							}
							else
							{
								retVal =
									doubleVal.ParentObjectGroup.Name(language) +
									" (" + doubleVal.ParentObjectGroup.GroupId + ") " +
									doubleVal.Name2(language) + " 2";
							}
							break;
						case "SINGLE_CHOICE_OBJECT":
							XmlGdcObjectSingleChoice singleChoice = (XmlGdcObjectSingleChoice)obj;
							retVal =
								singleChoice.ParentObjectGroup.Name(language) +
								" (" + singleChoice.ParentObjectGroup.GroupId + ") " +
								singleChoice.Name(language);
							break;
						default:
							break;
					}
				}
			}
			return retVal;
		}
	}
}
