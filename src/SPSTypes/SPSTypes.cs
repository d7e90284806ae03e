using System;
namespace SPSTypes
{
	/// <summary>
	/// Fixed-width controller integer stored as ByteSize bytes, lowest byte first as BitConverter
	/// reads it, with range bounds derived from width and sign.
	/// </summary>
	public class SPSType
	{
		/// <summary>
		/// Getter und Setter für die Variable, die die Byte-Größe des Datentyps speichert.
		/// </summary>
		protected int ByteSize { get; private set; }
		/// <summary>
		/// Variable für die Byte-Array für die Speicherung des Datums
		/// </summary>
		protected byte[] Bytes;
		/// <summary>
		/// Variable für die Information, ob es ein vorzeichenbehafteter Datentyp ist oder nicht.
		/// </summary>
		protected bool IsSigned;
		/// <summary>
		/// Variable für den Maximalwert des Datentyps.
		/// </summary>
		protected long MaxValue;
		/// <summary>
		/// Variable für den Minimalwert des Datentyps.
		/// </summary>
		protected long MinValue;

		/// <summary>
		/// Konstruktor für den Basis SPSType. Pusht die Parameter "byteSize" (Anzahl von Byte, welche der entsprechende Datentyp 
		/// verwendet) und "isSigned" (ob der Datentyp vorzeichenbehaftet ist oder nicht).
		/// </summary>
		public SPSType(int byteSize, bool isSigned)
		{
			// For example, 3 bytes signed gives -8388608..8388607, and 3 bytes unsigned gives
			// 0..16777215.
			MinValue = isSigned ? -1 * (long)Math.Pow(2, byteSize * 8 - 1) : 0;
			MaxValue = isSigned ? -1 * (MinValue + 1L) : (long)Math.Pow(2, byteSize * 8) - 1;

			ByteSize = byteSize;
			Bytes = new byte[byteSize];
			IsSigned = isSigned;
		}
		/// <summary>
		/// Liefert die Bytes des Datentypen als Datenarray zurück
		/// </summary>
		public byte[] GetBytes()
		{
			// Returns a copy, so callers cannot change the stored bytes.
			byte[] ret = new byte[ByteSize];
			Array.Copy(Bytes, ret, ByteSize);
			return ret;
		}
		/// <summary>
		/// Löscht Werte die größer sind, als für die Darstellung benötigt werden 
		/// </summary>
		/// <param name="str">Darzustellender String</param>
		/// <param name="iBase">gewünschte Basis der Darstellung</param>
		/// <returns>angepassten String zurück</returns>
		protected string TrimToTypeLen(string str, int iBase)
		{
			// Only hex and binary are trimmed. A negative value sign-extended to 64 bits prints 16
			// hex digits, which are cut to ByteSize*2, e.g. Int24 -1 becomes "ffffff".
			switch (iBase)
			{
				case 2:
				case 16:
					int iFactor = iBase == 16 ? 2 : 8;

					int dif = str.Length - ByteSize * iFactor;
					if (dif <= 0)
						return str;

					return str.Remove(0, dif);
			}
			return str;
		}
		/// <summary>
		///  Berechnet die Werte anhand eines Byte Arrays und tauscht die alten Werte mit gewünschten aus.
		/// </summary>
		/// <param name="byteArr">Byte Array welches die einzustellenden Werte enthält.</param>
		public bool SetFromBytes(byte[] byteArr)
		{
			// Rejects any array whose length differs from ByteSize and leaves the stored value
			// unchanged.
			if (byteArr.Length != ByteSize)
				return false;

			Array.Copy(byteArr, Bytes, ByteSize);

			return true;
		}
		/// <summary>
		/// Prüft ob der Datentyp Vorzeichenbehaftet ist und füllt, wenn nicht vorhandene Stellen mit den entsprechenden Einsen auf.
		/// </summary>
		/// <returns>Byte-Array, dass mit 8 Byte (Datentyp Integer) zurückgegeben wird um die Werte generisch auszulesen.</returns>
		protected byte[] GetBytesForSysType()
		{
			// Widens to 8 bytes so BitConverter.ToInt64 can read any width. When the top bit of
			// the highest stored byte is set, the upper bytes are filled with 0xFF.
			int iLen = 8;
			byte[] data = new byte[iLen];
			Array.Copy(Bytes, data, ByteSize);
			if (IsSigned)
			{
				bool bIsNegative = (Bytes[ByteSize - 1] & 0x80) != 0;
				if (bIsNegative)
				{
					for (int i = ByteSize; i < iLen; i++)
					{
						data[i] = 0xFF;
					}
				}
			}
			return data;
		}
		/// <summary>
		/// Bildet die entsprechenden Bytes für die Berchnung der Octal-Werte und setzt diese ihrerseits auf 0.
		/// </summary>
		/// <returns>Byte-Array, dass mit 8 Byte (Datentyp Integer) zurückgegeben wird um die Werte generisch auszulesen.</returns>
		protected byte[] GetBytesForOctValue()
		{
			// Zero-extends even signed values, so octal shows the raw bit pattern; Int8 -1 prints
			// "377".
			int iLen = 8;
			byte[] data = new byte[iLen];
			Array.Copy(Bytes, data, ByteSize);
			for (int i = ByteSize; i < iLen; i++)
			{
				data[i] = 0;
			}
			return data;
		}
		/// <summary>
		/// Prüft vor dem evtl. unnötigen Vergleich erst auf die Referenzen, im Anschluss dann auf den gewünschten Typ und letztendlich durch einen klassischen Vergleich der Bytes.
		/// </summary>
		/// <param name="obj">Vergleichs-Objekt</param>
		public override bool Equals(object obj)
		{
			if (Object.ReferenceEquals(this, obj))
				return true;

			if (obj == null)
				return false;

			// Requires the exact same type, so an Int24 and a UInt24 with identical bytes are not
			// equal.
			if (this.GetType() != obj.GetType())
				return false;

			SPSType lRight = obj as SPSType;

			bool bIsEqual = true;
			for (int i = 0; i < ByteSize; i++)
			{
				if (this.Bytes[i] != lRight.Bytes[i])
				{
					bIsEqual = false;
					break;
				}
			}

			return bIsEqual;
		}
		/// <summary>
		/// über- bzw. einladen von: ==operator
		/// </summary>
		/// <param name="left">linke Seite vom Operator</param>
		/// <param name="right">rechte Seite vom operator</param>
		/// <returns>das Ergebnis eines SPS-Datentypen vergleiches</returns>
		public static bool operator ==(SPSType left, SPSType right)
		{
			if (object.ReferenceEquals(left, right))
				return true;

			if (object.ReferenceEquals(left, null) | object.ReferenceEquals(right, null))
				return false;

			return left.Equals(right);
		}
		/// <summary>
		/// über- bzw. einladen von: !=operator
		/// </summary>
		/// <param name="left">linke Seite vom Operator</param>
		/// <param name="right">rechte Seite vom operator</param>
		/// <returns>das Ergebnis eines SPS-Datentypen vergleiches</returns>
		public static bool operator !=(SPSType left, SPSType right)
		{
			return !(left == right);
		}
		/// <summary>
		/// Hashcode für den jeweilligen Datentyp wird zurückgegeben
		/// </summary>
		public override int GetHashCode()
		{
			// Derived from the stored bytes, so objects that compare equal also hash equally.
			return ((int)BitConverter.ToInt64(GetBytesForSysType(), 0) * ByteSize);
		}
		/// <summary>
		/// Rückgabe eines entsprechend umgerechneten Stirnges (basierend auf der eingestellten Basis)
		/// </summary>
		/// <param name="iBase">gewünschte Basis der Rückgabe</param>
		/// <returns>String des SPS-Datentypen</returns>
		public virtual string ToString(int iBase)
		{
			string strRet = "";

			if (iBase == 8)
				strRet = Convert.ToString(BitConverter.ToInt64(GetBytesForOctValue(), 0), iBase);
			else
				strRet = Convert.ToString(BitConverter.ToInt64(GetBytesForSysType(), 0), iBase);

			if (iBase == 16 || iBase == 2)
				strRet = TrimToTypeLen(strRet, iBase);

			return strRet;
		}
		/// <summary>
		/// Basierend auf dem gelieferten Vergleichsstring wird geprüft ob dieser mit dem entsprechend eingestelltem SPS-Datentyp kompatibel ist oder nicht. Die Erwartende Standard Basis ist 10.
		/// </summary>
		/// <param name="str">Vergleichsstring</param>
		/// <param name="iBase">Basis des Vergleichstrings</param>
		public virtual bool SetFromString(string str, int iBase)
		{
			bool bRet = false;
			// Built up front because every failure path, parse errors included, rethrows with this
			// message.
			String strText = String.Format("Value was either too large or too small for a {0}." + Environment.NewLine +
																			"Range: min = {1} max = {2}.", this.GetType(), MinValue, MaxValue);
			try
			{
				long iVal = Convert.ToInt64(str, iBase);

				byte[] arr = BitConverter.GetBytes(iVal);

				// Decimal input is range-checked as a value. Other bases only reject bits beyond
				// ByteSize, so hex "ff" for Int8 is stored as -1 while decimal "255" throws.
				if (iBase == 10)
				{
					// check of ouflow or underflow
					if (iVal >= MinValue && iVal <= MaxValue)
					{
						Array.Copy(arr, Bytes, ByteSize);
						bRet = true;
					}
					else
					{
						throw new Exception(strText);
					}
				}
				else
				{
					// check for overflow
					for (int i = ByteSize; i < arr.GetLength(0); i++)
					{
						if (arr[i] != 0)
						{
							throw new Exception(strText);
						}
					}

					Array.Copy(arr, Bytes, ByteSize);
					bRet = true;
				}
			}
			catch (Exception)
			{
				// Replaces every inner exception, including format errors from Convert.ToInt64,
				// with the range message.
				throw new Exception(strText);
			}
			return bRet;
		}
	}
	/// <summary>
	/// one byte signed
	/// </summary>
	public class Int8 : SPSType
	{
		public Int8()
			: base(1, true)
		{ }
	}
	/// <summary>
	/// one byte unsigned
	/// </summary>
	public class UInt8 : SPSType
	{
		public UInt8()
			: base(1, false)
		{ }
	}
	/// <summary>
	/// three byte signed
	/// </summary>
	public class Int24 : SPSType
	{
		public Int24()
			: base(3, true)
		{ }
	}
	/// <summary>
	/// three byte unsigned
	/// </summary>
	public class UInt24 : SPSType
	{
		public UInt24()
			: base(3, false)
		{ }
	}
	/// <summary>
	/// five byte signed
	/// </summary>
	public class Int40 : SPSType
	{
		public Int40()
			: base(5, true)
		{ }
	}
	/// <summary>
	/// five byte unsigned
	/// </summary>
	public class UInt40 : SPSType
	{
		public UInt40()
			: base(5, false)
		{ }
	}
	/// <summary>
	/// six byte signed
	/// </summary>
	public class Int48 : SPSType
	{
		public Int48()
			: base(6, true)
		{ }
	}
	/// <summary>
	/// six byte unsigned
	/// </summary>
	public class UInt48 : SPSType
	{
		public UInt48()
			: base(6, false)
		{ }
	}
	/// <summary>
	/// seven byte signed
	/// </summary>
	public class Int56 : SPSType
	{
		public Int56()
			: base(7, true)
		{ }
	}
	/// <summary>
	/// seven byte unsigned
	/// </summary>
	public class UInt56 : SPSType
	{
		public UInt56()
			: base(7, false)
		{ }
	}
	/// <summary>
	/// converts a SPS data type bidirectional
	/// </summary>
	internal static class SPSTypeConverter
	{
		/// <summary>
		/// Aufruf der SPSType-Basis-Methode(GetBytes()) für Datenrückgabe anhand eines übergebenen Objekts
		/// </summary>
		/// <param name="spsTypeObj">SPSType-Objekt</param>
		/// <returns>Rückgabe der Daten als Byte Array vom Typ SPSType</returns>
		public static byte[] GetBytes(SPSType spsTypeObj)
		{
			if (spsTypeObj != null)
				return spsTypeObj.GetBytes();
			return null;
		}
		/// <summary>
		/// Aufruf der SPSType-Basis-Methode(ToString()) für Strangrückgabe anhand eines übergebenen Objekts
		/// </summary>
		/// <param name="spsTypeObj">SPSType-Objekt</param>
		/// <returns>Rückgabe des Strings vom Typ SPSType</returns>
		public static string ToString(SPSType spsTypeObj, int iBase)
		{
			if (spsTypeObj != null)
				return spsTypeObj.ToString(iBase);
			return "";
		}
		/// <summary>
		/// Erstellung des gelieferten SPSTypes
		/// </summary>
		/// <typeparam name="T">Datentyp</typeparam>
		/// <returns>SPSType-Objekt</returns>
		private static SPSType CreateSPSTypeObject<T>()
		{
			// Stays null for any T not listed, and To<T> then returns null.
			SPSType ret = null;

			Type t = typeof(T);
			if (t == typeof(Int8))
				ret = new Int8();
			else if (t == typeof(UInt8))
				ret = new UInt8();
			else if (t == typeof(Int24))
				ret = new Int24();
			else if (t == typeof(UInt24))
				ret = new UInt24();
			else if (t == typeof(Int40))
				ret = new Int40();
			else if (t == typeof(UInt40))
				ret = new UInt40();
			else if (t == typeof(Int48))
				ret = new Int48();
			else if (t == typeof(UInt48))
				ret = new UInt48();
			else if (t == typeof(Int56))
				ret = new Int56();
			else if (t == typeof(UInt56))
				ret = new UInt56();

			return ret;
		}
		/// <summary>
		/// Methode wird aufgerufen sobald ein Byte-Array zurückgegeben werden soll und setzt die Werte gemäß den Setter Methoden ein.
		/// </summary>
		/// <typeparam name="T">Datentyp</typeparam>
		/// <param name="byteArr">Byte-Array, welches als Quelldaten verwendet werden soll.</param>
		/// <returns>CS-SPSType-Objekt, welches aus den Quelldaten hervorgegangen ist, falls das umwandeln nicht geklappt hat wird null zurückgeliefert.</returns>
		public static SPSType To<T>(byte[] byteArr)
		{
			SPSType ret = CreateSPSTypeObject<T>();
			if (ret != null && ret.SetFromBytes(byteArr) == true)
				return ret;

			return null;
		}
		/// <summary>
		/// Methode wird aufgerufen sobald ein String zurückgegeben werden soll und setzt die Daten wie vom Datentypen gefordert ein.
		/// </summary>
		/// <typeparam name="T">Datentyp</typeparam>
		/// <param name="strData">String, welcher als Quelldaten verwendet wird.</param>
		/// <returns>CS-SPSType-Objekt, welches aus den Quelldaten hervorgegangen ist, falls das umwandeln nicht geklappt hat wird null zurückgeliefert.</returns>
		public static SPSType To<T>(string strData, int iBase)
		{
			SPSType ret = CreateSPSTypeObject<T>();
			if (ret != null && ret.SetFromString(strData, iBase) == true)
				return ret;

			return null;
		}
	}
}
