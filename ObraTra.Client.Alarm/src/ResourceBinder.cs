/*
 * Exposes one shared Resource instance through a static property, created once when the class is
 * initialized.
 */
#region QTemp NameSpace


#endregion

namespace ObraTra.Client.Alarm
{
    public class ResourceBinder
    {
        public ResourceBinder ()
        {
        }

        public static Resource Resource
        {
            get
            { return m_Resource; }
        }

        public static Resource m_Resource   = new Resource ();
    }
}
