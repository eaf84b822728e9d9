/*
 * Tests the screen definition reader, its sections and copy entries, and the expression evaluator,
 * without the program's windows. DataHandler plays the program's data callback: it reads and
 * writes values in a dictionary by property name. That lets the effects of processing a section be
 * checked on the dictionary after Ui.Run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Renvirio.Common.Bu.ExpressionEvaluator;
using Renvirio.Jaldeto.Common.Bu.Gdc;
using Renvirio.Jaldeto.Common.Bu.ScreenDefinition;
using Xunit;

namespace ImoMonitor.Tests
{
    public class ScreenDefinitionTests
    {
        /// <summary>A data handler as the programs write them: values by property, text fields.</summary>
        public static EventHandler DataHandler(Dictionary<string, string> values)
        {
            // GetValue answers the stored text, or "" for an unknown property, always typed
            // V_TEXT. SetValue adds or overwrites the entry, and any other command is ignored.
            return (sender, e) =>
            {
                ScreenDefinitionEventArgs s = (ScreenDefinitionEventArgs)e;
                if (s.Command == ScreenDefinitionEventArgs.CommandType.GetValue)
                {
                    string value;
                    s.Value = values.TryGetValue(s.PropRef, out value) ? value : "";
                    s.DataType = "V_TEXT";
                }
                else if (s.Command == ScreenDefinitionEventArgs.CommandType.SetValue)
                {
                    values[s.PropRef] = s.Value;
                }
            };
        }

        [Fact]
        public void TheReaderBuildsSectionsAndTheirCopiesGoThroughTheEvaluatorAndTheDecoder()
        {
            Decoder decoder = GdcDecoderTests.NewDecoder();
            // The file holds an unrelated screen OTHER and the screen VTST, whose one section has
            // one field, three copies and two GDC copies. It also holds VTST2, which inherits VTST
            // and adds a section Extra.
            File.WriteAllText("def.xml",
                "<screens><!-- one screen a converter --><screen id=\"OTHER\"/><screen id=\"VTST\"><section title=\"General\">" +
                "<field id=\"Scale\" description=\"Full scale\" numeric=\"float\" minvalue=\"0\" maxvalue=\"10\"><hint>Flow at 100 %</hint></field>" +
                "<copy to=\"Double\" eval=\"%Scale% * 2\"><condition>%Scale% &gt; 1 &amp;&amp; \"%Name%\" == \"IFC\"</condition></copy>" +
                "<copy to=\"Never\" value=\"x\"><condition>%Scale% &gt; 100</condition></copy>" +
                "<copy to=\"Label\" evalstr=\"%Name% + '-' + %Scale%\"/>" +
                "<gdccopy to=\"GDC_1_33_12_1\" from=\"Unit\"/>" +
                "<gdccopy to=\"GDC_1_10_5_1\" value=\"9\"/>" +
                "</section></screen><screen id=\"VTST2\" inherit=\"VTST\"><section title=\"Extra\"/></screen></screens>");
            Dictionary<string, string> values = new Dictionary<string, string> { { "Scale", "2.5" }, { "Name", "IFC" }, { "Unit", "7" } };

            Ui.Run(() =>
            {
                Assert.True(decoder.SetDataset("VTST0000000000400", "1.2.3", ""));
                Reader reader = new Reader("def.xml");
                reader.SetHandlers(null, null, DataHandler(values));
                Assert.True(reader.ParsedOk);
                // Selecting VTST gives one section whose six entries count the copies along with
                // the field. The field's value comes from the handler as text, and it carries its
                // hint.
                Assert.True(reader.SetVNumberType("VTST"));
                Assert.Equal(1, reader.NrSections);
                ScreenDefinitionSection section = reader.GetSection(0);

                Assert.Equal("General", section.Title);
                Assert.Equal(6, section.FieldCount);
                Assert.Equal("2.5", section.field[0].Value);
                Assert.Equal(ScreenDefinitionField.FieldType.Vtext, section.field[0].type);
                Assert.Equal("Flow at 100 %", section.field[0].hint);

                // Processing the section runs the copies. Double gets 2.5 × 2 = 5 since 2.5 > 1
                // and Name is IFC, and Never is skipped since 2.5 is not above 100. Label joins
                // the strings to IFC-2.5, and the two GDC copies give [DEFAULT] for Unit and the
                // fixed 9.
                Assert.True(section.ProcessSection(decoder, false));
                // VTST2 yields the inherited section plus its own. Selecting it twice still gives
                // two, so repeating a selection adds no sections.
                Assert.True(reader.SetVNumberType("VTST2"));
                Assert.True(reader.SetVNumberType("VTST2"));
                Assert.Equal(2, reader.NrSections);
            });

            Assert.Equal("5", values["Double"]);
            Assert.False(values.ContainsKey("Never"));
            Assert.Equal("IFC-2.5", values["Label"]);
            Assert.Equal("[DEFAULT]", values["GDC_1_33_12_1"]);
            Assert.Equal("9", values["GDC_1_10_5_1"]);
        }

        [Fact]
        public void AMissingScreenNodeIsReported()
        {
            // Runs in a fresh directory, and the reader's message about the unknown screen must be
            // the last one shown.
            Directory.SetCurrentDirectory(Ui.NewDir());
            File.WriteAllText("def.xml", "<screens><screen id=\"VTST\"/></screens>");
            Ui.Run(() =>
            {
                Reader reader = new Reader("def.xml");
                Assert.False(reader.SetVNumberType("NONE"));
            });
            Assert.Contains("Can not find section NONE", Ui.Last);
        }

        [Fact]
        public void TheEvaluatorKnowsComparisonsLogicArithmeticAndStrings()
        {
            Evaluator evaluator = new Evaluator();

            // Accepts && and ||, and the word or as well. Division is in floating point, so (1 +
            // 2) × 5 / 2 = 7.5, and + joins strings while keeping a single quote inside double
            // quotes.
            Assert.True(evaluator.EvalToBool("1 == 1 && !(2 < 1) || 0 != 0"));
            Assert.False(evaluator.EvalToBool("\"a\" == \"b\" or 3 >= 4"));
            Assert.Equal(7.5, evaluator.EvalToDouble("(1 + 2) * 5 / 2"));
            Assert.Equal("it's 3", evaluator.EvalToString("\"it's \" + \"3\""));
        }
    }
}
