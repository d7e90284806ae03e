using Zaldato.XML.ProssesData;
using SPSTypes;
using System;
namespace Zaldato.Model.ProcessData
{
	/// <summary>
	/// Extension and helper methods that map a SignalDataType to its byte size and signedness, and
	/// convert values between bytes, text and objects.
	/// </summary>
	public static class SignalType
	{
		/// <summary>
		/// Returns information about the expected number of bytes of the signal type.
		/// </summary>
		/// <param name="signalDataType">Signal type</param>
		/// <returns>Number of bytes</returns>
		/// <version>1.5.0, 11.10.2011</version>
		public static uint Length(this SignalDataType signalDataType)
		{
			// Byte count per type. string, wstring and any unlisted type return 0, so a buffer for
			// text types cannot be sized from this value.
			switch (signalDataType)
			{
				case SignalDataType.bit:
					return 1;
				case SignalDataType.@byte:
					return 1;
				case SignalDataType.signed8:
					return 1;
				case SignalDataType.unsigned8:
					return 1;
				case SignalDataType.word:
					return 2;
				case SignalDataType.signed16:
					return 2;
				case SignalDataType.unsigned16:
					return 2;
				case SignalDataType.signed24:
					return 3;
				case SignalDataType.unsigned24:
					return 3;
				case SignalDataType.dword:
					return 4;
				case SignalDataType.signed32:
					return 4;
				case SignalDataType.unsigned32:
					return 4;
				case SignalDataType.signed40:
					return 5;
				case SignalDataType.unsigned40:
					return 5;
				case SignalDataType.signed48:
					return 6;
				case SignalDataType.unsigned48:
					return 6;
				case SignalDataType.signed56:
					return 7;
				case SignalDataType.unsigned56:
					return 7;
				case SignalDataType.lword:
					return 8;
				case SignalDataType.signed64:
					return 8;
				case SignalDataType.unsigned64:
					return 8;
				case SignalDataType.real32:
					return 4;
				case SignalDataType.real64:
					return 8;
				case SignalDataType.@string:
					return 0;
				case SignalDataType.wstring:
					return 0;
				default:
					return 0;
			}
		}
		/// <summary>
		/// Returns, if the SignalDataType is a signed one!
		/// </summary>
		/// <version>1.5.0, 11.10.2011</version>
		public static bool IsSigned(this SignalDataType signalDataType)
		{
			// Only the signedN types and the two real types count as signed. bit, byte, word,
			// dword, lword and every unsignedN return false.
			bool ret = false;
			switch (signalDataType)
			{
				case SignalDataType.signed8:
				case SignalDataType.signed16:
				case SignalDataType.signed24:
				case SignalDataType.signed32:
				case SignalDataType.signed40:
				case SignalDataType.signed48:
				case SignalDataType.signed56:
				case SignalDataType.signed64:
				case SignalDataType.real32:
				case SignalDataType.real64:
					ret = true;
					break;
			}
			return ret;
		}
		/// <summary>
		/// Hilfsfunktion für WatchWindowControl.cs
		/// </summary>
		/// <param name="signalDataType">Ermittelter SignaldatenTyp</param>
		/// <returns>Boolean-Wert</returns>
		/// <version>1.2.0, 12.07.2010</version>
		public static bool IsSPSType(SignalDataType signalDataType)
		{
			// True for the widths held as SPSType subclasses. The 16, 32 and 64 bit types map to
			// built-in .NET integers instead.
			bool ret = false;
			switch (signalDataType)
			{
				case SignalDataType.@byte:
				case SignalDataType.signed8:
				case SignalDataType.unsigned8:
				case SignalDataType.signed24:
				case SignalDataType.unsigned24:
				case SignalDataType.signed40:
				case SignalDataType.unsigned40:
				case SignalDataType.signed48:
				case SignalDataType.unsigned48:
				case SignalDataType.signed56:
				case SignalDataType.unsigned56:
					ret = true;
					break;
			}
			return ret;
		}
		/// <summary>
		/// Prüft ob das gelieferte Objekt ein SPSType Object ist
		/// </summary>
		/// <version>1.5.0, 09.09.2011</version>
		public static bool IsSPSType(object data)
		{
			// Compares the exact runtime type, so a subclass of these types is not recognized.
			// data must not be null, since GetType is called on it.
			Type t = data.GetType();
			if ((t == typeof(Int8))
			|| (t == typeof(UInt8))
			|| (t == typeof(Int24))
			|| (t == typeof(UInt24))
			|| (t == typeof(Int40))
			|| (t == typeof(UInt40))
			|| (t == typeof(Int48))
			|| (t == typeof(UInt48))
			|| (t == typeof(Int56))
			|| (t == typeof(UInt56)))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Konvertiert in einem Byte Array vorliegende Daten in den übergebenen Zieldatentyp.
		/// </summary>
		/// <param name="signalDataType">Logischer datentyp der Zieldaten.</param>
		/// <param name="data">Quelldaten.</param>
		/// <param name="bitOffset">Ünberspringt die unter diesem Wert angegebene Anzahl von Bits im übergebenen Byte Array.</param>
		/// <returns>Konvertierte Daten.</returns>
		/// <version>1.4.0</version>
		public static object ToObject(SignalDataType signalDataType, byte[] data, uint bitOffset = 0)
		{
			// Odd-width types go through SPSTypeConverter. It ignores bitOffset and returns null
			// unless data holds exactly that type's byte count. The BitConverter cases use
			// bitOffset as a byte index into data.
			switch (signalDataType)
			{
				case SignalDataType.bit:
					// For bit, bitOffset selects a bit within data[0] only; the rest of the array
					// is not read.
					return SignalType.isBitSet(data[0], bitOffset);
				case SignalDataType.@byte:
				case SignalDataType.unsigned8:
					return SPSTypeConverter.To<UInt8>(data);
				case SignalDataType.signed8:
					return SPSTypeConverter.To<Int8>(data);
				case SignalDataType.word:
				case SignalDataType.unsigned16:
					return BitConverter.ToUInt16(data, (int)bitOffset);
				case SignalDataType.signed16:
					return BitConverter.ToInt16(data, (int)bitOffset);
				case SignalDataType.signed24:
					return SPSTypeConverter.To<Int24>(data);
				case SignalDataType.unsigned24:
					return SPSTypeConverter.To<UInt24>(data);
				case SignalDataType.dword:
				case SignalDataType.unsigned32:
					return BitConverter.ToUInt32(data, (int)bitOffset);
				case SignalDataType.signed32:
					return BitConverter.ToInt32(data, (int)bitOffset);
				case SignalDataType.signed40:
					return SPSTypeConverter.To<Int40>(data);
				case SignalDataType.signed48:
					return SPSTypeConverter.To<Int48>(data);
				case SignalDataType.signed56:
					return SPSTypeConverter.To<Int56>(data);
				case SignalDataType.signed64:
					return BitConverter.ToInt64(data, (int)bitOffset);
				case SignalDataType.unsigned40:
					return SPSTypeConverter.To<UInt40>(data);
				case SignalDataType.unsigned48:
					return SPSTypeConverter.To<UInt48>(data);
				case SignalDataType.unsigned56:
					return SPSTypeConverter.To<UInt56>(data);
				case SignalDataType.lword:
				case SignalDataType.unsigned64:
					return BitConverter.ToUInt64(data, (int)bitOffset);
				case SignalDataType.real32:
					return BitConverter.ToSingle(data, (int)bitOffset);
				case SignalDataType.real64:
					return BitConverter.ToDouble(data, (int)bitOffset);
				case SignalDataType.@string:
				case SignalDataType.wstring:
					// Yields hyphen-separated hex pairs of the bytes, e.g. {0x41, 0x42} gives
					// "41-42".
					return BitConverter.ToString(data, (int)bitOffset);
				default:
					throw new Exception();
			}
		}
		/// <summary>
		/// Ermittelt anhand des gelieferten Anzeigemodus die System Basis.
		/// </summary>
		/// <param name="eDispMode">Base der ermittelt werden soll.</param>
		/// <returns>Systembasis als INT Wert </returns>
		public static int GetBase(SignalDisplayMode eDispMode)
		{
			// Any display mode other than bin, hex or oct falls back to decimal.
			int iBase = 10;
			switch (eDispMode)
			{
				case SignalDisplayMode.bin:
					iBase = 2;
					break;
				case SignalDisplayMode.hex:
					iBase = 16;
					break;
				case SignalDisplayMode.oct:
					iBase = 8;
					break;
			}
			return iBase;
		}
		/// <summary>
		/// Konvertiert einen String in den übergebenen Zieldatentyp.
		/// </summary>
		/// <param name="signalDataType">Logischer datentyp der Zieldaten.</param>
		/// <param name="strData">Quelldaten.</param>
		/// <param name="eDispMode">Bei Integerzahlen wird die Basis angegeben.</param>
		/// <returns>Konvertierte Daten.</returns>
		/// <version>1.4.0</version>
		public static object ToObject(SignalDataType signalDataType, string strData, SignalDisplayMode eDispMode)
		{
			// The base applies only to integer types. bit, real and string text is parsed the same
			// way in every display mode.
			int iBase = SignalType.GetBase(eDispMode);

			switch (signalDataType)
			{
				case SignalDataType.bit:
					return Convert.ToBoolean(strData);
				case SignalDataType.@byte:
				case SignalDataType.unsigned8:
					// Odd-width parsers throw with a range message when the value does not fit the
					// type.
					return SPSTypeConverter.To<UInt8>(strData, iBase);
				case SignalDataType.signed8:
					return SPSTypeConverter.To<Int8>(strData, iBase);
				case SignalDataType.word:
				case SignalDataType.unsigned16:
					return Convert.ToUInt16(strData, iBase);
				case SignalDataType.signed16:
					return Convert.ToInt16(strData, iBase);
				case SignalDataType.signed24:
					return SPSTypeConverter.To<Int24>(strData, iBase);
				case SignalDataType.signed32:
					return Convert.ToInt32(strData, iBase);
				case SignalDataType.unsigned24:
					return SPSTypeConverter.To<UInt24>(strData, iBase);
				case SignalDataType.dword:
				case SignalDataType.unsigned32:
					return Convert.ToUInt32(strData, iBase);
				case SignalDataType.signed40:
					return SPSTypeConverter.To<Int40>(strData, iBase);
				case SignalDataType.signed48:
					return SPSTypeConverter.To<Int48>(strData, iBase);
				case SignalDataType.signed56:
					return SPSTypeConverter.To<Int56>(strData, iBase);
				case SignalDataType.signed64:
					return Convert.ToInt64(strData, iBase);
				case SignalDataType.unsigned40:
					return SPSTypeConverter.To<UInt40>(strData, iBase);
				case SignalDataType.unsigned48:
					return SPSTypeConverter.To<UInt48>(strData, iBase);
				case SignalDataType.unsigned56:
					return SPSTypeConverter.To<UInt56>(strData, iBase);
				case SignalDataType.lword:
				case SignalDataType.unsigned64:
					return Convert.ToUInt64(strData, iBase);
				case SignalDataType.real32:
					return Convert.ToSingle(strData);
				case SignalDataType.real64:
					return Convert.ToDouble(strData);
				case SignalDataType.@string:
				case SignalDataType.wstring:
					return Convert.ToString(strData);
				default:
					throw new Exception();
			}
		}
		/// <summary>
		/// Konvertiert das gelieferte Objektdatum (Int, Short, ...) in einen String 
		/// der gewünschten Systembasis. 
		/// </summary>
		/// <version>1.5.0</version>
		public static string ToString(SignalDataType signalDataType, object data, SignalDisplayMode eDispMode, bool showFormatInfo = true)
		{
			int iBase = GetBase(eDispMode);

			string strConvert = "";
			// data must not be null.
			Type t = data.GetType();

			// Sonderfälle: SPSTypes
			if (IsSPSType(data))
			{
				// Odd-width values format themselves, and their hex and binary text is already
				// trimmed to the type's width.
				strConvert = SPSTypeConverter.ToString((SPSType)data, iBase);
			}
			else //Andere
			{
				// bool, float, double and string return early and never get format prefixes,
				// whatever showFormatInfo says.
				if (t == typeof(bool))
					return ((bool)data).ToString();
				else if (t == typeof(ushort))
					strConvert = Convert.ToString((ushort)data, iBase);
				else if (t == typeof(short))
					strConvert = Convert.ToString((short)data, iBase);
				else if (t == typeof(uint))
					strConvert = Convert.ToString((uint)data, iBase);
				else if (t == typeof(int))
					strConvert = Convert.ToString((int)data, iBase);
				else if (t == typeof(ulong))
					strConvert = iBase == 10 ? ((ulong)data).ToString() : Convert.ToString((long)(ulong)data, iBase);
				else if (t == typeof(long))
					strConvert = Convert.ToString((long)data, iBase);
				else if (t == typeof(float))
					return data.ToString();
				else if (t == typeof(double))
					return data.ToString();
				else if (t == typeof(string))
				{
					return data.ToString();
				}
				else throw new Exception();
			}

			return showFormatInfo ? AddFormatInfo(signalDataType, eDispMode, strConvert) : strConvert;
		}
		/// <summary>
		/// Fügt einem formatierten String entsprechende Führungszeichen sowie Buchstaben hinzu.
		/// </summary>
		/// <version>1.5.0</version>
		public static string AddFormatInfo(SignalDataType signalDataType, SignalDisplayMode eDispMode, string strConvert)
		{
			// These types keep their text as it is. Every other type is padded or trimmed to its
			// byte width.
			switch (signalDataType)
			{
				case SignalDataType.bit:
				case SignalDataType.real32:
				case SignalDataType.real64:
				case SignalDataType.@string:
				case SignalDataType.wstring:
					return strConvert;
			}

			String strFormat = strConvert;
			uint iLen = Length(signalDataType);
			int iClip;
			switch (eDispMode)
			{
				case SignalDisplayMode.hex:
					// Needed hex digits minus actual digits. A 2-byte word shown as "1f" gives
					// iClip 2, which becomes "0x001F".
					iClip = (int)(iLen * 2 - strConvert.Length);
					if (iClip < 0)
					{
						// Surplus digits are cut only for 1, 3, 5, 6 and 7 byte types. For 2, 4
						// and 8 byte types iClip stays negative and the text comes back without a
						// 0x prefix.
						switch (iLen)
						{
							case 1:
							case 3:
							case 5:
							case 6:
							case 7:
								// Drops leading digits, e.g. a 1-byte value rendered as "ffff"
								// keeps "ff".
								strConvert = strConvert.Remove(0, iClip * -1);
								iClip = 0;
								break;
						}
					}
					if (iClip > 0)
						strFormat = String.Format("0x{0:D" + iClip + "}", 0) + strConvert.ToUpper();
					else if (iClip == 0)
						strFormat = "0x" + strConvert.ToUpper();
					break;
				case SignalDisplayMode.oct:
					// Octal only gets a leading zero, with no padding to width.
					strFormat = "0" + strConvert;
					break;
				case SignalDisplayMode.bin:
					// Needed binary digits minus actual digits. For example, unsigned8 "101" gives
					// iClip 5, which becomes "00000101".
					iClip = (int)Length(signalDataType) * 8 - strConvert.Length;
					if (iClip > 0)
						strFormat = String.Format("{0:D" + iClip + "}", 0) + strConvert;
					else if (iClip < 0)
					{
						switch (iLen)
						{
							case 1:
							case 3:
							case 5:
							case 6:
							case 7:
								// Keeps the lowest Length*8 digits, dropping the sign-extended
								// leading ones.
								strFormat = strConvert.Remove(0, iClip * -1);
								break;
						}
					}
					break;
			}
			return strFormat;
		}
		/// <summary>
		/// Konvertiert das übergebene Objekt in ein Byte-Array.
		/// Hinweis: Die Basis spielt für das Konvertieren hier keine Rolle!
		/// </summary>
		/// <param name="data">Objekt das konvertiert werden soll.</param>
		/// <returns>Byte-Array des konvertierten Objekts.</returns>
		/// <version>1.5.0, 09.09.2011</version>
		public static byte[] GetBytes(object data, uint bitOffset = 0)
		{
			// data must not be null.
			Type t = data.GetType();
			if (IsSPSType(data))
			{
				return SPSTypeConverter.GetBytes((SPSType)data);
			}
			else
			{
				// bool has no byte form here and throws. So do byte and any unlisted type.
				if (t == typeof(bool))
					throw new Exception();
				else if (t == typeof(char))
					return BitConverter.GetBytes((char)data);
				else if (t == typeof(double))
					return BitConverter.GetBytes((double)data);
				else if (t == typeof(float))
					return BitConverter.GetBytes((float)data);
				else if (t == typeof(int))
					return BitConverter.GetBytes((int)data);
				else if (t == typeof(short))
					return BitConverter.GetBytes((short)data);
				else if (t == typeof(uint))
					return BitConverter.GetBytes((uint)data);
				else if (t == typeof(long))
					return BitConverter.GetBytes((long)data);
				else if (t == typeof(ulong))
					return BitConverter.GetBytes((ulong)data);
				else if (t == typeof(ushort))
					return BitConverter.GetBytes((ushort)data);
				else throw new Exception();
			}
		}
		/// <summary>
		/// Setzt ein bestimmtes Bit im angegebenen Byte und gibt das resultierende Byte zurück.
		/// </summary>
		/// <param name="origByte">Byte in dem das Bit gesetzt werden soll.</param>
		/// <param name="bitOffset">Die Bite Nummer die gesetzt werden soll.</param>
		/// <param name="set">Wert der gesetzt werden soll (true/false).</param>
		/// <returns>Byte mit gesetztem Bit.</returns>
		/// <version>1.5.0, 09.19.2011</version>
		public static byte SetBit(byte origByte, uint bitOffset, bool set)
		{
			// bitOffset is the bit position counted from the least significant bit; 3 gives mask
			// 0x08.
			byte iValue = (byte)Math.Pow(2, bitOffset);
			if (set)
				origByte |= iValue;
			else
				origByte &= (byte)~iValue;

			return origByte;
		}
		/// <summary>
		/// Liefert, ob das ausgewählte Bit gesetzt ist oder nicht
		/// </summary>
		/// <param name="origByte">Byte, in dem das entsprechende Bit geprüft werden soll.</param>
		/// <param name="bitOffset">Bit Nummer, welches geprüft werden soll.</param>
		/// <returns>true, falls das Bit gesetzt ist, ansonsten false.</returns>
		/// <version>1.5.0, 09.09.2011</version>
		public static bool isBitSet(byte origByte, uint bitOffset)
		{
			// Same mask as SetBit. For example, origByte 0x0A with bitOffset 1 is true, and with
			// bitOffset 2 it is false.
			if ((origByte & (byte)Math.Pow(2.00, bitOffset)) == 0)
				return false;
			else
				return true;
		}
	}
}
