/*
 * Downloads macro and parameter files over HTTP and turns their text into usable form.
 * MacroProcessor builds the macro URL from the base URL, area and name, and starts the download
 * from its own constructor. Its callback reads the body, collapses "%%" to "%", substitutes
 * positional parameters, and then raises the download or exception handler on the display root's
 * dispatcher. DockingMacroCommand turns one "display" line into a Display. ParameterFileProcessor
 * fills a Display's ParameterTable from a .par file and then calls its completion action.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Windows.Browser;

using ObraTra.Client.Framework;
using ObraTra.Util;

namespace ObraTra.Client.Framework
{
	/// <summary>
	/// Carries the macro's name and area. ToString formats them as "area::name", followed by the
	/// message and the inner exception text, or an empty string when there is no inner exception.
	/// </summary>
	public class DownloadMacroException : Exception
	{
		public string Name { get; set; }
		public string Area { get; set; }

		public DownloadMacroException( string name, string area, string message, Exception innerEx )
			: base( message, innerEx )
		{
			this.Area = area;
			this.Name = name;
		}
		public override string ToString()
		{
			return string.Format(
				CultureInfo.CurrentCulture,
				"Error downloading macro: {0}::{1} /n {2} /n {3}",
				Area,
				Name,
				Message,
				this.InnerException == null ? string.Empty : this.InnerException.ToString() );
		}
	}

	public class MacroProcessor
	{

		/// <summary>
		/// Parses one macro line. Tabs become spaces and the line is trimmed and lowercased. Lines
		/// starting with "!" and lines not starting with "display " are rejected with
		/// ArgumentException. An empty line throws when index 0 is read, and LoadCommands' catch
		/// swallows that like the other rejections.
		/// </summary>
		private class DockingMacroCommand
		{
			static string DisplayKey = "display ";
			string m_DisplayName;
			string m_DisplayArea;
			Display m_Display;
			public Display Display { get { return m_Display; } }
			string m_Parameters = string.Empty;

			public DockingMacroCommand( string content, string area )
			{
				string contentTrimmed = content.Replace( '\t', ' ' ).Trim().ToLower( CultureInfo.CurrentCulture );

				if( '!' == contentTrimmed[0] )
					throw new ArgumentException( "Comment" );

				if( contentTrimmed.StartsWith( DisplayKey, StringComparison.CurrentCulture ) )
				{
					Parse( contentTrimmed );
					ParseAreaAndName( area );
					m_Display = new Display( m_DisplayName, m_DisplayArea, m_Parameters );
				}
				else
				{
					throw new ArgumentException( "Not Supported" );
				}
			}

			/// <summary>
			/// Examples: "/plant::pump" gives area "/plant", with the slash kept, and name "pump".
			/// "/pump" gives an empty area and name "pump". "plant::pump" takes the macro's area
			/// and name "pump", dropping the "plant" prefix. "pump" keeps the macro's area and the
			/// name as is.
			/// </summary>
			void ParseAreaAndName( string macroArea )
			{
				int periodIndex = m_DisplayName.IndexOf( "::", StringComparison.CurrentCulture );
				if( '/' == m_DisplayName[0] )
				{
					if( 0 > periodIndex )
					{
						m_DisplayArea = string.Empty;
						m_DisplayName = m_DisplayName.Substring( 1 );
					}
					else
					{
						m_DisplayArea = m_DisplayName.Substring( 0, periodIndex ).Trim();
						m_DisplayName = m_DisplayName.Substring( periodIndex + 2 ).Trim();
					}
				}
				else
				{
					m_DisplayArea = macroArea;
					if( ! (0 > periodIndex) )
					{
						m_DisplayName = m_DisplayName.Substring( periodIndex + 2 ).Trim();
					}
				}
			}

			/// <summary>
			/// Quoted example: `"main view" /x` finds the closing quote at index 10, giving name
			/// "main view" and parameters "/x". An index below 2 rejects both an empty pair of
			/// quotes and a missing closing quote. Unquoted example: "pump /a /b" splits at " /"
			/// (index 4) into "pump" and "/a /b".
			/// </summary>
			void Parse( string data )
			{
				string temp = data.Substring( DisplayKey.Length ).Trim();
				if( '"' == temp[0] )
				{
					int index = temp.IndexOf( '"', 1 /* begin index */ ); // start search after first character
					if( 2 > index )
					{
						throw new ArgumentException( "Invalid command format" );
					}
					m_DisplayName = temp.Substring( 1, index - 1 ).Trim();
					if( index + 1 < temp.Length )
					{
						m_Parameters = temp.Substring( index + 1 ).Trim();
					}
				}
				else
				{
					int paramStart = temp.IndexOf( " /", StringComparison.Ordinal );
					if( 0 > paramStart )
					{
						// no parameters, should define the full name
						m_DisplayName = temp;
					}
					else
					{
						//extract display name and parameters
						m_DisplayName = temp.Substring( 0, paramStart ).Trim();
						m_Parameters = temp.Substring( paramStart ).Trim();
					}
				}
			}
		}

		/// <summary>
		/// Null until the download callback stores the body, after "%%" collapsing and parameter
		/// substitution.
		/// </summary>
		string m_Content;
		public event MacroExceptionEventHandler OnDownloadExeption;
		private event MacroEventHandler MacroDownloaded;

		string m_MacroName;
		public string MacroName { get { return m_MacroName; } }
		string m_Parameters;
		string m_AreaName;
		public string AreaName { get { return m_AreaName; } }

		List<DockingMacroCommand> m_Commands;
		List<DockingMacroCommand> Commands { get { return m_Commands; } }

		/// <summary>
		/// A leading quote is taken to mean a matching closing quote, so the first and last
		/// characters are cut: "\"Start Up\"" becomes "Start Up". Handlers are attached before
		/// StartDownload so the callback can raise them. A failure to start is passed to
		/// exceptionHandler at once, on the caller's thread.
		/// </summary>
		public MacroProcessor( string macroName, string areaName, string parameters, MacroExceptionEventHandler exceptionHandler, MacroEventHandler downloadHandler )
		{
			m_AreaName = areaName;
			m_MacroName = macroName;
			if( m_MacroName.StartsWith( "\"", StringComparison.CurrentCulture ) )
			{
				m_MacroName = m_MacroName.Substring( 1, m_MacroName.Length - 2 ).Trim();
			}
			else
			{
				m_MacroName = m_MacroName.Trim();
			}
			m_Parameters = parameters;

			MacroDownloaded += downloadHandler;
			OnDownloadExeption += exceptionHandler;
			try
			{
				StartDownload();
			}
			catch( Exception e )
			{
				exceptionHandler( this, e );
			}
		}

		/// <summary>
		/// The request shares DisplayManager.Cookies so session cookies go with it. It is passed as
		/// the async state so the callback can end it. Any error while creating or starting the
		/// request is wrapped with the macro name and area.
		/// </summary>
		public void StartDownload()
		{
			string url = GetFullMacroPath();

			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create( new Uri( url ) );
				request.CookieContainer = DisplayManager.Cookies;
				// The body is read before the callback, as Silverlight's buffering did; .NET streams it.
				request.AllowReadStreamBuffering = true;
				request.BeginGetResponse( DownloadCallback, request );
			}
			catch( Exception e )
			{
				throw new DownloadStartException( m_MacroName, m_AreaName, e );
			}
		}

		/// <summary>
		/// Runs off the UI thread, so both events are raised through the dispatcher. A WebException
		/// goes to the exception handler and MacroDownloaded is not raised. The response is closed
		/// in finally on both paths.
		/// </summary>
		protected void DownloadCallback( IAsyncResult asyncResult )
		{
			HttpWebRequest request = asyncResult.AsyncState as HttpWebRequest;

			HttpWebResponse response = null;
			try
			{
				response = (HttpWebResponse)request.EndGetResponse( asyncResult );

				m_Content = GetMacroContent( response );

				m_Content = m_Content.Replace( "%%", "%" );

				if( !string.IsNullOrEmpty( m_Content ) )
				{
					SubstituteParameters();
				}
			}
			catch( WebException e )
			{
				DisplayManager.Current.DisplayRoot.Dispatcher.BeginInvoke( OnDownloadExeption, this, e );
				return;
			}
			finally
			{
				if( null != response )
				{
					response.Close();
				}
			}

			DisplayManager.Current.DisplayRoot.Dispatcher.BeginInvoke( MacroDownloaded, this );
		}

		/// <summary>
		/// Splitting on '"' puts quoted text at odd indexes, where it is kept whole. Even indexes
		/// are split on spaces and empty pieces are dropped. Example: `a "b c" d` gives %1=a, %2="b
		/// c" and %3=d. A quoted empty string still counts as a parameter and replaces its marker
		/// with nothing.
		/// </summary>
		private void SubstituteParameters()
		{
			if( string.IsNullOrEmpty( m_Parameters ) ) return;
			// Account for both space as a deliminator, or quoted terms to retain potential
			//  or string data of the macro.

			string parametersDelimited = m_Parameters;
			string[] splitParams = parametersDelimited.Split( '"' );
			List<string> cleanedParams = new List<string>();

			for( int x = 0; x < splitParams.Length; ++x )
			{
				if( (x % 2) == 0 )
				{
					// even index, non quoted items should be further space delimited.
					string[] subParams = splitParams[x].Trim().Split( ' ' );
					foreach( string subValue in subParams )
					{
						string clean = subValue.Trim();
						if( clean.Length > 0 ) cleanedParams.Add( clean );
					}
				}
				else
				{
					cleanedParams.Add( splitParams[x].Trim() );
				}
			}

			for( int i = cleanedParams.Count - 1; i >= 0; --i )
			{
				// Replaced in descending order, so "%10" is replaced before "%1" can match its
				// start when there are ten or more parameters.
				m_Content = m_Content.Replace( string.Format( CultureInfo.CurrentCulture, "%{0}", i + 1 ), cleanedParams[i] );
			}
		}

		/// <summary>
		/// Reads the whole body as one string using StreamReader's default encoding handling.
		/// </summary>
		private string GetMacroContent( HttpWebResponse response )
		{
			using( Stream stream = response.GetResponseStream() )
			{
				using( StreamReader reader = new StreamReader( stream ) )
				{
					return reader.ReadToEnd();
				}
			}
		}

		/// <summary>
		/// Produces BaseURL + "Raml/&lt;area&gt;/Mcr/&lt;name&gt;.mcr", and a null area omits its
		/// segment. The whole string is URL-decoded, so "%20" in a name becomes a space.
		/// </summary>
		string GetFullMacroPath()
		{
			string macroname = DisplayManager.BaseURL + "Raml/" + (null != m_AreaName ? (m_AreaName + "/") : string.Empty) + "Mcr/" + m_MacroName + ".mcr";
			return HttpUtility.UrlDecode( macroname );
		}

		/// <summary>
		/// ';' counts as a line break, so "display a; display b" yields two commands. Any line that
		/// DockingMacroCommand rejects is skipped without notice.
		/// </summary>
		void LoadCommands()
		{
			m_Commands = new List<DockingMacroCommand>();
			string[] tokens = m_Content.Replace( ';', '\n' ).Split( '\n' );

			for( int i = 0; i < tokens.Length; ++i )
			{
				try
				{
					m_Commands.Add( new DockingMacroCommand( tokens[i], m_AreaName ) );
				}
				catch( Exception )
				{
				}
			}
		}

		/// <summary>
		/// Uses the same splitting as LoadCommands but returns the trimmed text itself. It drops
		/// empty and "!" lines, and the trim also removes "\r" from CRLF endings. Before the
		/// download completes it returns an empty array.
		/// </summary>
		public string[] GetContent()
		{
			if( null == m_Content )
			{
				return new string[0];
			}
			else
			{
				string[] tokens = m_Content.Replace( ';', '\n' ).Split( '\n' );

				List<string> commands = new List<string>();

				foreach( string token in tokens )
				{
					string trimmed = token.Trim();
					if( !string.IsNullOrEmpty( trimmed ) &&
						!trimmed.StartsWith( "!", StringComparison.CurrentCulture ) )
					{
						commands.Add( trimmed );
					}
				}
				return commands.ToArray();
			}
		}

		/// <summary>
		/// Each side is resized first, then the current display's layout is recalculated once.
		/// </summary>
		public static void ResizeAllDocks( bool expand )
		{
			ResizeDocks( Docking.Top, expand );
			ResizeDocks( Docking.Left, expand );
			ResizeDocks( Docking.Bottom, expand );
			ResizeDocks( Docking.Right, expand );
			DisplayManager.Current.CurrentDisplay.CalcLayoutEx();
		}

		/// <summary>
		/// A side is skipped when it has no dock display or when its parent is not a
		/// VPDockingPanel.
		/// </summary>
		public static void ResizeDocks( Docking docking, bool expand )
		{
			Display dockingDisplay = DisplayManager.Current.GetDockDisplay( docking, true );
			if( null != dockingDisplay )
			{
				VPDockingPanel dockingPanel = dockingDisplay.VisualParent as VPDockingPanel;
				if( null != dockingPanel ) dockingPanel.Resize( expand );
			}
		}
	}

	/// <summary>
	/// Unlike MacroProcessor, the download starts only when the caller calls StartDownload. The
	/// handlers are invoked directly on the callback thread, not through a dispatcher.
	/// </summary>
	public class ParameterFileProcessor
	{
		private Display m_Display;
		private Action<Exception> m_OnDownloadException;
		private Action m_OnParameterFileDownloaded;
		private const string PARAMETERFILE_EXTENSION = ".par";

		/// <summary>
		/// Throws ArgumentException when the display has no parameter file name, so no download is
		/// attempted.
		/// </summary>
		public ParameterFileProcessor( Display display, Action<Exception> exceptionHandler, Action downloadHandler )
		{
			m_Display = display;
			if( string.IsNullOrEmpty( m_Display.ParameterFileName ) )
			{
				throw new ArgumentException( "Parameter file name is missing" );
			}
			m_OnParameterFileDownloaded = downloadHandler;
			m_OnDownloadException = exceptionHandler;
		}

		/// <summary>
		/// The URI is built before the try, so a malformed path throws to the caller instead of
		/// reaching the exception handler.
		/// </summary>
		public void StartDownload()
		{
			Uri fullParameterUriPath = FormatFullParameterFileUri();

			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create( fullParameterUriPath );
				request.CookieContainer = DisplayManager.Cookies;
				request.AllowReadStreamBuffering = true;
				request.BeginGetResponse( ParameterFileDownloadCallback, request );
			}
			catch( Exception e )
			{
				m_OnDownloadException( e );
			}
		}

		/// <summary>
		/// Any exception, including a duplicate key thrown while parsing, goes to the exception
		/// handler and the completion action is skipped. The response is closed either way.
		/// </summary>
		protected void ParameterFileDownloadCallback( IAsyncResult asyncResult )
		{
			HttpWebRequest request = asyncResult.AsyncState as HttpWebRequest;

			HttpWebResponse response = null;
			try
			{
				response = (HttpWebResponse)request.EndGetResponse( asyncResult );

				using( Stream stream = response.GetResponseStream() )
				{
					using( StreamReader reader = new StreamReader( stream ) )
					{
						ReadTagParameterFile( reader );
					}
				}
			}
			catch( Exception e )
			{
				m_OnDownloadException( e );
				return;
			}
			finally
			{
				if( null != response )
				{
					response.Close();
				}
			}

			m_OnParameterFileDownloaded();
		}

		/// <summary>
		/// ParameterTable is replaced before reading, so earlier entries are lost even if reading
		/// fails partway. Values are trimmed and lines that do not match are ignored. A key beyond
		/// Int32 range, such as "#99999999999=x", matches the pattern but fails TryParse and is
		/// skipped.
		/// </summary>
		private void ReadTagParameterFile( StreamReader parameterFileStream )
		{
			m_Display.ParameterTable = new Dictionary<int, string>();
			string parameterInfo;
			while( (parameterInfo = parameterFileStream.ReadLine()) != null )
			{
				System.Text.RegularExpressions.Regex regex;
				System.Text.RegularExpressions.Match match;

				// Keys must be positive with no leading zero, for example "#12=Pump A". A repeated
				// key makes Add throw, and the callback passes that exception to the exception
				// handler.
				regex = new System.Text.RegularExpressions.Regex( @"^#(?<lhs>[1-9]+[0-9]*)=(?<rhs>[^\r\n]+)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase );
				match = regex.Match( parameterInfo );

				if( match.Success )
				{
					string lhs = match.Groups["lhs"].Value;
					string rhs = match.Groups["rhs"].Value.Trim();
					int lhsInt = 0;
					if( Int32.TryParse( lhs, System.Globalization.NumberStyles.Integer, CultureInfo.InvariantCulture, out lhsInt ) )
					{
						m_Display.ParameterTable.Add( lhsInt, rhs );
					}
				}
			}
		}

		/// <summary>
		/// Produces BaseURL + "Raml/&lt;area&gt;/Parameters/&lt;name&gt;.par". A null area omits
		/// its segment, and unlike the macro path no URL decoding is applied.
		/// </summary>
		public Uri FormatFullParameterFileUri()
		{
			string parameterFilePath = DisplayManager.BaseURL + "Raml/" + (null != m_Display.AreaName ? (m_Display.AreaName + "/") : string.Empty) + "Parameters/" + m_Display.ParameterFileName + PARAMETERFILE_EXTENSION;
			return new Uri( parameterFilePath );
		}
	}
}
