// Stand-in for the COM library KROHNE_NOVRAM_CONFIGLib.NovramManagerClass, which cannot be had here.
// It turns the converter's 232-byte NOVRAM image into named parameters and back, by a plain text
// configuration file per IFC type (ImoMon<type>.<language>). A parameter line reads
//     label; type; offset; size; tooltip
// with type index, float, int or string, the byte offset, the size in bytes (for index: the bit mask
// of the byte that holds the item id); the items of an index parameter follow on indented lines
//     id=text; factor
// Floats are little-endian IEEE singles, ints signed little-endian.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace KROHNE_NOVRAM_CONFIGLib
{
    public class NovramManagerClass
    {
        private class Item
        {
            public int Id;
            public string Text;
            public float Factor;
        }

        private class Parameter
        {
            public string Type;
            public int Offset;
            public int Size;
            public string Tooltip;
            public List<Item> Items = new List<Item>();
            public int NextItem;
            public object Value;
        }

        private const int memorySize = 232;

        private string configPath = "";
        private Dictionary<string, Parameter> parameters = new Dictionary<string, Parameter>();
        private byte[] memory = new byte[memorySize];

        #region Configuration

        public void SetPathConfig(string path)
        {
            configPath = path.TrimEnd('\\');
        }

        /// <returns>1 when the configuration file was found and loaded, else 0</returns>
        public int SetConfigfile(string file)
        {
            string path = Path.Combine(configPath, file);
            if (!File.Exists(path))
            {
                return 0;
            }
            parameters.Clear();
            Parameter parameter = null;
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length == 0 || line.Trim().StartsWith("#"))
                {
                    continue;
                }
                string[] fields = line.Trim().Split(';');
                if (char.IsWhiteSpace(line[0]))
                {
                    int equals = fields[0].IndexOf('=');
                    parameter.Items.Add(new Item
                    {
                        Id = int.Parse(fields[0].Substring(0, equals)),
                        Text = fields[0].Substring(equals + 1).Trim(),
                        Factor = float.Parse(fields[1], CultureInfo.InvariantCulture)
                    });
                }
                else
                {
                    string size = fields[3].Trim();
                    parameter = new Parameter
                    {
                        Type = fields[1].Trim(),
                        Offset = int.Parse(fields[2]),
                        Size = size.StartsWith("0x") ? Convert.ToInt32(size, 16) : int.Parse(size),
                        Tooltip = fields[4].Trim()
                    };
                    parameters[fields[0].Trim()] = parameter;
                }
            }
            return 1;
        }

        public void SetConfigurationMemory()
        {
            memory = new byte[memorySize];
        }

        #endregion

        #region Memory image

        public void SetMemory(int index, byte value)
        {
            memory[index] = value;
        }

        public byte GetMemory(int index)
        {
            return memory[index];
        }

        /// <summary>Reads every parameter out of the memory image.</summary>
        public void Decoding()
        {
            foreach (Parameter p in parameters.Values)
            {
                switch (p.Type)
                {
                    case "float":
                        p.Value = BitConverter.ToSingle(memory, p.Offset);
                        break;
                    case "int":
                        long value = 0;
                        for (int i = p.Size - 1; i >= 0; i--)
                        {
                            value = (value << 8) | memory[p.Offset + i];
                        }
                        long signBit = 1L << (8 * p.Size - 1);
                        p.Value = (int)((value ^ signBit) - signBit);
                        break;
                    case "string":
                        p.Value = Encoding.ASCII.GetString(memory, p.Offset, p.Size).TrimEnd('\0');
                        break;
                    case "index":
                        p.Value = (memory[p.Offset] & p.Size) >> Shift(p.Size);
                        break;
                }
            }
        }

        /// <summary>Writes every parameter back into the memory image.</summary>
        public void Coding()
        {
            foreach (Parameter p in parameters.Values)
            {
                switch (p.Type)
                {
                    case "float":
                        Array.Copy(BitConverter.GetBytes((float)p.Value), 0, memory, p.Offset, 4);
                        break;
                    case "int":
                        Array.Copy(BitConverter.GetBytes((int)p.Value), 0, memory, p.Offset, p.Size);
                        break;
                    case "string":
                        byte[] text = new byte[p.Size];
                        Encoding.ASCII.GetBytes((string)p.Value, 0, Math.Min(p.Size, ((string)p.Value).Length), text, 0);
                        Array.Copy(text, 0, memory, p.Offset, p.Size);
                        break;
                    case "index":
                        memory[p.Offset] = (byte)((memory[p.Offset] & ~p.Size) | (((int)p.Value << Shift(p.Size)) & p.Size));
                        break;
                }
            }
        }

        private static int Shift(int mask)
        {
            int shift = 0;
            while (((mask >> shift) & 1) == 0)
            {
                shift++;
            }
            return shift;
        }

        #endregion

        #region Parameter types

        private int IsType(string label, string type)
        {
            return parameters.ContainsKey(label) && parameters[label].Type == type ? 1 : 0;
        }

        public int IsBitType(string label)
        {
            return IsType(label, "index");
        }

        public int IsFloatType(string label)
        {
            return IsType(label, "float");
        }

        public int IsIntType(string label)
        {
            return IsType(label, "int");
        }

        public int IsStringType(string label)
        {
            return IsType(label, "string");
        }

        #endregion

        #region Values

        public float GetFloat(string label)
        {
            return (float)parameters[label].Value;
        }

        public void SetFloat(string label, float value)
        {
            parameters[label].Value = value;
        }

        public int GetInt(string label)
        {
            return (int)parameters[label].Value;
        }

        public void SetInt(string label, int value)
        {
            parameters[label].Value = value;
        }

        public void GetString(string label, ref string value)
        {
            value = (string)parameters[label].Value;
        }

        public void SetString(string label, string value)
        {
            parameters[label].Value = value;
        }

        public void GetTooltip(string label, ref string tooltip)
        {
            tooltip = parameters.ContainsKey(label) ? parameters[label].Tooltip : "";
        }

        #endregion

        #region Items of index parameters

        public int GetSelectedItemNr(string label)
        {
            return (int)parameters[label].Value;
        }

        public void SetSelectedNumber(string label, int id)
        {
            parameters[label].Value = id;
        }

        public float GetFactorSelectedItem(string label)
        {
            Item item = parameters[label].Items.Find(i => i.Id == (int)parameters[label].Value);
            return item != null ? item.Factor : 0;
        }

        public int GetNumberOfItems(string label)
        {
            return parameters[label].Items.Count;
        }

        public void SetBeginItems(string label)
        {
            parameters[label].NextItem = 0;
        }

        public void GetNextItem(string label, ref int id, ref string text)
        {
            Parameter p = parameters[label];
            id = p.Items[p.NextItem].Id;
            text = p.Items[p.NextItem].Text;
            p.NextItem++;
        }

        #endregion
    }
}
