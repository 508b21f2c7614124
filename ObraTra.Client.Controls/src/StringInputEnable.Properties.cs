/*
 * Declares the control's configuration, which is mostly plain auto-properties plus a few
 * dependency properties. It also holds the visual-state helper that honours DisableFocusHighlight
 * and the dispose pattern that releases the text element. CaptionOnPad is the only dependency
 * property with a change callback. That callback mirrors the caption into an open scratchpad
 * through reflection.
 */
using System;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media;
using ObraTra.Client.Framework;
using System.ComponentModel.DataAnnotations;

namespace ObraTra.Client.Controls 
{
    public partial class StringInputEnable 
    {
        #region Regular Properties
        /// <summary>
        /// Serves as the scratchpad's input length and as the target length when WriteValue pads a
        /// shorter entry.
        /// </summary>
        public int NumberOfInputCharacters { get; set; }

        /// <summary>
        /// When false and a border is drawn, InitializeTemplateProperties insets the text element
        /// inside the border.
        /// </summary>
        public bool CaptionOnBorder { get; set; }

        /// <summary>
        /// BackColor, BorderColor, BorderColorL and BorderColorH are copied to the control
        /// background and the border part in LoadVisuals.
        /// </summary>
        public SolidColorBrush BackColor { get; set; }

        public SolidColorBrush BorderColor { get; set; }

        public SolidColorBrush BorderColorL { get; set; }

        public SolidColorBrush BorderColorH { get; set; }

        public double BorderWidth { get; set; }

        /// <summary>
        /// Must be non-null by the time the template is applied, because
        /// InitializeTemplateProperties calls Equals on it to test for "none".
        /// </summary>
        public string BorderStyle
        {
            get { return (string)GetValue(BorderStyleProperty); }
            set { SetValue(BorderStyleProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so the default is null and no change callback runs.
        /// </summary>
        public static readonly DependencyProperty BorderStyleProperty =
            DependencyProperty.Register("BorderStyle",
                                         typeof(string),
                                         typeof(StringInputEnable),
                                         null);

        public string BackStyle { get; set; }

        public string PatternColor { get; set; }

        public string PatternStyle { get; set; }

        /// <summary>
        /// Decides in LoadVisuals whether the control is added to or removed from BlinkTimer, which
        /// drives OnBlink.
        /// </summary>
        public bool Blink { get; set; }

        public bool Wallpaper { get; set; }

        public string CaptionOnPad
        {
            get { return (string)GetValue(CaptionOnPadProperty); }
            set { SetValue(CaptionOnPadProperty, value); }
        }

        public static readonly DependencyProperty CaptionOnPadProperty =
            DependencyProperty.Register("CaptionOnPad",
                                         typeof(string),
                                         typeof(StringInputEnable),
                                         new PropertyMetadata(OnCaptionChanged));

        /// <summary>
        /// The owner type in the registration is StringInputEnable, so d is always this control
        /// here.
        /// </summary>
        public static void OnCaptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            StringInputEnable TheControl = d as StringInputEnable;
            // m_pad holds an object only after LaunchPad has opened a scratchpad, so caption
            // changes with no pad are simply kept in the property.
            if (TheControl.m_pad != null)
            {
                Type type = TheControl.m_pad.GetType();
                // m_pad is typed object, so the pad's Title is set by reflecting on its runtime
                // type rather than through a typed reference.
                type.GetProperty("Title").SetValue(TheControl.m_pad, TheControl.CaptionOnPad, null);
            }
        }

        /// <summary>
        /// Restores IsTabStop after a click or focus loss, and when interaction is enabled.
        /// </summary>
        public bool KeyNavigation { get; set; }

        public SolidColorBrush HighlightColor
        {
            get { return (SolidColorBrush)GetValue(HighlightColorProperty); }
            set { SetValue(HighlightColorProperty, value); }
        }

        public static readonly DependencyProperty HighlightColorProperty =
            DependencyProperty.Register("HighlightColor",
                                         typeof(SolidColorBrush),
                                         typeof(StringInputEnable),
                                         null);

        /// <summary>
        /// Created in the constructor; LoadVisuals reads its colours, font settings, text and
        /// alignment into the text element.
        /// </summary>
        public Caption Caption
        {
            get { return (Caption)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption",
                                         typeof(Caption),
                                         typeof(StringInputEnable),
                                         null);

        /// <summary>
        /// Created in the constructor; LoadVisuals copies its image name, alignment, stretch and
        /// blink into the image part.
        /// </summary>
        public ImageSettings ImageSettings
        {
            get { return (ImageSettings)GetValue(ImageSettingsProperty); }
            set { SetValue(ImageSettingsProperty, value); }
        }

        public static readonly DependencyProperty ImageSettingsProperty =
            DependencyProperty.Register("ImageSettings",
                                         typeof(ImageSettings),
                                         typeof(StringInputEnable),
                                         null);

        /// <summary>
        /// Read when a scratchpad closes, to choose between focusing this control and returning
        /// focus to the previously focused control.
        /// </summary>
        public bool TakeFocusOnPress { get; set; }

        /// <summary>
        /// "ellipse" or "circle", in any case, makes OnApplyTemplate switch to the
        /// RoundStringInputEnable style.
        /// </summary>
        public string Shape { get; set; }
        /// <summary>
        /// Passed to the scratchpad as IsMaskInput.
        /// </summary>
        public bool MaskScratchpad { get; set; }

        /// <summary>
        /// WriteValue recognises "spaces", "zeroes" and "ff" in any case. Any other value leaves a
        /// short entry unpadded. It must be non-null whenever an entry shorter than
        /// NumberOfInputCharacters is written.
        /// </summary>
        public string FillCharacter { get; set; }
        public string StringPopup { get; set; }
        #endregion // Regular Properties

        #region StringInputEnable Enablement

        /// <summary>
        /// Moves the control to the given visual state; the focused state is skipped when focus highlighting is disabled.
        /// </summary>
        private void ChangeVisualState(string state, bool useTransitions)
        {
            // When focus highlighting is disabled, a request for "Focused" is dropped and the
            // control stays in its current visual state.
            if (state == "Focused")
            {
                if (!DisableFocusHighlight)
                {
                    VisualStateManager.GoToState(this, state, useTransitions);
                }
            }
            else
            {
                VisualStateManager.GoToState(this, state, useTransitions);
            }
        }
        #endregion // StringInputEnable Enablement

        #region Dispose
        /// <summary>
        /// Disposes of the control.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Everything is released in Dispose(true), so the finalizer has nothing further to do.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes of the control.
        /// </summary>
        /// <param name="disposing">
        /// Disposes the contained resources if true.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // m_Disposed makes repeated calls harmless. A call with disposing false releases
            // nothing.
            if (disposing && !m_Disposed)
            {
                // get rid of any managed resources if asked to
                if (null != m_text)
                    m_text.Dispose();

                m_Disposed = true;
            }
        }
        #endregion //Dispose



        public SolidColorBrush FocusHighlightColor
        {
            get { return (SolidColorBrush)GetValue(FocusHighlightColorProperty); }
            set { SetValue(FocusHighlightColorProperty, value); }
        }

        public static readonly DependencyProperty FocusHighlightColorProperty =
            DependencyProperty.Register("FocusHighlightColor",
                                         typeof(SolidColorBrush),
                                         typeof(StringInputEnable),
                                         null);

        /// <summary>
        /// Consulted by ChangeVisualState to suppress the "Focused" state.
        /// </summary>
        public bool DisableFocusHighlight { get; set; }
        public bool HighlightWhenCursorPassesOver { get; set; }
        public SolidColorBrush InteractiveHighlightColor { get; set; }

    }
}
