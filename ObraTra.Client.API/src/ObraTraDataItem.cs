/*
 * Holds one tag reading (value, item and property names, quality code, timestamp and extra named
 * properties) and notifies bound listeners whenever a field is replaced. The static helpers turn a
 * reading into a double or a bool, and both reject readings that are null, have no value or whose
 * quality is not OpcQuality.Good. ParseBoolTagValue falls back on ParseTagValue when direct
 * boolean conversion fails.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace ObraTra.Client.API
{
	public class ObraTraDataItem : INotifyPropertyChanged
	{
		private object ValueField;
		private string ItemNameField;
		private string PropertyNameField;
		private int QualityField;
		private DateTime TSField;
		private VPDataItemPropertyItem[] PropertyBagField;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Returns false only for a null item, null value or non-Good quality, and true otherwise.
		/// The string "1" fails Convert.ToBoolean, then parses as 1.0 and yields true; text that
		/// converts neither way also yields true.
		/// </summary>
		public static bool ParseBoolTagValue( ObraTraDataItem tagItem, out bool tagValue )
		{
			tagValue = false;
			bool bParsed = false;

			if (tagItem == null || tagItem.Value == null || tagItem.Quality != (int)OpcQuality.Good)
			{
				return bParsed;
			}

			try
			{
				tagValue = Convert.ToBoolean( tagItem.Value, CultureInfo.InvariantCulture );
				bParsed = true;
			}
			catch (InvalidCastException)
			{
			}
			catch (FormatException)
			{
			}
			catch (OverflowException)
			{
			}
			catch (ArgumentException)
			{
			}

			if (!bParsed)
			{
				double dValue;
				bParsed = ParseTagValue( tagItem, out dValue );
				if (bParsed)
				{
					tagValue = Convert.ToBoolean( dValue );
				}
			}

			if (!bParsed)
			{
				tagValue = true;
			}

			return true;
		}

		/// <summary>
		/// Uses the current culture's number format, so "1,5" reads as 1.5 only under a
		/// comma-decimal culture; any conversion error gives false with tagValue left at 0.
		/// </summary>
		public static bool ParseTagValue( ObraTraDataItem tagItem, out double tagValue )
		{
			bool bParsed = false;
			tagValue = 0d;

			if (tagItem == null || tagItem.Value == null || tagItem.Quality != (int)OpcQuality.Good)
			{
				return bParsed;
			}

			try
			{
				tagValue = Convert.ToDouble( tagItem.Value, NumberFormatInfo.CurrentInfo );
				bParsed = true;
			}
			catch (InvalidCastException)
			{
			}
			catch (FormatException)
			{
			}
			catch (OverflowException)
			{
			}
			catch (ArgumentException)
			{
			}

			return bParsed;
		}

		public object Value
		{
			get
			{
				return ValueField;
			}
			set
			{
				// Compares references, so assigning a freshly boxed copy of the same number still
				// raises PropertyChanged.
				if (!ReferenceEquals( ValueField, value ))
				{
					ValueField = value;
					RaisePropertyChanged( "Value" );
				}
			}
		}

		public string ItemName
		{
			get
			{
				return ItemNameField;
			}
			set
			{
				if (!ReferenceEquals( ItemNameField, value ))
				{
					ItemNameField = value;
					RaisePropertyChanged( "ItemName" );
				}
			}
		}

		public string PropertyName
		{
			get
			{
				return PropertyNameField;
			}
			set
			{
				if (!ReferenceEquals( PropertyNameField, value ))
				{
					PropertyNameField = value;
					RaisePropertyChanged( "PropertyName" );
				}
			}
		}

		public int Quality
		{
			get
			{
				return QualityField;
			}
			set
			{
				if (!QualityField.Equals( value ))
				{
					QualityField = value;
					RaisePropertyChanged( "Quality" );
				}
			}
		}

		public DateTime TS
		{
			get
			{
				return TSField;
			}
			set
			{
				if (!TSField.Equals( value ))
				{
					TSField = value;
					RaisePropertyChanged( "TS" );
				}
			}
		}

		public VPDataItemPropertyItem[] PropertyBag
		{
			get
			{
				return PropertyBagField;
			}
			set
			{
				if (!ReferenceEquals( PropertyBagField, value ))
				{
					PropertyBagField = value;
					RaisePropertyChanged( "PropertyBag" );
				}
			}
		}

		protected void RaisePropertyChanged( string propertyName )
		{
			// Copied to a local so that an unsubscribe between the null check and the call cannot
			// leave a null delegate to invoke.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler( this, new PropertyChangedEventArgs( propertyName ) );
			}
		}
	}
}
