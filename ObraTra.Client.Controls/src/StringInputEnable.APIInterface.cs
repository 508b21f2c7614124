/*
 * Implements the interface members of StringInputEnable. The tag value and write-completion
 * callbacks are empty. The ReadOnly property switches user interaction on or off. An update to the
 * caption property is copied into both the text element and the pad caption, and each blink tick
 * sets the opacity of the background fill.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Ink;
using ObraTra.Client.API;
using System.ComponentModel.DataAnnotations;

namespace ObraTra.Client.Controls
{
    public partial class StringInputEnable
    {
        #region ITagValueUpdateSubscriber Interface
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            // not implemented
        }

        public bool IsRequireConnection
        {
            get
            {
                // An unset value is fixed to false on its first read, and that stored value is
                // returned on every later read.
                if (!m_IsRequireConnection.HasValue)
                {
                    m_IsRequireConnection = false;
                }
                return m_IsRequireConnection.Value;
            }
        }
        #endregion // ITagValueUpdateSubscriber Interface

        #region ITagStatusSubscriber Interface
        public void OnWriteComplete(List<DataItemWriteValueCompletionStatus> statusList)
        {
            // not implemented
        }
        #endregion //ITagStatusSubscriber Interface

        #region IBehaviorInteractiveObject Interface
        public bool ReadOnly
        {
            get
            {
                return m_readOnly;
            }
            set
            {
                m_readOnly = value;
                // Setting true detaches the mouse, focus and key handlers and turns off hit
                // testing. Setting false attaches them again. Neither path touches template parts,
                // so this can run before the template is applied.
                ToggleUserInteraction(!m_readOnly);
            }
        }

        public void OnWriteValuesComplete(List<DataItemWriteValueCompletionStatus> statusList)
        {
            // not implemented
        }
        #endregion // IBehaviorInteractiveObject Interface

        #region IStringValueUpdateSingleStateSubscriber Interface
        /// <summary>
        /// Handles the OnSingleStringChangedEvent.
        /// </summary>
        /// <param name="strPropertyName">Dynamic property that changed.</param>
        /// <param name="strNewValue">New value after the change.</param>
        public void OnValueChanged(string strPropertyName, string strNewValue)
        {
            // The name is compared against "Caption" without regard to case, and any other
            // property name is ignored.
            if (String.Compare(strPropertyName, CAPTION_PROPERTY, StringComparison.OrdinalIgnoreCase) == 0)
            {
                m_text.Caption = strNewValue;
                // Assigning CaptionOnPad fires OnCaptionChanged, which copies the new text into
                // the Title of a scratchpad that is still held in m_pad.
                this.CaptionOnPad = strNewValue;
            }
        }

        #endregion // IStringValueUpdateSingleStateSubscriber Interface

        #region IBlinkable Members
        /// <summary>
        ///  Called from BlinkTimer upon a change in blinking state.
        /// </summary>
        /// <param name="BlinkOn">Current state of blinking, True = on, False = off</param>
        public void OnBlink(Boolean BlinkOn)
        {
            // m_background stays null until OnApplyTemplate resolves the template part, so blink
            // ticks that arrive earlier do nothing.
            if (null != m_background)
            {
                m_background.Fill.Opacity = BlinkTimer.GetOpacity(BlinkOn);
            }
        }
        #endregion
    }
}
