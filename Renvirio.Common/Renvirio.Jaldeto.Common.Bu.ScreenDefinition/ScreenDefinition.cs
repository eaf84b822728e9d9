using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Xml;


using Renvirio.Jaldeto.Common.Bu.Gdc;
using Renvirio.Common.Ui.ErrorHandling;
using Renvirio.Common.Bu.ExpressionEvaluator;
using Renvirio.Common.Bu.DraneVo;
using Double = Renvirio.Common.Bu.DraneVo.Double;


namespace Renvirio.Jaldeto.Common.Bu.ScreenDefinition
{
	[System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	internal class Resource1
	{
		private static System.Resources.ResourceManager resourceMan;
		
		private static System.Globalization.CultureInfo resourceCulture;
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resource1() {
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static System.Resources.ResourceManager ResourceManager {
			get {
				if ((object.ReferenceEquals(resourceMan, null))) {
					System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Renvirio.Jaldeto.Common.Bu.ScreenDefinition.Resource1", typeof(Resource1).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
		
		internal static System.Drawing.Bitmap EditDataset {
			get {
				object obj = ResourceManager.GetObject("EditDataset", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		
		internal static System.Drawing.Bitmap QuickSetup {
			get {
				object obj = ResourceManager.GetObject("QuickSetup", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
	}
	#region "Event args class used at SetData method of the screen definition section"
	/// <summary>
	///   Event args class (used at the dataHandler).
	/// </summary>
	/// <remarks>
	///   Used to pass the value that has to be actually set or read for a field;
	///   the field itself is not passed since the section class does not know which actual control
	///   the field belongs to, nor anything about visual controls.
	/// </remarks>
	public class ScreenDefinitionEventArgs : System.EventArgs
	{
		private	string     propRef;     //identifies the field that has to be changed/read
		private string     dataValue;     //contains the value to be changed/has been read
		private string     dataType;      //contains the type of the field (index, vtext, blob, etc
		private string     description;    //contains the description (e.g. used in a caption or when displaying error messages
		private CommandType command;     //indicates what the receiver has to do with the data
		/// <value>
		///   Property 
		/// </value>
		public string PropRef {
			get { return propRef;}
			set { propRef = value;}
		}
		/// <value>
		///   Property
		/// </value>
		public string Value {
			get { return dataValue;}
			set { dataValue = value;}
		}
		/// <value>
		///   Property
		/// </value>
		public string DataType {
			get { return dataType;}
			set { dataType = value;}
		}
		/// <value>
		///   Property
		/// </value>
		public string Description {
			get { return description;}
			set { description = value;}
		}
		/// <value>
		///   Property
		/// </value>
		public CommandType Command {
			get { return command;}
			set { command = value;}
		}
    /// <summary>
    ///   Command type enum (used at the dataHandler).
    /// </summary>
    /// <remarks>
    ///   For explanation of the enum values, see the documentation
    ///   on the data interface.
    /// </remarks>
		public enum CommandType
		{
			GetValue		= 0x0,				/* requesting a value				         */
			GetValueText	= 0x1,				/* requesting a value text  		     */
			SetValue		= 0x2,				/* sending a value					     */
			Combo			= 0x3,				/* request to popup a combobox		     */
			Button			= 0x4				/* sending button code (clicked)	     */
		}
	}
	#endregion
	#region "Class for holding one section of the xml file"
	///<summary>
	///  Defines a section of the screen definition as defined in the xml file
	///  The class also contains event handlers, which mush be called when the value of
	///  a field changes.
	///  
	///  note : the class is used for both the new-style screen definition section element(s) (child nodes to the 'screen' element)
	///  as well as the old-style list element(s) (child nodes to the 'drawing' element)
	///</summary>
	public class ScreenDefinitionSection
	{
		private const int maxFields = 100;
	
		private string title;					/* default title for the dialog box that displays this section				*/
		private int fieldCount;					/* nr of fields in this list												*/
		private EventHandler buttonHandler;		/* handler to be called when a button is clicked on the data screen 		*/
		private EventHandler comboHandler;		/* handler to be called when a combobox is to be filled on the data screen	*/
		private EventHandler dataHandler;		/* handler to used to get/set data on the data screen						*/
		private Color foreColor;
		private Color backColor;
		private Evaluator evaluator;			/* object used to evaluate expression contained within the xml file		*/

		/// <value>
		///   Property
		/// </value>
		public int MaxFields
		{
			get
			{
				return maxFields;
			}
		}

		/// <summary>
    ///   Initializes a new instance of the ScreenDefinitionSection class.
    /// </summary>
		public ScreenDefinitionSection()
		{
			field = new ScreenDefinitionField[maxFields];
			for (int i = 0; i < maxFields; i++)
				field[i] = new ScreenDefinitionField(this);

			columnWidth = 0;
			currentRow = 0;
			currentColumn = 0;
			evaluator = new Evaluator();
		}

		/// <summary>
		///   Set the handlers (event handler functions for button and combo clicks, and for data)
		/// </summary>
		/// <remarks>
		///   The handlers are normally set by the Reader class, which
		///   stores the handlers passed by the calling application, and passes them as it is instantiating the sections</remarks>
		/// <param name="processButtons">button handler</param>
		/// <param name="processCombos">combo handler</param>
		/// <param name="processData">data handler</param>
		public void SetHandlers(EventHandler processButtons, EventHandler processCombos, EventHandler processData)
		{
			buttonHandler = processButtons;
			comboHandler = processCombos;
			dataHandler = processData;
		}
		
		/// <summary>
		///    handle onclick event for a button
		/// </summary>
		/// <remarks>
		///   this method is connected to the onclick event handler of all the buttons iniside a section
		///   (the framework is that when the section is instantiated, the onclick is connected to this method
		///    when the user clicks the button, the connected method makes an even args structure with the propref and value
		///    and calls the calling application which has passed in the buttonhandler.
		/// </remarks>
		public EventHandler ButtonHandler
		{
			get { return buttonHandler; }
		}

		/// <summary>
		///    handle onfill event for a combo
		/// </summary>
		/// <remarks>
		///   this method is called when the user shows the list of combo values
		/// </remarks>
		public EventHandler ComboHandler
		{
			get { return comboHandler; }
		}
		
		/// <summary>
		///   Set the data
		/// </summary>
		/// <remarks>
		///   When a value is fetched from GDC or other source, it is shown on the input form.
		///   If the operator changes the value, a valuechanged event is fired on the control.
		///   This changed value is then send to calling application.
		/// </remarks>
		public void SetData(object sender, EventArgs e)
		{
			string propRef = null;
			string value = null;
			ScreenDefinitionField screenDefinitionField = null;

			switch (sender.GetType().ToString())
			{
				case "System.Windows.Forms.TextBox":
				{
					TextBox textbox = (TextBox) sender;
					propRef = textbox.Name;
					value = textbox.Text.Trim();
					screenDefinitionField = (ScreenDefinitionField) textbox.Tag;
					break;
				}
				case "System.Windows.Forms.ComboBox":
				{
					ComboBox combobox = (ComboBox) sender;
					propRef = combobox.Name;
                    if (combobox.SelectedValue != null)
                        value = combobox.SelectedValue.ToString();
                    else
                        value = "";
					screenDefinitionField = (ScreenDefinitionField) combobox.Tag;
					break;
				}
				case "System.Windows.Forms.DateTimePicker":
				{
					DateTimePicker datetimepicker = (DateTimePicker) sender;
					propRef = datetimepicker.Name;
					value = datetimepicker.Value.ToString("s").Substring(0,10);
					screenDefinitionField = (ScreenDefinitionField) datetimepicker.Tag;
					break;
				}
			}

		
			if (propRef != null)
			{
				// only used when the event handler is called from a valuechanged event
				if (screenDefinitionField != null)
				{
					screenDefinitionField.Value = value;
				}
				else
				{
					ErrorHandler.GetInstance().Error("ScreenDefinitionSection.SetData(" + propRef + ") : Tag not set");
				}
			
				ScreenDefinitionEventArgs e1 = new ScreenDefinitionEventArgs();
				e1.PropRef = propRef;
				e1.Value = value;
				e1.Command = ScreenDefinitionEventArgs.CommandType.SetValue;
				dataHandler(sender, e1);
			}
		}

		/// <summary>
		///   Set the data
		/// </summary>
		/// <remarks>
		/// used when the passed values have to be put on the screen
		/// this is used when the operator has just clicked a button, and the calling application asks the result
		/// so that the new result is shown on the screen
		/// </remarks>
		public void SetData(string propRef, string value)
		{
			ScreenDefinitionEventArgs e1 = new ScreenDefinitionEventArgs();
			e1.PropRef = propRef;
			e1.Value = value;
			e1.Command = ScreenDefinitionEventArgs.CommandType.SetValue;
			dataHandler(null, e1);
		}

		/// <summary>
		///   Get the data
		/// </summary>
		/// <remarks>
		/// <para>This method is called when a downstream object needs some value (gdc, other sections within the xml</para>
		/// </remarks>
		public string GetData(string propRef)
		{
			ScreenDefinitionEventArgs e1 = new ScreenDefinitionEventArgs();
			e1.PropRef = propRef;
			e1.Command = ScreenDefinitionEventArgs.CommandType.GetValue;
			dataHandler(null, e1);
			return e1.Value;
		}

		/// <summary>
		///   Get the data
		/// </summary>
		/// <remarks>
		///  this is used when a value has to be copied to a textbox, such as the version number (in the ob20 drawing section) property
		///  the value depends on the combobox selected item - it fetches the 'value' and not the 'text' of that key/value pair
		/// </remarks>
		public string GetDataValueText(string propRef)
		{
			ScreenDefinitionEventArgs e1 = new ScreenDefinitionEventArgs();
			e1.PropRef = propRef;
			e1.Command = ScreenDefinitionEventArgs.CommandType.GetValueText;
			dataHandler(null, e1);
			return e1.Value;
		}

		/// <summary>
		///   Get the data
		/// </summary>
		/// <remarks>
		/// A variant of this, but this time, the type and description are also returned. This is necessary since some gdc values (index numbers)
		/// have to be converted, and the list of combobox values is displayed.
		/// </remarks>
		public string GetData(string propRef, out string type, out string description)
		{
			ScreenDefinitionEventArgs e1 = new ScreenDefinitionEventArgs();
			e1.PropRef = propRef;
			e1.Command = ScreenDefinitionEventArgs.CommandType.GetValue;
			dataHandler(null, e1);
			type = e1.DataType;
			description = e1.Description;
			return e1.Value;
		}

		/// <summary>
		///   perform a gdc copy operation
		/// </summary>
		/// <remarks>
		///   a gdc copy is used to copy the result from a combobox selection, to the appropriate GDC datafield,
		///   performing the appropriate conversion (since for GDC, we need the index number of the selected item,
		///   or the ascii character equivalent of the index number, which the operator never sees)
		/// </remarks>
		private void GdcCopy(string tSheetPropRef, string gdcPropRef, string value, string defaultvalue, bool ascConversion, Jaldeto.Common.Bu.Gdc.Decoder gdcDecoder)
		{
			if (gdcDecoder != null)
			{
				try
				{
					if (tSheetPropRef.Length > 0 )
					{
						value = GetData(tSheetPropRef);
					}

					if (value.Length == 0)
					{
						int index = int.Parse(GetData(gdcPropRef));
						SetData(tSheetPropRef, index.ToString());
					}
					else
					{
						if (ascConversion)
						{
							value = Convert.ToInt16(value[0]).ToString();
						}
						Decoder.XmlGdcObject gdcObj = gdcDecoder.GetGdcObject(gdcPropRef, true);

						switch (gdcObj.Type)
						{
							case "SINGLE_CHOICE_OBJECT":
								Decoder.XmlGdcObjectSingleChoice scGdcObj = (Decoder.XmlGdcObjectSingleChoice) gdcObj;
								if (scGdcObj.Value[value] == null)
								{
									if (!defaultvalue.Equals(""))
									{
										value = defaultvalue;
									}
									else
									{
										value = "[DEFAULT]";
									}
								}
								break;
							case "SINGLE_VALUE_OBJECT":
							case "DOUBLE_VALUE_OBJECT":
								break;
							default:
								ErrorHandler.GetInstance().Error("Unknown GDC object type in GDC dataset XML file.");
								break;
						}
						SetData(gdcPropRef, value);
					}
				}
				catch (Exception ex)
				{
					ErrorHandler.Instance.Error("ScreenDefinitionSection.GdcCopy() : unable to copy " + tSheetPropRef + " to " + gdcPropRef + " : " + ex.Message);
				}
			}
			else
			{
				ErrorHandler.Instance.Error("ScreenDefinitionSection.GdcCopy() : gdcDecoder is null");
			}

		}

		/// <summary>
		///   process a whole secction
		/// </summary>
		/// <remarks>
		///  processsing may consist of :
		///  - checking range ok for input fields
		///  - performing gdc, vnr copy operations
		///  note, button operations are not performed here, they are not performed since the
		///  code that is executed here is used for testsheet widgets as well as for interaction with GDC (to populate the dataset)
		///  for widgets, a button press is handled immediately
		///  for gdc, the button press results in making a PLC job
		///  => the actual handling of button presses is controlled by the caller.
		/// </remarks>
		public bool ProcessSection(Decoder gdcDecoder, bool validate)
		{
			for (int i = 0; i < FieldCount; i++)
			{
				switch (field[i].type)
				{
					case ScreenDefinitionField.FieldType.Index :
					case ScreenDefinitionField.FieldType.Vtext :
					case ScreenDefinitionField.FieldType.Blob  :
					case ScreenDefinitionField.FieldType.Date :
						if (validate)
						{
							if (!field[i].Validate(field[i].FieldControl.Text))
							{
								if (field[i].FieldControl != null)
								{
									field[i].FieldControl.Focus();
									return false;
								}
							}
							else
							{
								SetData(field[i].name, field[i].Value);
							}
						}
						break;
					case ScreenDefinitionField.FieldType.Copy :
						if (CalculateBoolExpression(field[i].condition))
						{
							if (field[i].copyFrom == "")
							{
								switch (field[i].ValueExpressionType)
								{
									case ScreenDefinitionField.ExpressionType.Double:
										Double value = CalculateDoubleExpression(field[i].ValueExpression);
										SetData(field[i].name, value.ToString());
										break;
									case ScreenDefinitionField.ExpressionType.String:
										SetData(field[i].name, CalculateStringExpression(field[i].ValueExpression));
										break;
									case ScreenDefinitionField.ExpressionType.Bool:
										SetData(field[i].name, CalculateBoolExpression(field[i].ValueExpression).ToString());
										break;
									case ScreenDefinitionField.ExpressionType.None:
										SetData(field[i].name, field[i].Value);
										break;
								}
							}
							else
							{
								if (field[i].CopyValueText)
								{
									SetData(field[i].name,GetDataValueText(field[i].copyFrom));
								}
								else
								{
									SetData(field[i].name,GetData(field[i].copyFrom));
								}
							}
						}
						break;
					case ScreenDefinitionField.FieldType.GdcCopy :
						if (CalculateBoolExpression(field[i].condition))
						{
							GdcCopy(field[i].copyFrom, field[i].name, field[i].Value, field[i].defaultValue, field[i].AsciiConversion, gdcDecoder);
						}
						break;
				}
			}
			return true;
		}

		
		/// <summary>
		///  reload all field in the section to their default values and display them
		/// </summary>
		/// <remarks>
		/// this function is used to wipe out any user modifications to the displayed values
		/// for example, button caption could have been set programatically, and this method
		/// restores the original caption
		/// </remarks>
		public bool ReloadSection()
		{
			for (int i = 0; i < FieldCount; i++)
			{
				switch (field[i].type)
				{
					case ScreenDefinitionField.FieldType.Index :
					case ScreenDefinitionField.FieldType.Vtext :
					case ScreenDefinitionField.FieldType.Blob  :
					case ScreenDefinitionField.FieldType.Date :
						field[i].SetInitialValue();
						break;
				}
			}
			return true;
		}

		/// <summary>
		///  passes the parameters of the xml file screen definiton on to an expression evaluator
		/// </summary>
		/// <remarks>
		/// A variety of special characters within the xml file allow these parameters to be entered as special tags.
		/// This function interprets these tags, and looks up the corresponding value
		/// The string containing these tags can be an expression which is evaluated for a boolean result type,
		/// or it can be an expression that should be evaluated for a double result type, or a string type
		/// </remarks>
		private void ReplaceVariables(ref string expr, bool stringVar)
		{
			int i = expr.IndexOf("%");
			while (i != -1)
			{
				if (expr.Length > i + 1)
				{
					int j = expr.IndexOf('%', i + 1);
					if (j != -1)
					{
						string varname = expr.Substring(i + 1, (j - i - 1));
						string varref = expr.Substring(i, (j - i + 1));
						string varval = GetData(varname);

						if (stringVar)
						{
							expr = expr.Replace(varref, "\"" + varval + "\"");
						}
						else
						{
							expr = expr.Replace(varref, varval);
							i += (varval ?? "").Length - 1;
						}
					}
				}
				i = expr.IndexOf("%", i + 1);
			}
		}

		/// <summary>
		///   
		/// </summary>
		/// <remarks>
		/// Replace all the special tags in the passed expression with their actual values,
		/// then pass the result on to the expression evaluator.
		/// This function evaluates the expression for a boolean result type.
		/// </remarks>
		public bool CalculateBoolExpression(string expr)
		{
			bool result = true;
			if (expr != "")
			{
				ReplaceVariables(ref expr, false);
				result = evaluator.EvalToBool(expr);
			}
			return result;
		}

		/// <summary>
		///   
		/// </summary>
		/// <remarks>
		/// Replace all the special tags in the passed expression with their actual values,
		/// then pass the result on to the expression evaluator.
		/// This function evaluates the expression for double result type.
		/// </remarks>
		public Double CalculateDoubleExpression(string expr)
		{
			ReplaceVariables(ref expr, false);
			return evaluator.EvalToDouble(expr);
		}

		/// <summary>
		///   
		/// </summary>
		/// <remarks>
		/// Replace all the special tags in the passed expression with their actual values,
		/// then pass the result on to the expression evaluator.
		/// This function evaluates the expression for a string result type.
		/// </remarks>
		public string CalculateStringExpression(string expr)
		{
			ReplaceVariables(ref expr, true);
			return evaluator.EvalToString(expr);
		}

	
		public int FieldCount
		{
			get { return fieldCount;  }
			set { fieldCount = value; }
		}

		public Color ForeColor
		{
			get { return foreColor;  }
			set { foreColor = value; }
		}

		public Color BackColor
		{
			get { return backColor;  }
			set { backColor = value; }
		}

		/// <summary>
		///   the fields included in this section
		/// </summary>
		public ScreenDefinitionField[] field;

		public string Title
		{
			get { return title;  }
			set { title = value; }
		}

		/// <summary>
		///   the width of the largest field
		/// </summary>
		/// <remarks>
		///   when displaying the section, this is the width column width, it is
		///   the maximum width of the labels and input fields of all fields in this section
		/// </remarks>
		public int columnWidth;
	
		/// <summary>
		///   the number of the current row
		/// </summary>
		/// <remarks>
		///   keeps track of the row that we are on, can be incremented by the xml parser when
		///   reading in the xml file whilst determining the nr of rows in the section
		///   and is incremented when displaying this section too
		///   (both can't be used at the same time - have a single data input)
		/// </remarks>
		public int currentRow;
		
		/// <summary>
		///   the number of the current column
		/// </summary>
		/// <remarks>
		///   column number 0 is the leftmost column
		///   this number is incremented by the xml parser, when reading, a column jump takes place
		///   when displaying the section on-screen too
		///   (both can't be used at the same time - have a single data input)
		/// </remarks>
		public int currentColumn;
	}
	#endregion
	#region Class used to parse a value screen definition xml file
	/// <summary>
	///  This class is used to parse a screen definition xml file (or a quick setup xml file)
	/// </summary>
	/// <remarks>
	///  There are two versions of the screen, but the 'newer' version (screen) is the preferred version.
	///  The SelModule, DrawingSettings and DrawingVersion section, are written 'old style', that will not remain
	///  long (need conversion) but they are not paid any more attention for this reason
	///
	///   the class parses the xml file when is is instantiated, further method are then used to display
	///   the sections contained within the file.
	///</remarks>
	public class Reader
	{
		private ErrorHandler errHandler;				/* error handler functions for error and logging 					*/
		private string definitionFile;				/* the full definition pathname (subdirectory, filename and extension) 			*/
		private bool parsedOK;						/* true if the document parses as a valid xml document 				*/
		private string vNrType;						/* version number type section we're currently working on 			*/
		private XmlNode root;						/* root of the xml tree inside the xml file 						*/
		private XmlNode vNrNode;						/* node in the xml tree for this vnrtype							*/
		private EventHandler buttonHandler;			/* the button handler being used 									*/
		private EventHandler comboHandler;			/* the combo box handler being used									*/
		private EventHandler dataHandler;				/* the data handler being used										*/
		private Evaluator evaluator;					/* object used to evaluate expression contained within the xml file*/
	
		/// <summary>
		///   Initializes a new instance of the Reader class.
		/// </summary>
    /// <param name="defFile">xml filename</param>
    /// <remarks>
    ///   the constructor passes the file, which is then parsed as it is read
    ///   method such as ParsedOk and SetVNumberType can then be called
    ///   to fill the screen with some values from the xml file
    ///</remarks>
		public Reader(string defFile)
		{
			errHandler = ErrorHandler.GetInstance();
      errHandler.LogMessage(9, "ScreenDefinition.Reader.Reader(" + defFile + ") start");
			definitionFile = defFile;

			parsedOK = true;
			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				using (XmlTextReader reader = new XmlTextReader(definitionFile))
				{
					reader.EntityHandling = EntityHandling.ExpandEntities;
					xmlDoc.Load(reader);
				}
				root = xmlDoc.DocumentElement;
			}
			catch
			{
				parsedOK = false;
			}
			evaluator = new Evaluator();
      errHandler.LogMessage(9, "ScreenDefinition.Reader.Reader() end");
		}

    //----------------------------------------------------------------------------------
		/// <summary>
		///   connect the value screen event handler functions to the form
		/// </summary>
    /// <param name="processButtons">button handler</param>
    /// <param name="processCombos">combo handler</param>
    /// <param name="processData">data handler</param>
		public void SetHandlers(EventHandler processButtons, EventHandler processCombos, EventHandler processData)
		{
			buttonHandler = processButtons;
			comboHandler = processCombos;
			dataHandler = processData;
		}
		
		public bool ParsedOk
		{
			get { return parsedOK;}
		}

    //----------------------------------------------------------------------------------
		/// <summary>
		///   Find the node of the xml tree which has the passed version number type
		/// </summary>
    /// <param name="vnrtype">version number type</param>
    /// <value>
    ///   returns the node, remembers the node, and also the vnrtype for later use
    ///   other work will be based on this node (e.g., size, sections, fields, etc)
    ///</value>
		private XmlNode FindVnrNode(string vnrtype)
		{
			XmlNode inheritNode = null;

      errHandler.LogMessage(9, "ScreenDefinition.Reader.FindVnrNode(" + vnrtype + ") start");

			try
			{
				for (int i = 0; i < root.ChildNodes.Count; i++)
				{
					if (root.ChildNodes[i].Attributes?.GetNamedItem("id")?.Value == vnrtype)
					{
						inheritNode = root.ChildNodes[i].Clone();
						XmlNode n = inheritNode.Attributes.GetNamedItem("inherit");
						string replaceWith;
						if (n != null)
						{
							replaceWith = n.Value;
						}
						else
						{
							replaceWith = "";
						}

						if (replaceWith != "")
						{
							XmlNode inheritNode2 = FindVnrNode(replaceWith);
							if (inheritNode2 == null)
							{
								throw new Exception("Can not find section " + replaceWith);
							}

							for (int j = 0; j < inheritNode2.ChildNodes.Count; j++)
							{
								XmlNode node = inheritNode2.ChildNodes[j].Clone();
								inheritNode.AppendChild(node);
							}
						}
						break;
					}
				}
				if (inheritNode == null)
				{
					throw new Exception("Can not find section " + vnrtype);
				}
			}
			catch (Exception e)
			{
				errHandler.Error(e, "Error in " + definitionFile);
				inheritNode = null;
			}
      errHandler.LogMessage(9, "ScreenDefinition.Reader.FindVnrNode() end");			
			return inheritNode;
		}

    //----------------------------------------------------------------------------------
		/// <summary>
		///   Find the node of the xml tree which has the passed version number type
		///</summary>
    /// <param name="vnrtype">version number type</param>
    /// <value>
    ///   returns true if it is found, else false.
    /// </value>
    /// <remarks>
    ///   remembers the node, and also the vnrtype for later use
    ///   other work will be based on this node (e.g., size, sections, fields, etc)
    /// </remarks>
		public bool SetVNumberType(string vnrtype)
		{
			vNrType = vnrtype;
			vNrNode = FindVnrNode(vnrtype);
			if (vNrNode != null)
				return true;
			else
				return false;
		}

		/// <summary>
		///   return the number of sections for the version number node that was determined by the SetVNumberType method.
		///</summary>
    /// <value>
    ///   returns the number of child nodes - each section is one child node
    ///</value>
		public int NrSections
		{
			get {
				int i;
				try
				{
					i = vNrNode.ChildNodes.Count;
				}
				catch
				{
					i = 0;
				}
				return i;
			} 
		} 

    //----------------------------------------------------------------------------------
		/// <summary>
		///   looks up the attributes value from the passed fieldnode and sets the appropriate properties for the 'copy' field type 
		/// </summary>
    /// <param name="field">all the fields for the section</param>
    /// <param name="fieldNode">the xml node (section)</param>
    /// <param name="gdc">are we in gdc mode or do we have a test-sheet</param>
		private void ParseCopyNode(ref ScreenDefinitionField field, XmlNode fieldNode, bool gdc)
		{
			field.name = fieldNode.Attributes.GetNamedItem("to").Value;
			XmlNode n = fieldNode.Attributes.GetNamedItem("from");
			if (n == null)
			{
				field.copyFrom = "";
			}
			else
			{
				field.copyFrom = n.Value;
			}

			n = fieldNode.Attributes.GetNamedItem("value");
			if (n == null)
			{
				field.Value = "";
			}
			else
			{
				field.Value = n.Value;
			}
			field.ValueExpressionType = ScreenDefinitionField.ExpressionType.None;
			field.ValueExpression = "";

			n = fieldNode.Attributes.GetNamedItem("eval");
			if (n != null)
			{
				field.ValueExpression = n.Value;
				field.ValueExpressionType = ScreenDefinitionField.ExpressionType.Double;
			}

			n = fieldNode.Attributes.GetNamedItem("evalstr");
			if (n != null)
			{
				field.ValueExpression = n.Value;
				field.ValueExpressionType = ScreenDefinitionField.ExpressionType.String;
			}

			n = fieldNode.Attributes.GetNamedItem("evalbool");
			if (n != null)
			{
				field.ValueExpression = n.Value;
				field.ValueExpressionType = ScreenDefinitionField.ExpressionType.Bool;
			}
			if (gdc)
				field.type = ScreenDefinitionField.FieldType.GdcCopy;
			else
				field.type = ScreenDefinitionField.FieldType.Copy;

			n = fieldNode.Attributes.GetNamedItem("defaultvalue");
			if (n != null)
			{
				field.defaultValue = n.Value;
			}
			else
			{
				field.defaultValue = "";
			}

			n = fieldNode.Attributes.GetNamedItem("copyvaluetext");
			if (n != null)
			{
				if (n.Value == "1" || n.Value.ToLower() == "true")
				{
					field.CopyValueText = true;
				}
			}

			n = fieldNode.Attributes.GetNamedItem("asciiconversion");
			if (n != null)
			{
				if (n.Value == "1" || n.Value.ToLower() == "true")
				{
					field.AsciiConversion = true;
				}
			}
			else
			{
				field.AsciiConversion = false;
			}

			field.condition = "";
			if (fieldNode.ChildNodes.Count > 0)
			{
				foreach (XmlNode node in fieldNode.ChildNodes)
				{
					switch (node.Name.ToLower())
					{
						case "condition":
							field.condition = node.InnerText;
							break;
						case "evalstr":
							field.ValueExpressionType = ScreenDefinitionField.ExpressionType.String;
							field.ValueExpression = node.InnerText;
							break;
						case "eval":
							field.ValueExpressionType = ScreenDefinitionField.ExpressionType.Double;
							field.ValueExpression = node.InnerText;
							break;
					}
				}
			}
		}

    //----------------------------------------------------------------------------------
		/// <summary>
		///   looks up the attributes value from the passed fieldnode and sets the appropriate properties for the field
		/// </summary>
    /// <param name="section">the section</param>
    /// <param name="field">the field we're working with in the caller</param>
    /// <param name="fieldNode">the xml node (field attributes inside the section)</param>
    /// <param name="readonly">should the readonly property be forced by the caller or not?</param>
    /// <remarks>
    ///    A field with the special attribute 'button' becomes a button field,
    ///    all other fields get their initial value.
    /// </remarks>
		private void ParseFieldNode(ScreenDefinitionSection section, ref ScreenDefinitionField field, XmlNode fieldNode, bool readOnly)
		{
			field.name = fieldNode.Attributes.GetNamedItem("id").Value;
			field.Value = "";

			XmlNode n = fieldNode.Attributes.GetNamedItem("special");
			string special;
			if (n == null)
			{
				special = "";
			}
			else
			{
				special = n.Value;
			}
			n = fieldNode.Attributes.GetNamedItem("description");
			if (n == null)
			{
				field.description = "";
			}
			else
			{
				field.description = n.Value;
			}
			n = fieldNode.Attributes.GetNamedItem("maxlen");
			if (n == null)
			{
				field.maxLength = 0;
			}
			else
			{
				field.maxLength = Convert.ToInt32(n.Value);
			}
			n = fieldNode.Attributes.GetNamedItem("minlen");
			if (n == null)
			{
				field.minLength = 0;
			}
			else
			{
				field.minLength = Convert.ToInt32(n.Value);
			}
			n = fieldNode.Attributes.GetNamedItem("minvalue");
			if (n == null)
			{
				field.minValue = 0;
				field.checkRange = false;
			}
			else
			{
				field.minValue = Double.Parse(n.Value);
				field.checkRange = true;
			}
			n = fieldNode.Attributes.GetNamedItem("maxvalue");
			if (n == null)
			{
				field.maxValue = double.MaxValue;
			}
			else
			{
				field.maxValue = Double.Parse(n.Value);
				field.checkRange = true;
			}
			n = fieldNode.Attributes.GetNamedItem("numeric");
			if (n != null)
			{
				field.NumericType = n.Value;
			}
			n = fieldNode.Attributes.GetNamedItem("column");
			if (n == null)
			{
				field.column = section.currentColumn;
			}
			else
			{
				field.column = Convert.ToInt32(n.Value);
				if (field.column > section.currentColumn)
				{
					section.currentColumn = field.column;
					section.currentRow = 0;
				}
			}
			n = fieldNode.Attributes.GetNamedItem("mask");
			if (n == null)
			{
				field.mask = "";
			}
			else
			{
				field.mask = n.Value;
			}
			field.UpperCase = false;
			n = fieldNode.Attributes.GetNamedItem("uppercase");
			if (n != null)
			{
				if (n.Value == "1" || n.Value.ToLower() == "true")
				{
					field.UpperCase = true;
				}
			}
			field.row = section.currentRow++;
			if (readOnly)
			{
				field.readOnly = true;
			}
			else
			{
				field.readOnly = false;
				n = fieldNode.Attributes.GetNamedItem("readonly");
				if (n != null)
				{
					if (n.Value == "1" || n.Value.ToLower() == "true")
					{
						field.readOnly = true;
					}
				}
			}
			n = fieldNode.Attributes.GetNamedItem("enabled");
			if (n != null)
			{
				if (n.Value == "1" || n.Value.ToLower() == "true")
				{
					field.enabled = true;
				}
			}
			field.hint = "";
			field.condition = "";
			if (fieldNode.ChildNodes.Count > 0)
			{
				foreach (XmlNode node in fieldNode.ChildNodes)
				{
					switch (node.Name.ToLower())
					{
						case "hint":
							field.hint = node.InnerText;
							break;
						case "condition":
							field.condition = node.InnerText;
							break;
					}
				}
			}
			n = fieldNode.Attributes.GetNamedItem("value");
			if (n == null)
			{
				field.ValueFromDefinition = null;
			}
			else
			{
				field.ValueFromDefinition = n.Value;
			}
			#region "evaluate special field types"
			// field is a button, special code, send a special message to the data
			// controller so it can execute some code for us.
			if (special != "")
			{
				switch (special)
				{
					case "button":
						field.type = ScreenDefinitionField.FieldType.Button;
						break;
				}
			}
			else
			{
				field.SetInitialValue();
			}
			#endregion
	}

    //----------------------------------------------------------------------------------
		/// <summary>
		///   parse the passed section looking for copy or field child nodes
		/// </summary>
    /// <param name="nr">section node to parse </param>
		public ScreenDefinitionSection GetSection(int nr)
		{
      return GetSection(nr, false);
		}

    //----------------------------------------------------------------------------------
		/// <summary>
		///   parse the passed section looking for copy or field child nodes
		/// </summary>
    /// <param name="nr">section node to parse </param>
    /// <param name="readOnly">should all fields found in the section have the readonly property? (true) or not? (false) </param>
		public ScreenDefinitionSection GetSection(int nr, bool readOnly)
		{
			ScreenDefinitionSection section = new ScreenDefinitionSection();
			errHandler.LogMessage(9, "ScreenDefinition.Reader.GetSection(" + nr + ") start");
			section.SetHandlers(buttonHandler, comboHandler, dataHandler);
			XmlNode sectionNode;
			try
			{
				sectionNode = vNrNode.ChildNodes[nr];
			}
			catch
			{
				sectionNode = null;
			}
			if (sectionNode == null)
			{
				errHandler.Error("Section " + nr + " not found in " + definitionFile + " for " + vNrType);
				section = null;
			}
			else
			{
				try
				{
					section.Title = sectionNode.Attributes.GetNamedItem("title").Value;
					if (sectionNode.ChildNodes.Count > section.MaxFields)
					{
						section.FieldCount = section.MaxFields;
						errHandler.Error("Section " + nr + " of " + vNrType + "  in " + definitionFile + " has more than " + section.MaxFields + " fields");
					}
					else
					{
						section.FieldCount = sectionNode.ChildNodes.Count;
					}
					for (int i = 0; i < section.FieldCount; i++)
					{
						switch (sectionNode.ChildNodes[i].Name.ToLower())
						{
							case "copy":
								ParseCopyNode(ref section.field[i], sectionNode.ChildNodes[i], false);
								break;
							case "gdccopy":
								ParseCopyNode(ref section.field[i], sectionNode.ChildNodes[i], true);
								break;
							case "field":
								ParseFieldNode(section, ref section.field[i], sectionNode.ChildNodes[i], readOnly);
								break;
						}
					}
				}
				catch(Exception e)
				{
					errHandler.Error(e, "Error in GetSection() : ");
				}
			}
			errHandler.LogMessage(9, "ScreenDefinition.Reader.GetSection() end");
			return section;
		}
    #endregion
	}
}
