using System;
using System.Collections.Generic;

namespace ObraTra.Client.API
{
	/// <summary>
	/// Helpers for picking a data item out of the list a screen receives in an update.
	/// </summary>
	public static class CommonClientAPIUtilities
	{
		#region Constants

		/// <summary>
		/// Property name that stands for a tag's main value.
		/// </summary>
		public const string VALUE_PROPERTY_NAME = "Value";

		/// <summary>
		/// Quality code of a usable tag value.
		/// </summary>
		public const int OPC_QUALITY_GOOD = (int)OpcQuality.Good;

		#endregion // Constants

		/// <summary>
		/// Retrieves the data item from the specified list that represents the default property for the collection.
		/// </summary>
		/// <param name="dataItems">The collection of <see cref="ObraTraDataItem" /> objects from which to retrieve the one that represents the default property value.</param>
		/// <returns>The <see cref="ObraTraDataItem" /> that represents the default property in the specified collection.</returns>
		/// <exception cref="ArgumentException">The collection contains more than one entry.</exception>
		public static ObraTraDataItem GetDataItemForDefaultProperty( List<ObraTraDataItem> dataItems )
		{
			// A null or empty list gives null rather than an exception, so callers must check for
			// null.
			if (dataItems == null || dataItems.Count == 0)
			{
				return null;
			}

			// Only single-item lists are accepted; any list of two or more throws, even if one
			// entry is the default.
			if (dataItems.Count > 1)
			{
				throw new ArgumentException( "The parameter 'dataItems' contains more than one entry in it." );
			}

			return dataItems[ 0 ];
		}

		/// <summary>
		/// Retrieves the data item from the specified list that represents the specified property.
		/// </summary>
		/// <param name="dataItems">The collection of <see cref="ObraTraDataItem" /> objects from which to retrieve the one that represents the specified property.</param>
		/// <param name="strPropertyName">The name of the property the data item represents.</param>
		/// <returns>The <see cref="ObraTraDataItem" /> that represents the specified property in the specified collection.</returns>
		public static ObraTraDataItem GetDataItemForProperty( List<ObraTraDataItem> dataItems, string strPropertyName )
		{
			if (dataItems == null || dataItems.Count == 0)
			{
				return null;
			}

			// Stays null when no entry matches, and null is what the caller gets back.
			ObraTraDataItem foundDataItem = null;
			foreach (ObraTraDataItem dataItem in dataItems)
			{
				// Case-insensitive ordinal match, so "value" and "Value" both find the same item.
				// On duplicates the first match wins.
				if (String.Compare( dataItem.PropertyName, strPropertyName, StringComparison.OrdinalIgnoreCase ) == 0)
				{
					foundDataItem = dataItem;
					break;
				}
			}

			return foundDataItem;
		}
	}
}
