/*
 * Holds the latest value of one tag for a display and renders it as text for substitution into
 * commands. Only values whose quality is 192 are kept; any other quality, like the initial state,
 * shows the Error text. AddTagSubscriber registers one subscriber per '$'-prefixed tag name in
 * display.Connections, and OnValueChanged later refreshes that value.
 */
using System.Collections.Generic;

using ObraTra.Client.API;

namespace ObraTra.Client.Framework {
    /// <summary>
    /// Subscriber for a tag.  Manage the tag
    /// </summary>
    public class TagSubscriber : ITagValueUpdateSubscriber {

        #region Fields

        public const string Error = "Error";

        private object m_Value = Error;
        #endregion

        #region Constructors
        #endregion

        #region Methods

        /// <summary>
        /// Implemet interface
        /// </summary>
        /// <param name="dataItems">Data being updated</param>
        public void OnValueChanged(List<ObraTraDataItem> dataItems) {

            // A batch with no item for the default property leaves the previous value in place.
            ObraTraDataItem dataItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);

            if (null != dataItem) {
                // we only care about good values
                if (192 == dataItem.Quality) {
                    m_Value = dataItem.Value;
                }
                else {
                    m_Value = TagSubscriber.Error;
                }
            }
        }

        public bool IsRequireConnection {
            get {
                return true;
            }
        }
        #endregion

        public override string ToString() {
            // Booleans render as "1" or "0", so true substitutes as 1.
            if (m_Value is bool) {
                return (bool)m_Value ? "1" : "0";
            }
            else
                return m_Value.ToString();
        }


        // Add a tag subscriber to connection list
        public static void AddTagSubscriber(Util.LDWebService.LDIEx item, Display display) {
            foreach (Util.LDWebService.OR or in item.O) {
                string newTag = or.IID;

                if (!string.IsNullOrEmpty(newTag) && '$' == newTag[0]) {
                    // An existing entry wins, so later duplicates of the same tag name are skipped
                    // and their values ignored.
                    if (!display.Connections.ContainsKey(newTag)) {
                        TagSubscriber tsb = new TagSubscriber();

                        // Every tag in item.O is seeded from the same item.V when item.Q is 192;
                        // otherwise it starts as Error.
                        if (192 == item.Q) {
                            tsb.m_Value = item.V;
                        }

                        display.Connections.Add(newTag, tsb);
                    }
                }
            }

        }
    }
}
