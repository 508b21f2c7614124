/*
 * Holds a list of server change log entries; the getter returns the same list instance each time,
 * so callers add to it and clear it directly.
 */
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Threading;

namespace ObraTra.Client.Trend
{
	public class DataManagerStatistics
	{
		private List<ServerChangeLog> _serverChangeLog = new List<ServerChangeLog>();
		public List<ServerChangeLog> ServerChangeLog { get { return _serverChangeLog;} }
	}	
}
