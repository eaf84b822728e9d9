using System;

namespace Renvirio.Jaldeto.Common.Bu.Imo
{
	/// <summary>
	/// This is a .NET-wrapper for the IMO-USB driver.
	/// </summary>
	/// <remarks>
	/// All error codes are directly passed to the user.
	/// </remarks>
	public class ImoUsbDrvWrapper
	{
		#region Constructor
		/// <summary>
		/// Creates a new wrapper. Throws an exception if the driver cannot be accessed.
		/// </summary>
		public ImoUsbDrvWrapper()
		{
			// Construction of the driver object is not caught here, so any failure propagates out
			// of the constructor.
			imoUsbDrv = new ImoUsbDrv.CImoDrvClass();
		}
		#endregion // Constructor


		#region public RetCode Connect()
		/// <summary>
		/// Connects to the IMO device.
		/// </summary>
		/// <returns>RET_OK if successful, RET_NOT_OK if no device is connected</returns>
		public ImoUsbDrvWrapper.RetCode Connect()
		{
			ImoUsbDrvWrapper.RetCode retCode = ImoUsbDrvWrapper.RetCode.RET_NOT_OK;
		
			if(this.imoUsbDrv != null)
			{
				// Casting the driver's int to RetCode never fails. Codes that are not listed in
				// RetCode pass through as unnamed numeric values.
				retCode = (RetCode) imoUsbDrv.DrvConnect(0, 0);
			}
		
			return retCode;
		}
		#endregion // Connect


		#region public RetCode Disconnect()
		/// <summary>
		/// Disconnects the IMO device.
		/// </summary>
		/// <returns>RET_OK if successful, RET_NOT_OK if no device is connected</returns>
		public ImoUsbDrvWrapper.RetCode Disconnect()
		{
			ImoUsbDrvWrapper.RetCode retCode = ImoUsbDrvWrapper.RetCode.RET_NOT_OK;

			if(this.imoUsbDrv != null)
			{
				retCode = (RetCode) imoUsbDrv.DrvDisconnect();
			}
			
			return retCode;
		}
		#endregion // Disconnect


		#region public RetCode FirmwareDownload(string binFileLocation)
		/// <summary>
		/// Downloads new firmware to the device. If the transmission is finished, the device is reset automatically.
		/// </summary>
		/// <param name="binFileLocation">Location of the BIN-file.</param>
		/// <returns>RET_OK if successfull, RET_NOT_OK if no device is connected</returns>
		public ImoUsbDrvWrapper.RetCode FirmwareDownload(string binFileLocation)
		{
			ImoUsbDrvWrapper.RetCode retCode = ImoUsbDrvWrapper.RetCode.RET_NOT_OK;
			
			if(this.imoUsbDrv != null)
			{
				retCode = (RetCode) this.imoUsbDrv.FirmwareDownload(binFileLocation);
			}

			return retCode;
		}
		#endregion // FirmwareDownload
		
		
		#region public RetCode WarmStart()
		/// <summary>
		/// Calls the DeviceStartup method of the driver. This method can be called when operating under 
		/// WindowsCE to reestablish the connection after the device has been in standby mode.
		/// </summary>
		/// <returns>RET_OK if successfull, RET_NOT_OK if no device is connected</returns>
		/// <remarks>
		/// Not nessesary under Win32.
		/// </remarks>
		public ImoUsbDrvWrapper.RetCode WarmStart()
		{
			ImoUsbDrvWrapper.RetCode retCode = ImoUsbDrvWrapper.RetCode.RET_NOT_OK;
		
			if(this.imoUsbDrv != null)
			{
				retCode = (RetCode) this.imoUsbDrv.DeviceStartup();
			}
			
			return retCode;
		}
		#endregion // WarmStart

		
		#region public RetCode ColdStart()
		/// <summary>
		/// Resets the device.
		/// </summary>
		/// <returns>RET_OK if successfull, RET_NOT_OK if no device is connected</returns>
		public ImoUsbDrvWrapper.RetCode ColdStart()
		{
			ImoUsbDrvWrapper.RetCode retCode = ImoUsbDrvWrapper.RetCode.RET_NOT_OK;
			
			if(this.imoUsbDrv != null)
			{
				retCode = (RetCode) this.imoUsbDrv.DeviceReset();
			}

			return retCode;
		}
		#endregion // ColdStart


		#region public RetCode StartMeasurement()
		/// <summary>
		/// Calls the StartRecord method of the driver, which initially switches 
		/// the mode of the driver, enables the PC interface of the device and then
		/// starts a new measurement.
		/// </summary>
		/// <returns>RET_OK if successfull, RET_NOT_OK if no device is connected</returns>
		public ImoUsbDrvWrapper.RetCode StartMeasurement()
		{
			ImoUsbDrvWrapper.RetCode retCode = ImoUsbDrvWrapper.RetCode.RET_NOT_OK;
			
			if(this.imoUsbDrv != null)
			{
				retCode = (RetCode) this.imoUsbDrv.StartRecord();
			}

			return retCode;		
		}
		#endregion // StartMeasurement


		#region public RetCode StopMeasurement()
		/// <summary>
		/// Stopps an running measurement on the device.
		/// </summary>
		/// <returns>RET_OK if successfull, RET_NOT_OK if no device is connected</returns>
		public ImoUsbDrvWrapper.RetCode StopMeasurement()
		{
			ImoUsbDrvWrapper.RetCode retCode = ImoUsbDrvWrapper.RetCode.RET_NOT_OK;
			
			if(this.imoUsbDrv != null)
			{
				retCode = (RetCode) this.imoUsbDrv.StopRecord();
			}

			return retCode;	
		}
		#endregion // StopMeasurement

		
		#region public RetCode GetSample(ref ImoSample sample)
		/// <summary>
		/// Reads the data from the BufferIndex in the BufferPointer variable and increments this index. The BufferIndex will be 
		/// reset to 0 when the measurement has been stopped.
		/// </summary>
		/// <param name="sample">The struct to store the sample values in.</param>
		/// <returns>RET_OK when successfull, RET_NOT_OK there is no device connected, RET_BUFFER_EMPTY when no new values are available, 
		/// RET_INVALID_BUFFER_TYPE when not using single-buffer (for reading parameters)</returns>
		public ImoUsbDrvWrapper.RetCode GetSample(ref ImoSample sample)
		{
			ImoUsbDrvWrapper.RetCode retCode = ImoUsbDrvWrapper.RetCode.RET_NOT_OK;
			// The locals are needed because the driver's ref parameters must be definitely
			// assigned variables.
			int bufferIndex = 0;
			float samplvol    = 0;
			float samplvol2 = 0;
			double sampleTime  = 0;
			byte sampleStatus  = 0;
			
			if(this.imoUsbDrv != null)
			{
				// Reading from the FIFO is only allowed in BUF_FIFO mode. In single-buffer mode
				// the indexed overload has to be used.
				if(this.imoUsbDrv.RecordMode == (int) BufferTypeDef.BUF_FIFO)
				{
					bufferIndex = this.imoUsbDrv.RecordIndex;
					// ReadMData is only called when RecordIndex reports at least one sample. Zero
					// or less yields RET_BUFFER_EMPTY without touching the driver.
					if(bufferIndex > 0)
					{
						retCode = (RetCode) this.imoUsbDrv.ReadMData(ref samplvol, ref samplvol2, ref sampleTime, ref sampleStatus);
						// The caller's sample is only updated on RET_OK, so on any other code it
						// keeps its previous values. On RET_OK a null sample throws
						// NullReferenceException.
						if(retCode == ImoUsbDrvWrapper.RetCode.RET_OK)
						{
							sample.FlowAdc		= samplvol;
							sample.FlowTau		= samplvol2;
							sample.TimeStamp	= sampleTime;
							// The status byte widens into the int Status field.
							sample.Status		= sampleStatus;
						}
					}
					else
					{
						retCode = ImoUsbDrvWrapper.RetCode.RET_BUFFER_EMPTY;
					}
				}
				else
				{
					retCode = ImoUsbDrvWrapper.RetCode.RET_INVALID_BUFFER_TYPE;
				}
			}
			return retCode;
		}
		#endregion // GetSample


		#region public RetCode GetSample(int bufferIndex, ref ImoSample sample)
		/// <summary>
		/// Reads the Data from the specified BufferIndex. Index must be in the range of (0 .. RecordCount-1).
		/// </summary>
		/// <param name="bufferIndex">Zero-based bufferindex (0 .. RecordCount-1).</param>
		/// <param name="sample">The struct to store the sample values in.</param>
		/// <returns>RET_OK if ok, RET_NOT_OK when there is no device connected, RET_OUT_OF_RANGE when specified bufferIndex is invalid</returns>
		public ImoUsbDrvWrapper.RetCode GetSample(int bufferIndex, ref ImoSample sample)
		{
			ImoUsbDrvWrapper.RetCode retCode = ImoUsbDrvWrapper.RetCode.RET_NOT_OK;
			
			if(this.imoUsbDrv != null)
			{
				// The range check uses RecordCount, so valid indices are 0 to RecordCount-1. An
				// empty buffer (RecordCount 0) rejects every index.
				if(bufferIndex >= 0 && bufferIndex < this.imoUsbDrv.RecordCount)
				{
					// This overload replaces the caller's reference with a new ImoSample. The FIFO
					// overload instead fills the fields of the instance the caller passed in.
					sample = ReadSampleFromBuffer(bufferIndex);
					retCode = ImoUsbDrvWrapper.RetCode.RET_OK;
				}
				else
				{
					retCode = ImoUsbDrvWrapper.RetCode.RET_OUT_OF_RANGE;
				}
			}
			return retCode;			
		}
		#endregion // GetSample


		#region public RetCode ReadConverterDataset(ref System.Array dataSet)
		/// <summary>
		/// Reads the on-device EEPROM containing the converter parameters.
		/// </summary>
		/// <param name="dataSet">Byte-array containing the data. Length must be 232 bytes.</param>
		/// <returns>RET_OK if successfull, RET_DATASET_EMPTY when read data is not valid, RET_NOT_OK if no device is connected, 
		/// RET_INVALID_PARAM_LENGTH when length of array in dataset in invalid.</returns>
		public ImoUsbDrvWrapper.RetCode ReadConverterDataset(ref System.Array dataSet)
		{
			RetCode retCode = ImoUsbDrvWrapper.RetCode.RET_NOT_OK; 
			object tempArray = null;

			if(this.imoUsbDrv != null)
			{
				if (dataSet.GetLength(0) == 232)
				{
					tempArray = dataSet;
					// ReadGPara takes the array as a ref object, so the driver may hand back a
					// different array than the one passed in. The result is therefore copied back
					// into the caller's array instead of relying on the reference.
					retCode = (RetCode) this.imoUsbDrv.ReadGPara(ref tempArray);
					if(retCode == ImoUsbDrvWrapper.RetCode.RET_OK)
					{
						// This copies exactly 232 elements from the driver's array into dataSet.
						// dataSet keeps its own identity for the caller even if the driver
						// replaced the reference.
						Array.Copy((Array) tempArray, dataSet, 232 );
						// The checksum is a plain sum of unsigned bytes, so it is zero only when
						// all 232 bytes are zero. A successful driver read of such a block is
						// still reported as RET_DATASET_EMPTY, and dataSet then already holds
						// those zero bytes.
						if(this.CalcChecksum(dataSet) == 0)
						{
							// Invalid data, since the checksum is zero!
							retCode = ImoUsbDrvWrapper.RetCode.RET_DATASET_EMPTY;
						}
					}
				}
				else
				{
					retCode = ImoUsbDrvWrapper.RetCode.RET_INVALID_PARAM_LENGTH;
				}
			}

			return retCode;
		}
		#endregion // ReadConverterDataset


		#region public RetCode WriteConverterDataset(System.Array dataSet)
		/// <summary>
		/// Writes a new dataset to the converter EEPROM.
		/// </summary>
		/// <param name="dataSet">ByteArray containing the converter dataset. Length must be 232 bytes!</param>
		/// <returns>RET_OK if successful, RET_DATASET_EMPTY when checksum of dataset is zero, RET_NOT_OK if no device is connected,
		/// RET_INVALID_PARAM_LENGTH when length of array in dataset in invalid</returns>
		/// <remarks>
		/// The firmware calculates the lower byte of the sum of all bytes. This byte must be send as dataset[228] before
		/// writing the converter dataset. 
		/// Example:
		/// 14 of 5107574 Devices have a checksum of zero !!!
		/// Array ByteArray = new ByteArray[232] {
		///   0x00, 0x00, 0x00, 0x00, 0xE1, 0x80, 0x43, 0x3E,  0xAE, 0x47, 0x81, 0x3F, 0x33, 0x33, 0x33, 0x3F,<br/>
		///   0xCD, 0xCC, 0x4C, 0x3F, 0x9A, 0x99, 0x99, 0x3F,  0x9A, 0x99, 0x99, 0x3F, 0x33, 0x33, 0x33, 0x3F,<br/>
		///   0xCD, 0xCC, 0x4C, 0x3F, 0x9A, 0x99, 0x99, 0x3F,  0x9A, 0x99, 0x99, 0x3F, 0x33, 0x33, 0x33, 0x3F,<br/>
		///   0x9A, 0x99, 0x19, 0x3F, 0x00, 0x00, 0x00, 0x00,  0x9A, 0x99, 0x19, 0x3F, 0x00, 0x00, 0x00, 0x00,<br/>
		///   0x26, 0x2B, 0xEE, 0x3F, 0x00, 0x40, 0x00, 0xC4,  0x26, 0x2B, 0xEE, 0x3F, 0x00, 0x00, 0x00, 0xC4,<br/>
		///   0x33, 0x18, 0x92, 0xBF, 0x14, 0x28, 0x80, 0xC4,  0x00, 0x00, 0x00, 0x00, 0x19, 0x00, 0x99, 0x3F,<br/>
		///   0xCD, 0xCC, 0xCC, 0x3D, 0x01, 0x00, 0x0C, 0x45,  0x0D, 0x00, 0x0C, 0x45, 0x0D, 0x00, 0x0C, 0x45,<br/>
		///   0x0D, 0x00, 0x0C, 0x45, 0x0D, 0x00, 0x0C, 0x45,  0xCD, 0xCC, 0x4C, 0x3F, 0x9A, 0x99, 0x99, 0x3F,<br/>
		///   0x9A, 0x99, 0x99, 0x3F, 0x33, 0x33, 0x33, 0x3F,  0xCD, 0xCC, 0x4C, 0x3F, 0x9A, 0x99, 0x99, 0x3F,<br/>
		///   0x9A, 0x99, 0x99, 0x3F, 0x33, 0x33, 0x33, 0x3F,  0xF6, 0x28, 0x9C, 0x3F, 0x00, 0x52, 0xF2, 0xC4,<br/>
		///   0x1D, 0xEE, 0x1A, 0x3F, 0x8C, 0xC4, 0x4A, 0xC7,  0xD2, 0x52, 0x40, 0xC7, 0x00, 0x00, 0x00, 0x00,<br/>
		///   0xCD, 0xCC, 0xCC, 0x3E, 0x01, 0x00, 0x0C, 0x45,  0x0D, 0x00, 0x0C, 0x45, 0x0D, 0x00, 0x0C, 0x45,<br/>
		///   0x0D, 0x00, 0x0C, 0x45, 0x0D, 0x00, 0x0C, 0x45,  0x00, 0x0C, 0x45, 0xC0, 0x00, 0x40, 0x7C, 0x45,<br/>
		///   0x00, 0x00, 0x00, 0x00, 0x15, 0xD6, 0x83, 0x3B,  0x15, 0xD6, 0x83, 0x3B, 0x15, 0xD6, 0x83, 0x3B,<br/>
		///   0x96, 0x43, 0x8B, 0x3B, 0x96, 0x43, 0x8B, 0x3B,  0x96, 0x43, 0x8B, 0x3B, 0x8E, 0xE7, 0x00, 0x00,<br/>
		///   0x8E, 0xE7, 0x00, 0x00, 0x8E, 0xE7, 0x00, 0x00,  0x00, 0x00, 0x00, 0x00, 0x72, 0x45, 0x00, 0x00,<br/>
		///   0x72, 0x45, 0x00, 0x00, 0x72, 0x45, 0x00 };  
		/// </remarks>
		public ImoUsbDrvWrapper.RetCode WriteConverterDataset(System.Array dataSet)
		{
			RetCode retCode = ImoUsbDrvWrapper.RetCode.RET_NOT_OK;
			object tempArray = null;

			if(this.imoUsbDrv != null)
			{
				if (dataSet.GetLength(0) == 232)
				{
					// Rejects an all-zero dataset before anything is sent, so WriteGPara is never
					// called with one.
					if(this.CalcChecksum(dataSet) != 0)
					{
						tempArray = dataSet;
						retCode = (RetCode) this.imoUsbDrv.WriteGPara(tempArray);
					}
					else
					{
						retCode = ImoUsbDrvWrapper.RetCode.RET_DATASET_EMPTY;
					}
				}
				else
				{
					retCode = ImoUsbDrvWrapper.RetCode.RET_INVALID_PARAM_LENGTH;
				}
			}
			
			return retCode;		
		}
		#endregion // WriteConverterDataset


		#region public RetCode ReadTotalCounter(ref double negativeCounter, ref double positiveCounter)
		/// <summary>
		/// Reads the values stored in the Total-Counter <em>OF THE CONNECTED DEVICE</em> on the device NOT(!) any 
		/// values from the buffer.
		/// </summary>
		/// <param name="negativeCounter">variable that returns the value of the negative flow total counter</param>
		/// <param name="positiveCounter">variable that returns the value of the positive flow total counter</param>
		/// <returns>RET_OK if successful, RET_NOT_OK if no device is connected. The variables are set to zero. The occurence of
		/// overflow is indicated by a negative sign in front of the variables. The values are returned in 0.001 m³</returns>
		public ImoUsbDrvWrapper.RetCode ReadTotalCounter(ref double negativeCounter, ref double positiveCounter)
		{
			RetCode retCode = ImoUsbDrvWrapper.RetCode.RET_NOT_OK; 
			double negVal = 0;
			double posVal = 0;

			if(this.imoUsbDrv != null)
			{
				retCode = (RetCode) this.imoUsbDrv.ReadTotals(ref negVal, ref posVal);
			}

			// Both out values are always assigned, and they stay 0 when there is no driver
			// instance or the driver leaves them unchanged.
			negativeCounter = negVal;
			positiveCounter = posVal;

			return retCode;
		}
		#endregion // ReadTotalCounter


		#region public RetCode WriteTotalCounter(double negativeCounter, double positiveCounter)
		/// <summary>
		/// Writes the values given as parameters to the Total-Counter on the connected device.
		/// The function may be used to reset the counters after service or to initalize the counters
		/// with the current value.
		/// </summary>
		/// <param name="negativeCounter">value of the negative flow total counter in 0.001 m³</param>
		/// <param name="positiveCounter">value of the positive flow total counter in 0.001 m³</param>
		/// <returns>RET_OK if successful, RET_NOT_OK if no device is connected. Occurence of overflow can be 
		/// detected with the function ReadTotalCounter().</returns>
		public ImoUsbDrvWrapper.RetCode WriteTotalCounter(double negativeCounter, double positiveCounter)
		{
			RetCode retCode = ImoUsbDrvWrapper.RetCode.RET_NOT_OK; 

			if(this.imoUsbDrv != null)
			{
				retCode = (RetCode) this.imoUsbDrv.WriteTotals(negativeCounter, positiveCounter);
			}
			
			return retCode;
		}
		#endregion // WriteTotalCounter


		#region public bool IsConnected
		/// <summary>
		/// Indicates wether the device is connected or not.
		/// </summary>
		public bool IsConnected
		{
			get
			{
				if(this.imoUsbDrv != null)
				{
					// Bit 0 of CommInfo is inverted: the device counts as connected when that bit
					// is clear. The other bits are ignored.
					return ((this.imoUsbDrv.CommInfo & 0x01) == 0) ;
				}
				else
				{
					return false;
				}
			}
		}
		#endregion // IsConnected


		#region public int BufferSize 
		/// <summary>
		/// Number of samples that the buffer can hold. Set before beginning of measurement.
		/// </summary>
		public int BufferSize 
		{
			get
			{
				if(this.imoUsbDrv != null)
				{
					return this.imoUsbDrv.RecordSize;
				}
				else
				{
					return 0;
				}
			}
			set
			{
				if(this.imoUsbDrv != null)
				{
					// Without a driver instance the new size is silently dropped, and the getter
					// then reports 0.
					this.imoUsbDrv.RecordSize = value;
				}
			}
		}
		#endregion // BufferSize


		#region public int AvailableSamples
		/// <summary>
		/// Number of available samples in the buffer.<br/>
		/// If you are using single-buffer, this is always the size of your measurement.<br/>
		/// If you are using a FIFO-buffer, reading the value resets the index to zero
		/// (isn't that strange? I think ;-)
		/// </summary>
		public int AvailableSamples
		{
			get
			{
				if(this.imoUsbDrv != null)
				{
					return this.imoUsbDrv.RecordIndex;
				}
				else
				{
					return 0;
				}
			}
		}
		#endregion // AvailableSamples


		#region public int Progress
		/// <summary>
		/// Number of total samples read since StartMeasurement() has been called.<br/>
		/// <em>Don't use this value to determine how many values are currently in the buffer!</em>
		/// This value is always increasing even when you read only a few samples. Use this value
		/// to show the progress of your measurement or to calculated something I don't have any idea
		/// at the moment ;-)
		/// </summary>
		public int Progress
		{
			get
			{
				if(this.imoUsbDrv != null)
				{
					return this.imoUsbDrv.Progress;
				}
				else
				{
					return 0;
				}
			}
		}
		#endregion // Progress


		#region public BufferTypeDef BufferType
		/// <summary>
		/// Type of the on-device buffer.
		/// </summary>
		/// <see cref="BufferTypeDef"/>
		public BufferTypeDef BufferType
		{
			set
			{
				if(this.imoUsbDrv != null)
				{
					this.imoUsbDrv.RecordMode = (int) value;
				}
			}

			get
			{
				if(this.imoUsbDrv != null)
				{
					// A RecordMode other than 0 or 1 passes through as an unnamed BufferTypeDef
					// value.
					return (BufferTypeDef) this.imoUsbDrv.RecordMode;
				}

				// BUF_NOT_AVAILABLE is only returned when there is no driver instance.
				return BufferTypeDef.BUF_NOT_AVAILABLE;
			}
		}
		#endregion // BufferType


		#region private properties
		/// <summary>
		/// Sums all 232 elements, including the checksum byte itself. It returns 0 for any other
		/// length, so a wrong-length array looks like an empty dataset to callers. The maximum sum
		/// is 232 * 255 = 59160, which cannot overflow a long.
		/// </summary>
		private long CalcChecksum (System.Array dataSet)
		{
			long retValue = 0;
	
			if(dataSet.GetLength(0) == 232) // we only check valid datasets
			{
				for (int i = 0 ; i < 232 ; i++)
				{
					// Each element must unbox as a byte. An array of any other element type throws
					// InvalidCastException here.
					retValue += (byte) dataSet.GetValue(i);
				}
			}

			return retValue;
		}
		#endregion // private properties


		#region private Helper functions
		private ImoSample ReadSampleFromBuffer(int bufferIndex)
		{
			ImoSample retValue = new ImoSample();

			if (this.imoUsbDrv != null)
			{
				// FlowIndex selects the buffer entry, so it must be set before the Flow*
				// properties are read. Otherwise they would describe whichever entry was selected
				// before.
				this.imoUsbDrv.FlowIndex = bufferIndex;
				retValue.FlowAdc = this.imoUsbDrv.FlowAdc;
				retValue.FlowTau = this.imoUsbDrv.FlowTau;
				retValue.TimeStamp = this.imoUsbDrv.FlowTime;
				retValue.Status = this.imoUsbDrv.FlowStat;
			}

			return retValue;
		}
		#endregion // Helper functions


		#region CLASS ImoSample
		/// <summary>
		/// Sample values from the IMO-USB-driver.
		/// </summary>
		public class ImoSample
		{
			/// <summary>
			/// FlowAdc, FlowTau, TimeStamp and Status are filled either from ReadMData in FIFO mode
			/// or from the Flow* driver properties in indexed reads.
			/// </summary>
			public float FlowAdc = 0;
			public float FlowTau = 0;
			public double TimeStamp = 0;
			public int Status = 0;
		} // ImoSample
		#endregion


		#region private ImoUsbDrv.CImoDrvClass imoUsbDrv
		/// <summary>
		/// USB-driver
		/// </summary>
		private ImoUsbDrv.CImoDrvClass imoUsbDrv = null; 
		#endregion // private ImoUsbDrv.CImoDrvClass imoUsbDrv



		#region ENUM RetCode
		/// <summary>
		/// The possible return values of the driver functions.
		/// </summary>
		public enum RetCode
		{
			/// <summary>
			/// RET_NOT_OK is 0, so default(RetCode) and an uninitialised code both read as
			/// RET_NOT_OK. Every method starts from this value and returns it unchanged when no
			/// driver instance exists.
			/// </summary>
			RET_NOT_OK = 0x00,
			RET_OK = 0x01,
			RET_NO_CONNECTION = 0x0092,
			RET_NO_DISPLAY	= 0x00A3,
			RET_NO_FIRMWARE = 0x00A4,
			/// <summary>
			/// RET_OUT_OF_RANGE through RET_DATASET_EMPTY are set by this wrapper in the methods
			/// above, not taken from a driver call.
			/// </summary>
			RET_OUT_OF_RANGE = 0x00F0,
			RET_INVALID_BUFFER_TYPE = 0x00F1,
			RET_BUFFER_EMPTY = 0x00F2,
			RET_INVALID_PARAM_LENGTH = 0x00F3,
			RET_DATASET_EMPTY = 0x00F4
		} // RetCode
		#endregion // RetCode


		#region ENUM BufferType
		/// <summary>
		/// Indicates if the SINGLE-Buffer or the FIFO-Buffer will be used.
		/// </summary>
		public enum BufferTypeDef
		{
			/// <summary>
			/// Only produced by the BufferType getter when there is no driver instance. Assigning
			/// it via the setter passes -1 to the driver.
			/// </summary>
			BUF_NOT_AVAILABLE = -1, /* Indicates an error */
			BUF_SINGLE = 0x00,
			BUF_FIFO = 0x01
		} // BufferType
		#endregion // BufferType
		
	} // class ImoUsbDrvWrapper
}
