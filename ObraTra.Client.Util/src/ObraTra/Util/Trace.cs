/*
 * Buffers trace messages in two StringBuilders and writes them to an HTML div on the hosting page
 * and, when file mode is on, to a log in the application's isolated storage. Both mode flags are
 * read once, when the static fields initialise, from the current application if it implements
 * ITracing. Write and WriteLine append under one lock and share one call counter; when it reaches
 * 16 the pending text is written out, and Flush writes it earlier. IndentLevel sets a prefix made
 * of &nbsp; entities for the page and spaces for the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Browser;
using System.Windows;

namespace ObraTra.Util
{
    public static class Trace
    {
        #region Data Members

        /// <summary>
        /// Name of the log in isolated storage; each file write appends to it unless the free-space
        /// check truncates it.
        /// </summary>
        private const string TraceLogFile = "ObraTraTracing.log";
        /// <summary>
        /// Threshold for the shared counter: the 16th buffered Write or WriteLine call triggers a
        /// write and a reset to zero.
        /// </summary>
        private const int CallsBetweenFlush = 16;

        /// <summary>
        /// Id of the div that gets page output; Destination creates the div if the page has none.
        /// </summary>
        private const string DestinationId = "ObraTraTraceOutput";
        /// <summary>
        /// Counts buffered calls of both Write and WriteLine since the last write; either buffer
        /// writer resets it, and Flush does nothing while it is zero.
        /// </summary>
        private static int callsSinceLastFlush = 0;
        private static int indentLevel = 0;
        /// <summary>
        /// Read once at type initialisation, so later changes to the application's setting are not
        /// seen.
        /// </summary>
        private static bool isTracingOn = InitializeTracingFlag();
        /// <summary>
        /// Also read once, but WriteBufferDataToFile clears it when a new log would not fit, after
        /// which text goes only to the page.
        /// </summary>
        private static bool isWrittenToFile = InitializeWriteToFileFlag();
        private static HtmlElement destination = null;
        /// <summary>
        /// Month/day/year and 24-hour time with milliseconds after a colon; paired with en-US so
        /// the output does not vary with the user's culture.
        /// </summary>
        private const string DateTimeFormat = "MM/dd/yyyy HH:mm:ss:fff";
        private static System.Text.StringBuilder pageBuffer = new System.Text.StringBuilder(1024);
        private static System.Text.StringBuilder fileBuffer = new System.Text.StringBuilder(1024);
        private static readonly System.Globalization.CultureInfo formatProvider
            = new System.Globalization.CultureInfo("en-US");
        /// <summary>
        /// One lock guards both buffers, the counter, the indent level and the file flag.
        /// </summary>
        private static object syncRoot = new object();
        #endregion

        #region Private Properties

        private static bool InitializeTracingFlag()
        {
            // Returns false when the application does not implement ITracing, so tracing is off by
            // default.
            if (Application.Current is ITracing)
                return ((ITracing)Application.Current).IsTracingOn;
            return false;
        }
        private static bool InitializeWriteToFileFlag()
        {
            if (Application.Current is ITracing)
                return ((ITracing)Application.Current).IsTracingWrittenToFile;
            return false;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Each unit adds one &amp;nbsp; to page text and one space to file text; GetSeparator
        /// reads it while Write or WriteLine holds the lock.
        /// </summary>
        public static int IndentLevel
        {
            get { return indentLevel; }

            set
            {
                lock (syncRoot)
                {
                    indentLevel = value;
                }
            }
        }
        
        #endregion

        #region Public Operations

        public static void Flush()
        {
            if (isTracingOn)
            {
                lock (syncRoot)
                {
                    // Nothing is buffered, so the page and storage are left untouched.
                    if (callsSinceLastFlush == 0)
                        return;
                    // In file mode only the file buffer is written here; the page buffer stays and
                    // goes out at the next page write.
                    if (isWrittenToFile)
                    {
                        WriteBufferDataToFile();
                    }
                    else
                        WriteBufferDataToPage();
                }
            }
        }
        
        /// <summary>
        /// Forwards to Write only when the condition is true; the caller still evaluates the
        /// message argument.
        /// </summary>
        public static void WriteIf(bool condition, string message)
        {
            if (condition)
            {
                Write(message);
            }
        }
        
        public static void Write(string message)
        {
            if (isTracingOn)
            {
                lock (syncRoot)
                {
                    if (isWrittenToFile)
                    {
                        // In file mode the page gets &nbsp; indentation and the file gets spaces.
                        // Write adds no timestamp or line break, so the next message continues the
                        // same line.
                        pageBuffer.Append(GetSeparator(false) + message);
                        fileBuffer.Append(GetSeparator(true) + message);

                        callsSinceLastFlush++;

                        // Below the threshold the text only waits in the buffers; at the 16th call
                        // both buffers are written.
                        if (callsSinceLastFlush < CallsBetweenFlush)
                            return;

                        WriteBufferDataToPage();
                        WriteBufferDataToFile();
                    }
                    else
                    {
                        pageBuffer.Append(GetSeparator(false) + message);

                        callsSinceLastFlush++;

                        if (callsSinceLastFlush < CallsBetweenFlush)
                            return;

                        WriteBufferDataToPage();
                    }

                }
            }
        }
        
        public static void WriteLineIf(bool condition, string message)
        {
            if (condition)
            {
                WriteLine(message);
            }
        }

        public static void WriteLine(string message)
        {
            if (isTracingOn)
            {
                lock (syncRoot)
                {
                    if (isWrittenToFile)
                    {
                        // A file line is the indent, the timestamp, two spaces, the message and
                        // CRLF. For example, at IndentLevel 1 it starts with one space, then the
                        // timestamp and two spaces. The page copy uses &nbsp; and ends in <br>.
                        fileBuffer.Append(GetSeparator(true));
                        fileBuffer.Append(DateTime.Now.ToString(DateTimeFormat, formatProvider));
                        fileBuffer.Append(GetSeparator(true, 2));
                        fileBuffer.Append(message + "\r\n");

                        pageBuffer.Append(GetSeparator(false));
                        pageBuffer.Append(DateTime.Now.ToString(DateTimeFormat, formatProvider));
                        pageBuffer.Append(GetSeparator(false, 2));
                        pageBuffer.Append(message);
                        pageBuffer.Append("<br>");

                        callsSinceLastFlush++;

                        // Same threshold as Write, so a mix of 10 Write and 6 WriteLine calls also
                        // triggers a write.
                        if (callsSinceLastFlush < CallsBetweenFlush)
                            return;

                        WriteBufferDataToPage();
                        WriteBufferDataToFile();
                    }
                    else
                    {
                        pageBuffer.Append(GetSeparator(false));
                        pageBuffer.Append(DateTime.Now.ToString(DateTimeFormat, formatProvider));
                        pageBuffer.Append(GetSeparator(false, 2));
                        pageBuffer.Append(message);
                        pageBuffer.Append("<br>");

                        callsSinceLastFlush++;

                        if (callsSinceLastFlush < CallsBetweenFlush)
                            return;
                        WriteBufferDataToPage();
                    }
                }
            }
        }

        #endregion

        #region Private Operations

        private static void WriteBufferDataToPage()
        {
            // Reads the div's innerHTML and sets it to that text plus the buffer, so the buffered
            // text is parsed as HTML.
            string currentText = Destination.GetProperty("innerHTML").ToString();
            Destination.SetProperty("innerHTML", currentText + pageBuffer.ToString());
            callsSinceLastFlush = 0;
            pageBuffer.Remove(0, pageBuffer.Length);
        }

        private static void WriteBufferDataToFile()
        {
            using (System.IO.IsolatedStorage.IsolatedStorageFile store =
                    System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication())
            {
                System.IO.IsolatedStorage.IsolatedStorageFileStream stream = null;
                // For an existing log, the buffer's character count is compared with the free
                // quota. If the quota is smaller, the log is truncated and rewritten; otherwise
                // the buffer is appended.
                if (store.FileExists(TraceLogFile))
                {
                    if (store.AvailableFreeSpace < fileBuffer.Length)
                    {
                        stream = new System.IO.IsolatedStorage.IsolatedStorageFileStream(
                            TraceLogFile,
                            System.IO.FileMode.Truncate,
                            System.IO.FileAccess.Write,
                            store);
                    }
                    else
                    {
                        stream = new System.IO.IsolatedStorage.IsolatedStorageFileStream(
                            TraceLogFile,
                            System.IO.FileMode.Append,
                            System.IO.FileAccess.Write,
                            store);
                    }
                }
                else
                {
                    // With no log yet and too little space, file output is switched off for the
                    // rest of the run. The file buffer and the counter are left as they are.
                    if (store.AvailableFreeSpace < fileBuffer.Length)
                    {
                        isWrittenToFile = false;
                        return;
                    }

                    stream = new System.IO.IsolatedStorage.IsolatedStorageFileStream(
                            TraceLogFile,
                            System.IO.FileMode.Create,
                            store);
                }
                // Closing the writer also closes the stream beneath it.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(stream))
                {
                    sw.Write(fileBuffer.ToString());
                    sw.Close();
                }
                stream.Dispose();

                // Reached only after the write succeeds; an exception from storage goes up to the
                // Write or WriteLine caller, and the lock statement releases the lock.
                callsSinceLastFlush = 0;
                fileBuffer.Remove(0, fileBuffer.Length);
            }
        }

        /// <summary>
        /// Repeats the unit IndentLevel times, e.g. 3 on the page gives
        /// "&amp;nbsp;&amp;nbsp;&amp;nbsp;"; zero or a negative level gives an empty string.
        /// </summary>
        private static string GetSeparator(bool isWrittenToFile)
        {
            string strSeparator;
            if (isWrittenToFile)
            {
                strSeparator = " ";
            }
            else
            {
                strSeparator = "&nbsp;"; 
            }
            string strSeparators = "";
            for (int i = 0; i < IndentLevel; ++i)
                strSeparators += strSeparator;

            return strSeparators;
        }

        /// <summary>
        /// Same as the other overload but with an explicit count; WriteLine passes 2 for the gap
        /// after the timestamp.
        /// </summary>
        private static string GetSeparator(bool isWrittenToFile, int count)
        {
            string strSeparator;
            if (isWrittenToFile)
            {
                strSeparator = " ";
            }
            else
            {
                strSeparator = "&nbsp;";
            }
            string strSeparators = "";
            for (int i = 0; i < count; ++i)
                strSeparators += strSeparator;

            return strSeparators;
        }

        /// <summary>
        /// Looks the div up again on every access instead of reusing the cached field; when it is
        /// missing, a new div is appended as the body's last child.
        /// </summary>
        private static HtmlElement Destination
        {
            get
            {
                destination = HtmlPage.Document.GetElementById(DestinationId);
                if (destination == null)
                {
                    destination = HtmlPage.Document.CreateElement("div");
                    destination.SetProperty("id", DestinationId);
                    HtmlPage.Document.Body.AppendChild(destination);
                }
                return destination;
            }
        }
        #endregion
    }
}
