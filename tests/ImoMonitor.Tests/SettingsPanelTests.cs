/*
 * Tests the sensor converter settings panel on a bare form. Init reads a screen definition file,
 * builds one tab per section and fills the fields through three handlers the test supplies.
 * ProcessData answers values and records each write in set, ProcessCombos fills combo boxes, and
 * ProcessButtons records the Tag of each clicked button. ProcessAllSections checks the edits
 * against the field limits and writes them back through ProcessData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Renvirio.Jaldeto.Common.Bu.ScreenDefinition;
using Renvirio.Jaldeto.Common.Ui.SensorConverterSettings;
using Xunit;

namespace ImoMonitor.Tests
{
    public class SettingsPanelTests
    {
        /// <summary>
        /// Both lists record in order. xUnit makes a new instance for each test, so they start
        /// empty.
        /// </summary>
        private readonly List<string> set = new List<string>();
        private readonly List<string> clicked = new List<string>();

        /// <summary>Handlers like uxIFCGeneral's: the screen IFC010, an index field, text fields.</summary>
        private void ProcessData(object sender, EventArgs e)
        {
            ScreenDefinitionEventArgs s = (ScreenDefinitionEventArgs)e;
            if (s.Command == ScreenDefinitionEventArgs.CommandType.GetValue)
            {
                // VNRO answers IFC010, which picks the screen of that id in the file. Unit answers
                // index 3, Scale answers 2.5, and every other property answers 1000.
                s.Value = s.PropRef == "VNRO" ? "IFC010" : s.PropRef == "Unit" ? "3" : s.PropRef == "Scale" ? "2.5" : "1000";
                s.DataType = s.PropRef == "Unit" ? "INDEX" : "V_TEXT";
            }
            else if (s.Command == ScreenDefinitionEventArgs.CommandType.SetValue)
            {
                set.Add(s.PropRef + "=" + s.Value);
            }
        }

        private void ProcessCombos(object sender, EventArgs e)
        {
            // Builds a two-row table with ids 0 and 3 and selects the id passed in the event's
            // value, so Unit's 3 shows l/s.
            DataTable table = new DataTable();
            table.Columns.Add("Display", typeof(string));
            table.Columns.Add("Id", typeof(int));
            table.Rows.Add("m3/s", 0);
            table.Rows.Add("l/s", 3);
            ComboBox combo = (ComboBox)sender;
            combo.DataSource = table;
            combo.DisplayMember = "Display";
            combo.ValueMember = "Id";
            combo.SelectedValue = int.Parse(((ScreenDefinitionEventArgs)e).Value);
        }

        private void ProcessButtons(object sender, EventArgs e)
        {
            // The calculator button's Tag is "Calculator", so clicking it records that text.
            clicked.Add(((Button)sender).Tag.ToString());
        }

        [Fact]
        public void ThePanelShowsTheSectionsAndHandsEditedValuesOn()
        {
            Directory.SetCurrentDirectory(Ui.NewDir());
            File.WriteAllText("def.xml",
                "<screens><screen id=\"IFC010\"><section title=\"General\">" +
                "<field id=\"Scale\" description=\"Full scale\" numeric=\"float\" minvalue=\"0\" maxvalue=\"10\"><hint>Flow at 100 %</hint></field>" +
                "<field id=\"Unit\" description=\"Unit\"/><field id=\"Calculator\" description=\"Calculator\" special=\"button\"/></section>" +
                "<section title=\"Outputs\"><field id=\"Pulses\" description=\"Pulses\"/></section></screen></screens>");
            Ui.Run(() =>
            {
                Form form = new Form();
                SensorConverterSettingsPanel panel = new SensorConverterSettingsPanel();
                form.Controls.Add(panel);
                form.Show();
                panel.Init("def.xml", false, ProcessButtons, ProcessCombos, ProcessData);

                TabControl tabs = Ui.Find<TabControl>(panel, "uxTabControl");
                Assert.Equal(new[] { "General", "Outputs" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                TextBox scale = Ui.Find<TextBox>(panel, "Scale");
                Assert.Equal("2.5", scale.Text);
                Assert.Equal("1000", Ui.Find<TextBox>(panel, "Pulses").Text);
                ComboBox unit = Ui.Find<ComboBox>(panel, "Unit");
                Assert.Equal(2, unit.Items.Count);
                Assert.Equal("l/s", unit.Text);
                Ui.All(panel).OfType<Button>().Single(b => "Calculator".Equals(b.Tag)).PerformClick();
                Assert.Equal(new[] { "Calculator" }, clicked);

                // After the scale is set to 7, the panel writes all three value fields in file
                // order, with the unit as its id 3; the button field writes nothing.
                scale.Text = "7";
                Ui.Leave(scale);
                set.Clear();
                Assert.True(panel.ProcessAllSections());
                Assert.Equal(new[] { "Scale=7", "Unit=3", "Pulses=1000" }, set);

                // 12 lies outside 0 to 10, so processing fails before any write and reports the
                // field's description together with its range.
                scale.Text = "12";
                Ui.Leave(scale);
                set.Clear();
                Assert.False(panel.ProcessAllSections());
                Assert.Empty(set);
                Assert.Equal("Error: Full scale : Value should be in between 0 and 10", Ui.Last);

                // A second Init rebuilds rather than adds: the panel keeps one child control, and
                // Scale shows the handler's 2.5 again.
                panel.Init("def.xml", false, ProcessButtons, ProcessCombos, ProcessData);
                Assert.Single(panel.Controls.Cast<Control>());
                Assert.Equal("2.5", Ui.Find<TextBox>(panel, "Scale").Text);
                form.Close();
            });
        }

        [Fact]
        public void ADefinitionFileThatDoesNotParseLeavesThePanelEmpty()
        {
            Directory.SetCurrentDirectory(Ui.NewDir());
            // The file breaks off mid-tag, so Init builds nothing and ProcessAllSections has
            // nothing to reject; the parse error must be the last message shown.
            File.WriteAllText("broken.xml", "<screens><screen");
            Ui.Run(() =>
            {
                SensorConverterSettingsPanel panel = new SensorConverterSettingsPanel();
                panel.Init("broken.xml", false, ProcessButtons, ProcessCombos, ProcessData);
                Assert.Empty(panel.Controls);
                Assert.True(panel.ProcessAllSections());
            });
            Assert.Equal("Error: Can not parse screen definition file broken.xml", Ui.Last);
        }
    }
}
