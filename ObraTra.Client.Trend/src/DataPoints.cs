using System.Collections.Generic;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Represents DataPoints, i.e. a collection of DataPoint objects
    /// </summary>
    public class DataPoints : List<DataPoint>
    {
        /// <summary>
        /// Initializes a new instance of the DataPoints class
        /// </summary>
        public DataPoints()
        {
        }
    }
}
