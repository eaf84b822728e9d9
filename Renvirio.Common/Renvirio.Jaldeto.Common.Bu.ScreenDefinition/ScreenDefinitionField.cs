/*
 * Describes one field on a definition-driven screen and builds the WinForms control that shows it,
 * placed on a grid from its row, its column and the owning section's shared column width.
 * SetInitialValue loads the field's value and type code from the section's GetData, which can
 * change which control is built. CreateControl adds a label and a TextBox, ComboBox,
 * DateTimePicker or Button to the given collection, hooks its change events to the section's
 * SetData or ButtonHandler, and pushes the current value into it. Validate checks typed text and
 * reports problems through the ErrorHandler singleton; it reads the control, so it must only run
 * after CreateControl.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Renvirio.Common.Bu.DraneVo;
using Renvirio.Common.Bu.ExpressionEvaluator;
using Renvirio.Common.Ui.ErrorHandling;

namespace Renvirio.Jaldeto.Common.Bu.ScreenDefinition
{
    public class ScreenDefinitionField
    {
        public enum ExpressionType { None, Bool, String, Double }

        /// <summary>
        /// CreateControl has no case for Blob, Copy or GdcCopy, so such fields get no control and
        /// FieldControl stays null.
        /// </summary>
        public enum FieldType { Index, Vtext, Blob, Date, Button, Copy, GdcCopy }

        public string name;
        public string copyFrom;
        public string description;
        public FieldType type;
        public int minLength;
        public int maxLength;
        public bool checkRange;
        public double minValue;
        public double maxValue;
        public string hint;
        public bool readOnly;
        public bool enabled;
        public string defaultValue;
        public int row;
        public int column;
        public string mask;
        public string condition;

        /// <summary>
        /// SetInitialValue and SetControlValue write this field directly, so the comma-to-dot
        /// conversion in the Value setter does not apply to them.
        /// </summary>
        private string value;
        private string valueFromDefinition;
        private ExpressionType valueExpressionType;
        private string valueExpression;


        private bool upperCase;
        private bool asciiConversion;
        private ScreenDefinitionSection section;
        private Control control = null;
        /// <summary>
        /// "nan" marks a non-numeric field; Validate acts on "int", "float" and "floatempty", and
        /// any other string skips the numeric check but still turns on comma conversion in Value.
        /// </summary>
        string numericType = "nan";
        private bool allowOtherThanList;
        private bool copyValueText;

        public string NumericType
        {
            // Lowercasing lets a definition write "INT" or "Float" and still match the cases in
            // Validate.
            set { numericType = value.ToLower(); }
        }

        /// <summary>
        /// The type field is not set here, so it starts as Index, the first enum value, until the
        /// definition or SetInitialValue changes it.
        /// </summary>
        public ScreenDefinitionField(ScreenDefinitionSection defSection)
        {
            section = defSection;
            copyFrom = "";
            checkRange = false;
            // Unlimited bounds mean that turning on checkRange alone only requires the text to
            // parse as a number.
            minValue = double.MinValue;
            maxValue = double.MaxValue;
            minLength = 0;
            // A maxLength of zero means no length limit and the control keeps its default width.
            maxLength = 0;
            hint = "";
            mask = "";
            condition = "";
            enabled = true;
            readOnly = false;
            asciiConversion = false;
            allowOtherThanList = false;
            copyValueText = false;
            numericType = "nan";
        }


        public bool CopyValueText
        {
            get { return copyValueText; }
            set { copyValueText = value; }
        }



        public bool AllowOtherThanList
        {
            get { return allowOtherThanList; }
            set { allowOtherThanList = value; }
        }

        public bool AsciiConversion
        {
            get { return asciiConversion; }
            set { asciiConversion = value; }
        }


        public ExpressionType ValueExpressionType
        {
            get { return valueExpressionType; }
            set { valueExpressionType = value; }
        }

        public string ValueExpression
        {
            get { return valueExpression; }
            set { valueExpression = value; }
        }



        public string Value
        {
            get { return value; }
            set
            {
                this.value = value;

                // For numeric fields a decimal comma becomes a dot, so "3,5" is stored as "3.5".
                if (!numericType.Equals("nan"))
                {
                    this.value = value.Replace(',', '.');
                }
            }
        }

        /// <summary>
        /// When set, this replaces the section's stored value in SetInitialValue for Index, Vtext,
        /// Blob and Date fields.
        /// </summary>
        public string ValueFromDefinition
        {
            get { return valueFromDefinition; }
            set { valueFromDefinition = value; }
        }

        public bool UpperCase
        {
            get { return upperCase; }
            set { upperCase = value; }
        }


        /// <summary>
        /// Null until CreateControl handles this field's type.
        /// </summary>
        public Control FieldControl
        {
            get
            {
                return control;
            }
        }


        /// <summary>
        /// The label fills a 170-pixel slot to the left of the control, which starts at 177 in the
        /// same column; with row 2, column 1 and columnWidth 100, Top is 65 and Left is 280.
        /// </summary>
        private Label GetLabelControl(int row)
        {
            Label label = new Label();

            label.AutoSize = false;
            label.Text = description;
            label.TextAlign = ContentAlignment.MiddleRight;
            label.Top = 15 + row * 25;
            label.Left = 5 + column * (section.columnWidth + 175);
            label.Width = 170;
            return label;
        }


        /// <summary>
        /// Text in a hidden control passes without checks. Otherwise the checks run in order:
        /// range, then minimum length, then numeric type. The first failure reports its own message
        /// and skips the later checks.
        /// </summary>
        public bool Validate(string txt)
        {
            bool result = true;
            int iVal;


            if (control.Visible)
            {
                if (checkRange)
                {
                    if (!CheckValueRange(txt))
                    {
                        result = false;
                    }
                }

                // A minLength of zero turns the length check off.
                if (result) if (minLength > 0) if (!CheckMinimumChars(txt))
                    {
                        result = false;
                    }

                if (result)
                {
                    switch (numericType)
                    {
                        case ("int"):
                            iVal = 0;
                            // "12" passes, but "12.5" or an empty box fails, because an int field
                            // needs a whole number.
                            result = Int32.TryParse(txt, out iVal);
                            if (!result)
                            {
                                ErrorHandler.GetInstance().UserError(description + " : Please enter a numeric value");
                            }
                            break;
                        case ("float"):
                            result = Renvirio.Common.Bu.DraneVo.Double.IsNumeric(txt);
                            if (!result)
                            {
                                ErrorHandler.GetInstance().UserError(description + " : Please enter a numeric value");
                            }
                            break;
                        // Same as "float", except that an empty box is accepted.
                        case ("floatempty"):
                            if (txt.Length > 0)
                            {
                                result = Renvirio.Common.Bu.DraneVo.Double.IsNumeric(txt);
                                if (!result)
                                {
                                    ErrorHandler.GetInstance().UserError(description + " : Please enter a numeric value");
                                }
                            }
                            break;

                    }
                }

                if (result)
                {
                    // The shared error display is cleared only after a successful check, so a
                    // message stays up until the user enters valid text.
                    ErrorHandler.GetInstance().Clear();
                }
            }

            return result;
        }

        public bool CheckMinimumChars(string txt)
        {
            bool result = true;

            // Surrounding spaces do not count: "  ab " has two characters, which fails a minLength
            // of 3.
            if (txt.Trim().Length < minLength)
            {
                ErrorHandler.GetInstance().UserError(description + " : Please enter at least " + minLength + " characters");
                result = false;
            }
            return result;
        }


        /// <summary>
        /// Both bounds are inclusive. Text that does not parse throws inside Parse and is caught,
        /// and in that case the message does not include the field's description.
        /// </summary>
        public bool CheckValueRange(string txt)
        {
            double val;
            bool success = false;
            try
            {
                val = Renvirio.Common.Bu.DraneVo.Double.Parse(txt);

                if ((val >= minValue) && (val <= maxValue))
                {
                    success = true;
                }
                else
                {
                    ErrorHandler.GetInstance().UserError(description + " : Value should be in between " + minValue + " and " + maxValue);
                }

            }
            catch
            {
                ErrorHandler.Instance.UserError("Please enter a numeric value");
            }
            return success;
        }



        /// <summary>
        /// Cancelling the event keeps focus in the box until the text is valid. Only Vtext text
        /// boxes are wired to this handler, which is why the cast to TextBox is used.
        /// </summary>
        private void TextValidating(System.Object sender, CancelEventArgs e)
        {
            if (!Validate(((TextBox)sender).Text))
            {
                e.Cancel = true;
            }
        }




        /// <summary>
        /// The control's Left uses the section's current columnWidth, so the order in which fields
        /// are created affects where the later ones are placed.
        /// </summary>
        public void CreateControl(Control.ControlCollection coll, ToolTip toolTip)
        {
            Label label;
            TextBox text;
            ComboBox combo;
            DateTimePicker dTPicker;
            Button button;

            switch (type)
            {
                case FieldType.Vtext:

                    text = new TextBox();
                    label = GetLabelControl(row);

                    coll.Add(label);

                    // Each row is 25 pixels high, matching the label; row 3 gives a Top of 90.
                    text.Top = 15 + row * 25;
                    text.Left = 177 + column * (section.columnWidth + 175);
                    if (maxLength != 0)
                    {
                        text.MaxLength = maxLength;
                        // Nine pixels are allowed per character, so a maxLength of 10 gives a
                        // 90-pixel box.
                        text.Width = (maxLength) * 9;
                    }

                    text.BackColor = section.BackColor;
                    text.ForeColor = section.ForeColor;

                    text.Name = name;

                    if (hint != "" && toolTip != null)
                    {
                        toolTip.SetToolTip(text, hint);
                    }

                    text.ReadOnly = readOnly;
                    text.Enabled = enabled;

                    if (readOnly)
                    {
                        text.TabStop = false;
                    }

                    // The condition is evaluated only once, here. A hidden control also skips
                    // every check in Validate.
                    if (!section.CalculateBoolExpression(condition))
                    {
                        text.Visible = false;
                        label.Visible = false;
                    }

                    if (upperCase)
                    {
                        text.CharacterCasing = CharacterCasing.Upper;
                    }

                    text.Tag = this;
                    text.Leave += new System.EventHandler(section.SetData);
                    text.Validating += TextValidating;

                    coll.Add(text);

                    // The shared column width grows to the widest text box. Only controls created
                    // after this point move right; ones already placed keep their position.
                    if (section.columnWidth < text.Width)
                    {
                        section.columnWidth = text.Width;
                    }
                    control = text;
                    break;

                case FieldType.Index:
                    combo = new ComboBox();
                    label = GetLabelControl(row);

                    coll.Add(label);

                    combo.Top = 15 + row * 25;
                    combo.Left = 177 + column * (section.columnWidth + 175);

                    if (maxLength != 0)
                    {
                        // The combo is 20 pixels wider than a text box with the same maxLength, so
                        // 10 gives 110. Its input length is not limited.
                        combo.Width = 20 + (maxLength) * 9;
                    }

                    combo.BackColor = section.BackColor;
                    combo.ForeColor = section.ForeColor;

                    combo.Name = name;
                    combo.Tag = this;
                    combo.Enabled = enabled;

                    // DropDownList lets the user pick only from the list and not type another
                    // value.
                    if (!allowOtherThanList)
                        combo.DropDownStyle = ComboBoxStyle.DropDownList;

                    // A read-only combo stays enabled and selectable; it only drops out of the tab
                    // order.
                    if (readOnly)
                    {
                        combo.TabStop = false;
                    }

                    if (!section.CalculateBoolExpression(condition))
                    {
                        combo.Visible = false;
                        label.Visible = false;
                    }

                    combo.SelectedValueChanged += new System.EventHandler(section.SetData);

                    coll.Add(combo);
                    control = combo;
                    break;

                case FieldType.Date:
                    dTPicker = new DateTimePicker();
                    label = GetLabelControl(row);

                    coll.Add(label);

                    dTPicker.Top = 15 + row * 25;
                    dTPicker.Left = 177 + column * (section.columnWidth + 175);
                    dTPicker.BackColor = section.BackColor;
                    dTPicker.ForeColor = section.ForeColor;

                    dTPicker.Name = name;
                    dTPicker.Tag = this;
                    dTPicker.Enabled = enabled;

                    if (!section.CalculateBoolExpression(condition))
                    {
                        dTPicker.Visible = false;
                        label.Visible = false;
                    }

                    dTPicker.ValueChanged += new EventHandler(section.SetData);

                    coll.Add(dTPicker);
                    control = dTPicker;
                    break;

                case FieldType.Button:
                    button = new Button();

                    button.AutoSize = false;
                    button.Width = 68;
                    button.Height = 68;
                    button.Text = description;

                    // Buttons are 68 pixels square, so their rows are spaced 80 pixels apart
                    // instead of 25; row 1 gives a Top of 95.
                    button.Top = 15 + row * 80;

                    // A button whose name is not listed here shows only its text.
                    switch (name)
                    {
                        case "QuickSetup":
                            button.Image = Resource1.QuickSetup;
                            break;
                        case "Dataset":
                            button.Image = Resource1.EditDataset;
                            break;
                        case "CalibrationSettings":
                            button.Image = Resource1.EditDataset;
                            break;
                        case "ImportCalibrationSettings":
                            button.Image = Resource1.EditDataset;
                            break;
                    }

                    button.TextAlign = ContentAlignment.MiddleCenter;
                    button.Left = 177 + column * (section.columnWidth + 175);

                    // Buttons carry their name in Tag instead of the field object, which is the
                    // only part of the field that the click handler receives through the sender.
                    button.Tag = name;
                    button.Enabled = enabled;
                    button.ForeColor = section.ForeColor;
                    button.BackColor = section.BackColor;

                    if (!section.CalculateBoolExpression(condition))
                    {
                        button.Visible = false;
                    }

                    button.Click += section.ButtonHandler;

                    coll.Add(button);
                    control = button;
                    break;
            }

            // Does nothing for types that produced no control.
            SetControlValue();
        }




        /// <summary>
        /// The type code returned with the value decides the field type. Read-only INDEX and DATE
        /// fields become plain text boxes, and an unrecognized code leaves the type as it was. This
        /// has to run before CreateControl for the change to affect which control is built.
        /// </summary>
        public void SetInitialValue()
        {
            string type;
            string desc;

            value = section.GetData(this.name, out type, out desc);

            switch (type)
            {
                case ("INDEX"):
                    if (readOnly)
                    {
                        this.type = FieldType.Vtext;
                    }
                    else
                    {
                        this.type = FieldType.Index;
                    }
                    break;

                case ("V_TEXT"):
                    this.type = FieldType.Vtext;
                    break;

                case ("DATE"):
                    if (readOnly)
                    {
                        this.type = FieldType.Vtext;
                    }
                    else
                    {
                        this.type = FieldType.Date;
                    }
                    break;
            }

            switch (this.type)
            {
                case (FieldType.Index):
                case (FieldType.Vtext):
                case (FieldType.Blob):
                case (FieldType.Date):
                    // A value given in the definition overrides stored data. Button, Copy and
                    // GdcCopy fields keep the value from the section.
                    if (valueFromDefinition != null)
                    {
                        value = valueFromDefinition;
                    }
                    break;
            }



            // Only an empty description is replaced by the section's; a null one is left as it is.
            if (description == "")
            {
                description = desc;
            }

            SetControlValue();
        }


        /// <summary>
        /// Fills the control according to the field type, without running validation.
        /// </summary>
        private void SetControlValue()
        {
            ScreenDefinitionEventArgs e;
            DateTimePicker dTPicker;

            if (control != null)
            {
                control.SuspendLayout();

                switch (type)
                {
                    case (FieldType.Vtext):
                    case (FieldType.Blob):
                        // Only the displayed text is trimmed; the stored value keeps its spaces.
                        control.Text = value.Trim();
                        break;

                    case (FieldType.Index):
                        e = new ScreenDefinitionEventArgs();
                        e.PropRef = name;
                        e.Value = value;

                        // The section fills the combo and selects the entry, using the field name
                        // and the current value.
                        section.ComboHandler((ComboBox)control, e);
                        break;

                    case (FieldType.Date):
                        dTPicker = (DateTimePicker)control;

                        // An all-zero date counts as no date and shows today.
                        if (this.Value == "0000-00-00")
                        {
                            dTPicker.Value = DateTime.Now;
                        }
                        else
                        {
                            try
                            {
                                dTPicker.Value = Convert.ToDateTime(value);

                            }
                            catch
                            {
                                // A value that cannot be converted to a date also falls back to
                                // the current date and time.
                                dTPicker.Value = DateTime.Now;
                            }
                        }
                        // The sortable "s" format starts with yyyy-MM-dd, so the first ten
                        // characters give the date part alone. The stored value is therefore
                        // always the date the picker shows, including the fallback to today.
                        value = dTPicker.Value.ToString("s").Substring(0, 10);
                        break;
                }
                control.ResumeLayout();
            }
        }


        public void Dispose()
        {
            // A using block disposes the control when it exits and skips a null control, so
            // calling this before CreateControl is harmless.
            using (control) { };
        }
    }
}
