/*
 * A plain data tree: an FTApplication holds Areas, and each Area holds Displays. The constructors
 * create empty lists so items can be added at once, though the public setters can replace them. A
 * Display holds three image paths, which the thumb and preview controls try in different orders.
 */
using System.Collections.Generic;

namespace ObraTra.Client.Toolkit.Controls.Drawers.Data
{
    public class FTApplication
    {
        public FTApplication()
        {
            Areas = new List<Area>();
        }

        public List<Area> Areas { get; set; }
        public string Name { get; set; }
        public string HMIServer { get; set; }
        public string HMIProject { get; set; }
    }

    public class Area
    {
        public Area()
        {
            Displays = new List<Display>();
        }

        public List<Display> Displays { get; set; }
        public string Name { get; set; }
        public string HMIServer { get; set; }
        public string HMIProject { get; set; }
    }

    public class Display
    {
        public string HMIServer { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Source { get; set; }
        public string Preview { get; set; }
        public string Thumbnail { get; set; }
        public string Link { get; set; }
        public string Action { get; set; }
    }
}
