/*
 * Wraps an external NOVRAM configuration manager so that a fixed-size block of raw device memory
 * can be decoded into named parameters, edited, and encoded back into bytes. Init must run first:
 * it creates the manager object and the internal byte buffer and normalises the configuration
 * path. SetNovram copies the caller's bytes into that buffer and derives an interface type from
 * one of those bytes. It then loads the matching language-specific configuration file, passes
 * every byte to the manager and decodes. GetParam and SetParam read and write single parameters by
 * label, branching on the type the manager reports. GetNovram encodes the current state back into
 * a caller array.
 */
using System.Data;
using System;
using KROHNE_NOVRAM_CONFIGLib;

namespace Renvirio.Jaldeto.Common.Bu.Imo
{
    /// <summary>
    /// Capselt den Zugriff auf die Klasse NovramManager.
    /// </summary>
    public class NovramManager
    {
        #region Datentypen

        /// <summary>
        /// Zero means success and every failure is negative. Each public method starts from
        /// RET_NOT_INITIALISED, so any call made before a successful Init returns -1 and changes
        /// nothing.
        /// </summary>
        public enum RetCode
        {
            RET_OK = 0,
            RET_NOT_INITIALISED = -1,
            RET_NO_NOVRAM_DLL = -2,
            RET_CONFIG_FILE_NOT_FOUND = -3,
            RET_ARRAYSIZE_ERROR = -4,
            RET_INVALID_PARAM_TYPE = -5,
            RET_INVALID_STRING = -6,
            RET_PARAMETER_EMPTY = -7,
        };

        /// <summary>
        /// Carries one parameter between this wrapper and its callers. GetParam fills it, and
        /// SetParam reads either ValueStr or, when ValueStr is empty, Value.
        /// </summary>
        public class ImoParam
        {
            public object Value;
            public string ValueStr;
            public string Description;
            public string Type;
            public ItemListType ItemList;
            public bool IsItemList;
            public float ItemFactor;

            /// <summary>
            /// Only this constructor creates the two-column Display/Id table. GetParam writes into
            /// that table by column position 0 and 1 for index parameters, so an ImoParam used
            /// there must have been built with this constructor.
            /// </summary>
            public ImoParam()
            {
                Description = "";
                Type = "";
                Value = null;
                ValueStr = "";
                IsItemList = false;
                ItemFactor = 0;
                ItemList.Indices = null;
                ItemList.Items = null;

                // Datatable, die unten (GetParam) mit Werten befuellt wird.
                ItemList.Table = new DataTable();
                ItemList.Table.Columns.Add(new DataColumn("Display", typeof(System.String)));
                ItemList.Table.Columns.Add(new DataColumn("Id", typeof(System.Int32)));
            }
            
            /// <summary>
            /// For index parameters, Indices and Items are parallel arrays of equal length. Table
            /// holds the same pairs as rows, with the item text in Display and its index in Id.
            /// </summary>
            public struct ItemListType
            {
                public System.Array Indices;
                public System.Array Items;
                public DataTable Table;
            }
        }

        /// <summary>
        /// The underlying values run from 0 to 6 in declaration order, not in name order.
        /// ReadIfcType casts the upper four bits of the device-type byte straight to this enum, so
        /// a nibble of 3 gives IFC020. NONE (-1) cannot come from that cast.
        /// </summary>
        public enum IfcTypeDef
        {
            NONE = -1,
            IFC010, 
            IFC090, 
            IFC110, 
            IFC020, 
            IFC040,
            IFC210,
			IFC014,
        }

        #endregion

        #region Properties

        /// <summary>
        /// IFC Typ (muss vorher per Init gesetzt worden sein!)
        /// Properties
        /// </summary>
        public IfcTypeDef IfcType
        {
            // Set only inside SetConfigFile, so this property stays NONE until SetNovram has run
            // after Init.
            get{return ifcType;}
        }
        public string ConfigFile
        {
            // Empty until SetConfigFile builds the name during SetNovram.
            get{return configFile;}
        }
        #endregion

        #region Public Methoden

        /// <summary>
        /// Initialisierung. Muss als erste Funktion aufgerufen werden.
        /// </summary>
        /// <param name="configPath">Pfad zu der Konfigurationsdatei</param>
        /// <param name="language">Nationales Kuerzel, wie es am Ende eines
        /// NOVRAM-Dateinamens stehen muss</param>
        /// <returns>Returncode</returns>
        public RetCode Init(string configPath, string language)
        {
            // If creating the manager object throws, the catch below keeps this code and the
            // instance stays uninitialised.
            RetCode retCode = RetCode.RET_NO_NOVRAM_DLL;
            try
            {
                novramManager = new NovramManagerClass();
                novramArray = new byte[novramSize];
                this.language = language;
                this.configPath = configPath;
                // Guarantees a trailing backslash so the path can be handed to the manager as a
                // directory. For example, C:\cfg becomes C:\cfg\, while C:\cfg\ is kept as it is.
                if (!configPath.EndsWith(@"\"))
                {
                    this.configPath = configPath + @"\"; 
                }
                retCode = RetCode.RET_OK;
            }
            catch
            {
                retCode = RetCode.RET_NO_NOVRAM_DLL;
            }
            return retCode;
        }

        /// <summary>
        /// Wandelt einen NOVRAM-Byte-Array in eine lesbare Datenstruktur (IMO-NOVRAM-Manager starten).
        /// </summary>
        /// <param name="novramArray">NOVRAM-Array mit den Rohdaten als byte-Werte (Input)</param>
        /// <returns>Returncode (0 = kein Fehler)</returns>
        public RetCode SetNovram(System.Array novramArray)
        {
            RetCode retCode = RetCode.RET_NOT_INITIALISED;
            if(novramManager != null)
            {
                // Only the first dimension is checked, and it must equal novramSize exactly (232).
                // Any other length returns RET_ARRAYSIZE_ERROR without touching the buffer.
                if (novramArray.GetLength(0) == novramSize)
                {
                    // The copy must come before SetConfigFile, because ReadIfcType reads the
                    // device-type byte from this internal buffer, not from the caller's array.
                    System.Array.Copy(novramArray, this.novramArray, novramSize);
                    retCode = SetConfigFile();
                    // If no configuration file is found, the internal buffer already holds the new
                    // bytes but the manager is neither fed nor decoded, and the error code is
                    // returned.
                    if (retCode == RetCode.RET_OK)
                    {
                        for (int i = 0; i < novramSize; i++)
                        {
                            // Each element is unboxed as byte, so the caller's array must hold
                            // byte values; an array of another element type throws
                            // InvalidCastException here.
                            novramManager.SetMemory(i, (byte)this.novramArray.GetValue(i));
                        }
                        novramManager.Decoding();
                    }
                }
                else
                {
                    retCode = RetCode.RET_ARRAYSIZE_ERROR;
                }
            }
            return retCode;
        }

        /// <summary>
        /// Wandelt eine NOVRAM-Struktur wieder in einen NOVRAM-Byte-Array um (IMO-NOVRAM-Manager starten).
        /// </summary>
        /// <param name="novramArray">NOVRAM-Array mit den Rohdaten als byte-Werte (Output)</param>
        /// <returns>Returncode (0 = kein Fehler)</returns>
        public RetCode GetNovram(ref System.Array novramArray)
        {
            RetCode retCode = RetCode.RET_NOT_INITIALISED;
            if(novramManager != null)
            {
                // The length check applies to the caller's array, which is also the copy target
                // below. The ref array is filled in place and never replaced.
                if (novramArray.GetLength(0) == novramSize)
                {
                    // Coding runs before reading memory back, so the bytes returned reflect every
                    // SetParam change made since the last decode.
                    novramManager.Coding();
                    for (int i = 0; i < novramSize; i++)
                    {
                        this.novramArray.SetValue(novramManager.GetMemory(i), i);
                    }
                    System.Array.Copy(this.novramArray, novramArray, novramSize);
                    retCode = RetCode.RET_OK;
                }
                else
                {
                    retCode = RetCode.RET_ARRAYSIZE_ERROR;
                }
            }
            return retCode;
        }

        /// <summary>
        /// Extrahiert einen NOVRAM-Parameter als ImoParam-Struktur
        /// </summary>
        /// <param name="paramLabel">Symbolischer Name des Parameters</param>
        /// <param name="outVal">Ergebnis-Parameter als ImoParam-Struktur</param>
        /// <returns>Returncode (0 = kein Fehler)</returns>
        public RetCode GetParam(string paramLabel, ref ImoParam outVal)
        {
            RetCode retCode = RetCode.RET_NOT_INITIALISED;
            object val = null;
            string paramType = "";
            string tooltip = "";
            int itemCount = 0;
            int itemSelected = 0;
            float itemFactor = 0;
            string[] items = null;
            int[] itemIndices = null;

            if(novramManager != null)
            {
                // The tooltip is fetched for every label, before the type check, so Description is
                // filled even when the type is not supported.
                tooltip = (string)GetParamValue(paramLabel, "tooltip");
                paramType = GetParamType(paramLabel);
                switch (paramType)
                {
                    case "index":
                        // Bitfeld-Kodierung. Ein Array von Strings und
                        // ein Wert, der ein Index auf diesem Array ist
                        itemSelected = (int)GetParamValue(paramLabel, "item");
                        itemFactor = (float)GetParamValue(paramLabel, "factor");
                        itemCount = (int)GetParamValue(paramLabel, "count");
                        items = new string[itemCount];
                        itemIndices = new int[itemCount];
                        // Resets the manager's item enumeration for this label. The GetNextItem
                        // loop below depends on it and reads exactly itemCount entries in order.
                        novramManager.SetBeginItems(paramLabel);
                        for (int i = 0; i < itemCount; i++)
                        {
                            novramManager.GetNextItem(paramLabel, ref itemIndices[i], ref items[i]);
                            // Rows are appended to whatever the table already holds, and row i is
                            // then addressed by position. This assumes the table started empty for
                            // this call.
                            outVal.ItemList.Table.Rows.Add(outVal.ItemList.Table.NewRow());
                            outVal.ItemList.Table.Rows[i][0] = items[i];
                            outVal.ItemList.Table.Rows[i][1] = itemIndices[i];
                        }
                        outVal.ItemList.Indices = itemIndices;
                        outVal.ItemList.Items = items;
                        outVal.ItemFactor = itemFactor;
                        outVal.IsItemList = true;
                        // For index parameters, Value is the selected item number as an int, not
                        // the item text. ValueStr therefore becomes its decimal form, for example
                        // 2 becomes "2".
                        val = itemSelected;
                        retCode = RetCode.RET_OK;
                        break;
                    case "float":
                    case "int":
                    case "string":
                        val = GetParamValue(paramLabel, paramType);
                        retCode = RetCode.RET_OK;
                        break;
                    default:
                        // Reached for "?", meaning the manager reported no known type. outVal is
                        // still overwritten below with a null Value, an empty ValueStr and Type
                        // "?".
                        retCode = RetCode.RET_INVALID_PARAM_TYPE;
                        break;
                }
                outVal.Value = val;
                outVal.ValueStr = val != null ? val.ToString() : "";
                outVal.Type = paramType;
                outVal.Description = tooltip;
            }
            return retCode;
        }

        /// <summary>
        /// Übergibt einen NOVRAM-Parameter als ImoParam-Struktur
        /// </summary>
        /// <param name="paramLabel">Symbolischer Name des Parameters</param>
        /// <param name="inVal">Ergebnis-Parameter als ImoParam-Struktur</param>
        /// <returns>Returncode (0 = kein Fehler)</returns>
        public RetCode SetParam(string paramLabel, ImoParam inVal)
        {
            RetCode retCode = RetCode.RET_NOT_INITIALISED;
            string paramType = "";
            int itemSelected = 0;
            float fval = 0;
            if(novramManager != null)
            {
                paramType = GetParamType(paramLabel);
                // A non-empty ValueStr takes priority over Value. To write through Value, a caller
                // must leave ValueStr empty, as the ImoParam constructor does.
                if (inVal.ValueStr != "")
                {
                    // ValueStr, falls vom Client befuellt, bevormunden
                    switch (paramType)
                    {
                        case "index":
                            // For index parameters the text must be the item number, not the
                            // displayed item text; "3" selects item 3, and "abc" gives
                            // RET_INVALID_STRING.
                            if (Int32.TryParse(inVal.ValueStr, out itemSelected))
                            {
                                novramManager.SetSelectedNumber(paramLabel, itemSelected);
                                retCode = RetCode.RET_OK;
                            }
                            else
                            {
                                retCode = RetCode.RET_INVALID_STRING;
                            }
                            break;
                        case "float":
                            if (Single.TryParse(inVal.ValueStr, out fval))
                            {
                                novramManager.SetFloat(paramLabel, fval);
                                retCode = RetCode.RET_OK;
                            }
                            else
                            {
                                retCode = RetCode.RET_INVALID_STRING;
                            }
                            break;
                        case "int":
                            // Int parameters are parsed as float and then truncated toward zero,
                            // so "12.7" writes 12 and "-1.9" writes -1. Single.TryParse uses the
                            // current culture, so the decimal separator depends on the system
                            // settings.
                            if (Single.TryParse(inVal.ValueStr, out fval))
                            {
                                novramManager.SetInt(paramLabel, (int)fval);
                                retCode = RetCode.RET_OK;
                            }
                            else
                            {
                                retCode = RetCode.RET_INVALID_STRING;
                            }
                            break;
                        case "string":
                            novramManager.SetString(paramLabel, inVal.ValueStr);
                            retCode = RetCode.RET_OK;
                            break;
                        default:
                            retCode = RetCode.RET_INVALID_PARAM_TYPE;
                            break;
                    }
                }
                else
                {
                    // ValueStr ist nicht befuellt, gezielter auf entsprechenden Wert zugreifen.
                    if (inVal.Value != null)
                    {
                        // These unboxing casts require the exact boxed type. A boxed double for a
                        // float parameter, or a long for an int parameter, throws
                        // InvalidCastException instead of returning a code.
                        switch (paramType)
                        {
                            case "index":
                                novramManager.SetSelectedNumber(paramLabel, (int)inVal.Value);
                                retCode = RetCode.RET_OK;
                                break;
                            case "float":
                                novramManager.SetFloat(paramLabel, (float)inVal.Value);
                                retCode = RetCode.RET_OK;
                                break;
                            case "int":
                                novramManager.SetInt(paramLabel, (int)inVal.Value);
                                retCode = RetCode.RET_OK;
                                break;
                            case "string":
                                novramManager.SetString(paramLabel, (string)inVal.Value);
                                retCode = RetCode.RET_OK;
                                break;
                            default:
                                retCode = RetCode.RET_INVALID_PARAM_TYPE;
                                break;
                        }
                    }
                    else
                    {
                        // Both ValueStr and Value were empty, so nothing is written to the
                        // manager.
                        retCode = RetCode.RET_PARAMETER_EMPTY;
                    }
                }
            }
            return retCode;
        }

        #endregion

        #region Private Member

            /// <summary>
            /// Null until Init succeeds. Every method checks it, and that check is what produces
            /// RET_NOT_INITIALISED.
            /// </summary>
            private KROHNE_NOVRAM_CONFIGLib.NovramManagerClass novramManager = null;
            private string configPath = "";
            private string configFile = "";
            private string language = "";
            /// <summary>
            /// Required length of both the caller's arrays and the internal buffer. Every byte from
            /// 0 to 231 is copied to and from the manager.
            /// </summary>
            private int novramSize = 232;
            /// <summary>
            /// Index of the byte whose upper four bits select the interface type and therefore the
            /// configuration file name.
            /// </summary>
            private int novramDeviceTypePosition = 222;
            /// <summary>
            /// Created by Init with novramSize bytes. It is the only source ReadIfcType reads from.
            /// </summary>
            private System.Array novramArray = null;
            private IfcTypeDef ifcType = IfcTypeDef.NONE;
        #endregion

        #region Private Methoden

            #region GetSetParam

            /// <summary>
            /// Liefert den Wert eines Parameters.
            /// </summary>
            /// <param name="paramLabel">Parameter-Name</param>
            /// <param name="paramType">Parameter-Typ</param>
            /// <returns>Wert als Object</returns>
            private object GetParamValue(string paramLabel, string paramType)
            {
                object val = null;
                string str = "";
                if (novramManager != null)
                {
                    // Besides the four value types, this also serves the index helpers item,
                    // factor and count and the tooltip. Any other key returns null.
                    switch (paramType)
                    {
                        case "item":
                            val = novramManager.GetSelectedItemNr(paramLabel);
                            break;
                        case "factor":
                            val = novramManager.GetFactorSelectedItem(paramLabel);
                            break;
                        case "count":
                            val = novramManager.GetNumberOfItems(paramLabel);
                            break;
                        case "float":
                            val = novramManager.GetFloat(paramLabel);
                            break;
                        case "int":
                            val = novramManager.GetInt(paramLabel);
                            break;
                        case "string":
                            novramManager.GetString(paramLabel, ref str);
                            val = str;
                            break;
                        case "tooltip":
                            novramManager.GetTooltip(paramLabel, ref str);
                            val = str;
                            break;
                    }
                }
                return val;
            }

            /// <summary>
            /// Ueber die NovramManager-API wird der Parameter-Typ ermittelt.
            /// </summary>
            /// <param name="paramLabel">Parameter-Name</param>
            /// <returns>Parametertyp</returns>
            private string GetParamType(string paramLabel)
            {
                // "Err" is returned only when the manager is missing. "?" means the manager
                // matched none of the four types.
                string paramType = "Err";
                if (novramManager != null)
                {
                    // Checked in this order, so a label that reports more than one type is treated
                    // as the first match, with the bit type winning.
                    if (Boolean(novramManager.IsBitType(paramLabel)))
                    {
                        paramType = "index";
                    }
                    else if (Boolean(novramManager.IsFloatType(paramLabel)))
                    {
                        paramType = "float";
                    }
                    else if (Boolean(novramManager.IsIntType(paramLabel)))
                    {
                        paramType = "int";
                    }
                    else if (Boolean(novramManager.IsStringType(paramLabel)))
                    {
                        paramType = "string";
                    }
                    else
                    {
                        paramType = "?";
                    }
                }
                return paramType;
            }

            #endregion

            /// <summary>
            /// Konvertiert Qt-Bool (Ganzzahl in C++)
            /// </summary>
            /// <param name="flag">Flag als Int, wie es das Interface liefert</param>
            /// <returns>Flag als .NET-Bool</returns>
            private bool Boolean(int flag)
            {
                // Any non-zero value counts as true, for example 1 or -1.
                if (flag == 0)
                    return false;
                return true;
            }

            /// <summary>
            /// Liest den IFC-Typ (IFC010-IFC04) aus dem NOVRAM und liefert ihn.
            /// (muss vorher per Init gesetzt worden sein!)
            /// </summary>
            /// <returns>IFC-Typ (NONE, wenn etwas nicht stimmt)</returns>
            IfcTypeDef ReadIfcType()
            {
                IfcTypeDef ifcTypes = IfcTypeDef.NONE;
                byte devType = 0;
                if (novramManager != null)
                {
                    // The buffer comes from Init with novramSize elements, so this check passes
                    // whenever the manager exists.
                    if (novramArray.GetLength(0) == novramSize)
                    {
                        devType = (byte)novramArray.GetValue(novramDeviceTypePosition);
                        // Masking with 240 keeps the upper nibble and the shift moves it down. For
                        // example, the byte 0x35 gives (0x30)>>4 = 3, which is IFC020. Nibbles 7
                        // to 15 have no enum name.
                        ifcTypes = (IfcTypeDef)((devType & 240)>>4);
                    }
                }
                return ifcTypes;
            }

            /// <summary>
            /// Setzt das aktuellen Konfigurationsfile fuer den IMO-NOVRAM-Manager
            /// und ladet die NOVRAM-Konfiguration
            /// </summary>
            /// <returns>Returncode, 0 = kein Fehler aufgetreten.</returns>
            private RetCode SetConfigFile()
            {
                RetCode retCode = RetCode.RET_NOT_INITIALISED;
                if (novramManager != null)
                {
                    ifcType = ReadIfcType();
                    // The name is "ImoMon" plus the enum name plus "." plus the language code,
                    // such as ImoMonIFC020.en. For a nibble with no enum name, ToString yields its
                    // number, such as ImoMon9.en.
                    configFile = "ImoMon" + ifcType.ToString() + "." + language;
                    novramManager.SetPathConfig(configPath);
                    // The manager reports success as exactly 1. Only then is the configuration
                    // memory set up; any other result is reported as RET_CONFIG_FILE_NOT_FOUND.
                    if (novramManager.SetConfigfile(configFile) == 1)
                    {
                        novramManager.SetConfigurationMemory();
                        retCode = RetCode.RET_OK;
                    }
                    else
                    {
                        retCode = RetCode.RET_CONFIG_FILE_NOT_FOUND;
                    }
                }
                return retCode;
            }
        #endregion

    }
}
