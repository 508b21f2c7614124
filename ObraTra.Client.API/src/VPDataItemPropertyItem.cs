/*
 * One named extra value inside ObraTraDataItem.PropertyBag, raising PropertyChanged whenever its
 * name or value is replaced.
 */
using System.ComponentModel;

namespace ObraTra.Client.API
{
	public class VPDataItemPropertyItem : INotifyPropertyChanged
	{
		private string PropertyNameField;
		private object ValueField;

		public event PropertyChangedEventHandler PropertyChanged;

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

		public object Value
		{
			get
			{
				return ValueField;
			}
			set
			{
				// Compares references, so an equal string or number held in a different instance
				// still counts as a change and notifies listeners.
				if (!ReferenceEquals( ValueField, value ))
				{
					ValueField = value;
					RaisePropertyChanged( "Value" );
				}
			}
		}

		protected void RaisePropertyChanged( string propertyName )
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler( this, new PropertyChangedEventArgs( propertyName ) );
			}
		}
	}
}
