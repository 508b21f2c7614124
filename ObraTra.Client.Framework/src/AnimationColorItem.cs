/*
 * Holds one entry of colour-animation settings as plain properties: a numeric Value, foreground
 * and background behaviour names each with two colour strings, and a FillStyle. Every property is
 * a direct get/set of its backing field, with no validation, conversion or change notification, so
 * the colours stay unparsed strings here.
 */
namespace ObraTra.Client.Framework
{
    using System.Windows.Controls;

    public class AnimationColorItem : Control
    {
        #region PublicEnum
        /// <summary>
        /// How the fill is drawn for this entry: shaded, left as the original fill, solid, or
        /// inherited from the group.
        /// </summary>
        public enum FillStyle
        {
            Shaded,
            Original,
            Solid,
            Inherit
        }
        #endregion

        #region PublicParameter

        private double m_Value;

        private string m_ForeBehavior;

        private string m_ForeColor1;

        private string m_ForeColor2;

        private string m_BackBehavior;

        private string m_BackColor1;

        private string m_BackColor2;

        private FillStyle m_FillColorMode;

        /// <summary>
        /// Value is not range-checked or ordered against other entries; any double, including NaN,
        /// is stored as given.
        /// </summary>
        public double Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        public string ForeBehavior
        {
            get { return m_ForeBehavior; }
            set { m_ForeBehavior = value; }
        }

        /// <summary>
        /// Each second colour is stored independently of its behaviour string; nothing here
        /// requires it to be set or clears it.
        /// </summary>
        public string ForeColor1
        {
            get { return m_ForeColor1; }
            set { m_ForeColor1 = value; }
        }

        public string ForeColor2
        {
            get { return m_ForeColor2; }
            set { m_ForeColor2 = value; }
        }

        public string BackBehavior
        {
            get { return m_BackBehavior; }
            set { m_BackBehavior = value; }
        }

        public string BackColor1
        {
            get { return m_BackColor1; }
            set { m_BackColor1 = value; }
        }

        public string BackColor2
        {
            get { return m_BackColor2; }
            set { m_BackColor2 = value; }
        }

        public FillStyle FillColorMode
        {
            get { return m_FillColorMode; }
            set { m_FillColorMode = value; }
        }
        #endregion
    }
}
