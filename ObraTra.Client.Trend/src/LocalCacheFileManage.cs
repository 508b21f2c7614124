using System;
using System.IO;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using ObraTra.Client.Framework;
using System.IO.IsolatedStorage;
using System.Windows;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Keeps one XML settings file per trend per display in FTObraTra/LocalCache, named "&lt;full
    /// display name&gt;_&lt;trend name&gt;.xml".
    /// </summary>
    public class LocalCacheFileManage
    {
        //========================Variable Field=======================/
        static private string m_strRootDirectoryName = "FTObraTra";
        static private string m_strDirectoryName = "LocalCache";
        static private object m_objLocalCacheWriteFileLock = new object();

        /// <summary>
        /// Write the local cache file 
        /// </summary>
        /// <param name="trendcontrol"></param>
        /// <param name="_RangeSliderView"></param>
        public static void WriteLocalCacheToFile(Trend trendcontrol, RangeSliderView _RangeSliderView)
        {
            //why we use monitor is because this funciton refer to Clear()/delete the local cache despace internal source
            //monitor can avoid dead lock cause the function is called by multi thread
            lock (m_objLocalCacheWriteFileLock)
            {
                try
                {
                    //get  the isolatedstorage resource usage
                    IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication();
                    double usedspace = isolatedStorage.UsedSize;
                    double quota = isolatedStorage.Quota;
                    // Fraction of the isolated storage quota in use. Example: 9.5 MB used of 10 MB
                    // gives 0.95, which is above the 0.9 limit and triggers pruning before this
                    // write.
                    double usedspaceresource = usedspace / quota;

                    Display currentdisplay = DisplayManager.Current.GetDisplayByChild(trendcontrol);
                    if (usedspaceresource > CommonConstants.ISOLATED_SROEAGE_USE_LIMIT)
                    {
                        // Removes every cache file whose name does not start with the current
                        // display's name. Files for all trends of this display are kept.
                        DeleteLocalCacheFile(currentdisplay);
                    }

                    //u only need to write it to local cache file while user change timeout,timespan, check the box of alarm/block
                    using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                    {
                        string DirectoryFullPath = Path.Combine(m_strRootDirectoryName, m_strDirectoryName);
                        if (!store.DirectoryExists(DirectoryFullPath))
                        {
                            store.CreateDirectory(DirectoryFullPath);
                        }


                        string currentdisplayname = LocalCacheFileManage.GetFullDisplayName(currentdisplay);
                        string localcachefilename = currentdisplayname + "_" + trendcontrol.Name + ".xml";

                        string localcachefilepath = Path.Combine(DirectoryFullPath, localcachefilename);
                        // CreateFile overwrites an existing file, so each write replaces the
                        // trend's previous settings.
                        IsolatedStorageFileStream userStream = store.CreateFile(localcachefilepath);
                        XmlWriterSettings settings = new XmlWriterSettings();
                        settings.Indent = true;
                        using (XmlWriter userWriter = XmlWriter.Create(userStream, settings))
                        {
                            //xml files root element
                            userWriter.WriteStartElement("LocalCache");
                            userWriter.WriteAttributeString("TrendName", trendcontrol.Name);

                            //trend setting element
                            userWriter.WriteStartElement("TrendSetting");
                            userWriter.WriteAttributeString("Timeout", trendcontrol.TrendLocalCacheData.Timeout.ToString());

                            // Stamped with the current time, so every write restarts the timeout
                            // window checked in LoadlocalCacheFile.
                            userWriter.WriteAttributeString("LastUpdateTime", System.DateTime.Now.Ticks.ToString());

                            // Each bound is truncated to ulong before subtracting and assumes
                            // Upper >= Lower. Example: 5000.7 and 1000.2 give 4000.
                            string timespan = ((ulong)_RangeSliderView.Slider.Slider.UpperValue - (ulong)_RangeSliderView.Slider.Slider.LowerValue).ToString();
                            userWriter.WriteAttributeString("Timespan", timespan);

                            userWriter.WriteAttributeString("ParameterString", currentdisplay.DisplayParameters);
                            userWriter.WriteEndElement();

                            userWriter.WriteEndElement();

                            userWriter.Flush();
                        }
                        userStream.Close();

                        Diag.LogDebug("Local Cache file" + localcachefilepath + "is created");
                    }
                }
                catch (Exception e)
                {
                    // Write failures are logged at debug level only; the caller is not told.
                    Diag.LogDebug("Write local cache file with error " + e.Message);
                }
            }

        }

        /// <summary>
        /// Load the local cache file to determine the max time interval cache, and get the exist data cache
        /// </summary>
        /// <param name="trendcontrol"></param>
        /// <param name="_RangeSliderView"></param>
        /// <returns></returns>
        public static TrendLocalCacheData LoadlocalCacheFile(Trend trendcontrol, RangeSliderView _RangeSliderView)
        {
            // Defaults returned when the file is valid and unexpired but lacks Timespan: not out
            // of date, Timespan 0.
            TrendLocalCacheData data = new TrendLocalCacheData();
            data.IsLocalcacheOutOfDate = false;
            data.Timespan = 0;//used for inital the timer
            try
            {
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    string filename;
                    Display currentdisplay = DisplayManager.Current.GetDisplayByChild(trendcontrol);
                    string currentdisplayname = LocalCacheFileManage.GetFullDisplayName(currentdisplay);
                    string localcachefilename = currentdisplayname + "_" + trendcontrol.Name + ".xml";
                    string DirectoryFullPath = Path.Combine(m_strRootDirectoryName, m_strDirectoryName);
                    filename = Path.Combine(DirectoryFullPath, localcachefilename);
                    // Missing file is treated as expired with Timeout 0.
                    if (!store.FileExists(filename)) //there is no cache file,we need to set to out of date, than later we will initially for new months
                    {
                        data.IsLocalcacheFileExist = false;
                        data.IsLocalcacheOutOfDate = true;
                        data.Timeout = 0;
                        return data;

                    }
                    //Check the last update time
                    using (IsolatedStorageFileStream userStreamForReader2 = new IsolatedStorageFileStream(filename, FileMode.Open, store))
                    {
                        using (XmlReader reader = XmlReader.Create(new StreamReader(userStreamForReader2)))
                        {
                            // First pass reads only the expiry fields. An expired file returns
                            // before Timespan and ParameterString are read, so they stay at their
                            // defaults.
                            reader.ReadToFollowing("TrendSetting");
                            data.Timeout = long.Parse(reader["Timeout"]);
                            data.LastUpdateTime = long.Parse(reader["LastUpdateTime"]);
                            System.DateTime dt = new System.DateTime(data.LastUpdateTime);
                            // Expires at LastUpdateTime plus Timeout seconds. Example: written at
                            // 10:00 with Timeout 3600, it is out of date after 11:00. A Timeout of
                            // 0 is out of date right after writing.
                            System.DateTime dt2 = dt.Add(TimeSpan.FromSeconds(data.Timeout));
                            if (dt2 < DateTime.Now)
                            {
                                data.IsLocalcacheOutOfDate = true;
                                return data;
                            }
                        }
                        userStreamForReader2.Close();
                    }

                    //if not up to date means we need to recreate the localcache local
                    //if current time is not out of cache data, load data 

                    using (IsolatedStorageFileStream userStreamForReader = new IsolatedStorageFileStream(filename, FileMode.Open, store))
                    {
                        // Second pass reopens the file and scans every element to fill all fields.
                        using (XmlReader reader = XmlReader.Create(new StreamReader(userStreamForReader)))
                        {
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    if (reader.Name == "LocalCache")
                                    {
                                        data.TrendName = reader["TrendName"];
                                    }

                                    if (reader.Name == "TrendSetting")
                                    {
                                        // A missing attribute yields null, so long.Parse throws.
                                        // The catch below then marks the cache out of date.
                                        data.Timespan = long.Parse(reader["Timespan"]);
                                        data.Timeout = long.Parse(reader["Timeout"]);
                                        data.LastUpdateTime = long.Parse(reader["LastUpdateTime"]);
                                        data.ParameterString = reader["ParameterString"];
                                    }
                                }

                            }
                        }
                        userStreamForReader.Close();
                    }

                }
            }
            catch (Exception e)
            {
                Diag.LogDebug("Load local cache file with error " + e.Message);
                // Any read or parse failure is treated the same as a missing file.
                data.IsLocalcacheOutOfDate = true;
                data.IsLocalcacheFileExist = false;
            }
            return data;
        }

        /// <summary>
        /// Builds the file-name prefix. Example: application "App", AreaName "Plant/Area1",
        /// DisplayName "Overview" gives "App_Plant_Area1_Overview". A null AreaName throws.
        /// </summary>
        private static string GetFullDisplayName(Display currentDisplay)
        {
            string groupname = currentDisplay.AreaName;

            // Wraps the area in single leading and trailing slashes. An empty AreaName becomes
            // "/".
            if (!groupname.EndsWith("/"))
            {
                groupname = groupname + "/";
            }

            if (!groupname.StartsWith("/"))
            {
                groupname = "/" + groupname;
            }

            //FileName = RNA+Groups+display name
            groupname = groupname + currentDisplay.DisplayName;
            string runningrna = DisplayManager.Current.strCurrentApplicatin;

            string returnstring = runningrna + groupname;
            //If current mode is Local mode then we don't have "RNA://$"
            returnstring = returnstring.Replace("RNA://$", "");
            // Replacing every slash keeps the result a single file name inside the cache directory
            // rather than a path.
            returnstring = returnstring.Replace("/", "_");

            return returnstring;

        }

        //this function is used to delete the useless local cache file, beacuas the isolated storage space is limited to certain mb
        private static void DeleteLocalCacheFile(Display currentDisplay)
        {
            string prefixToMatch = LocalCacheFileManage.GetFullDisplayName(currentDisplay);
            IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication();
            string DirectoryFullPath = Path.Combine(m_strRootDirectoryName, m_strDirectoryName);
            string filepath = Path.Combine(DirectoryFullPath, "*.*");            
            // GetFileNames returns bare names, so each is combined with the directory again before
            // deletion.
            string[] filenames = store.GetFileNames(filepath);
            foreach (string filename in filenames)
            {
                // Prefix match, so other displays whose full name starts with this display's name
                // are kept too.
                if (!filename.StartsWith(prefixToMatch))
                {

                    try
                    {
                        //filename not format "RNA_Area_Display_*"
                        //delete the file
                        string filepath2 = Path.Combine(DirectoryFullPath, filename);
                        if (store.FileExists(filepath2))
                        {
                            store.DeleteFile(filepath2);
                        }

                    }
                    catch (IsolatedStorageException e)
                    {
                        // Only IsolatedStorageException is handled per file. Any other exception
                        // ends pruning and the write it came from.
                        Diag.LogDebug("Delete local cache file with error " + e.Message);
                    }
                }
            }
        }

    }
}
