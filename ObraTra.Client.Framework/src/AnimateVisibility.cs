using System;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows;
using ObraTra.Client.API;
using System.Windows.Media.Animation;
using System.Collections.Generic;

namespace ObraTra.Client.Framework
{
    /// <summary>
    /// Shows or hides the target, and its bounding box if there is one, from a boolean tag value.
    /// ExpressionTrueState decides which state a true value means.
    /// </summary>
    public class AnimateVisibility : Control, IAnimate
    {

        #region Private data.

        private FrameworkElement m_TargetCtrl;
        private bool m_ParsedTagValue;
        private FrameworkElement m_BoundingBox;
        #endregion

        /// <summary>
        /// True when ExpressionTrueState is "visible": a true tag shows the element and a false tag
        /// hides it. Otherwise the mapping is reversed.
        /// </summary>
        private bool m_VisibleInTrueState;

        #region Public properties

        #region ExpressionTrueState
        public string ExpressionTrueState
        {
            get;
            set;
        }
        #endregion // ExpressionTrueState
        #endregion // Public properties

        #region Constructor
        public AnimateVisibility()
        {
        }
        #endregion // Constructor

        #region Internal members of IAnimate

        /// <summary>
        /// parsed tag value is valid or not
        /// </summary>
        public bool IsTagValueValid
        {
            get;
            set;
        }

       
        /// <summary>
        /// Returns wether this animation deal with transformation of UI element.
        /// 
        /// If it's true, the argument of ApplyAnimation() is percentage of the amount of animation to do.
        /// If it's false, the argument of ApplyAnimation() is a boolean.
        /// </summary>
        public bool IsTransformAnimation
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Apply animation orders 
        /// </summary>
        public int ApplyAnimationOrder
        {
            get
            {
                // Runs seventh (7), after the transform animations, so visibility is applied last.
                return 7;
            }
        }

        #endregion // Internal members of IAnimate

        #region IAnimate Members

        /// <summary>
        /// Apply visual attribute change of target UIElement based on data controlled by this object.
        /// </summary>
        public void ApplyAnimation()
        {
            // Visible exactly when the tag value equals m_VisibleInTrueState. Otherwise the
            // element is Collapsed, which frees its layout space too.
            if (m_ParsedTagValue)
            {
                if (m_VisibleInTrueState)
                {
                    m_TargetCtrl.Visibility = Visibility.Visible;
                    // The bounding box only exists for group targets, so it is null for plain
                    // shapes.
                    if (m_BoundingBox != null) m_BoundingBox.Visibility = Visibility.Visible;
                }
                else
                {
                    m_TargetCtrl.Visibility = Visibility.Collapsed;
                    if (m_BoundingBox != null) m_BoundingBox.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                if (m_VisibleInTrueState == false)
                {
                    m_TargetCtrl.Visibility = Visibility.Visible;
                    if (m_BoundingBox != null) m_BoundingBox.Visibility = Visibility.Visible;
                }
                else
                {
                    m_TargetCtrl.Visibility = Visibility.Collapsed;
                    if (m_BoundingBox != null) m_BoundingBox.Visibility = Visibility.Collapsed;
                }
            }
        }
        #endregion // IAnimate Members

        #region IRamlResourceItem Members

        public void InitializeRamlResource(DisplaySettings displaySettings, FrameworkElement parent)
        {
            m_TargetCtrl = parent;
            InitializeTransform();
        }

        #endregion

        #region Private helper methods

        private void InitializeTransform()
        {
            m_VisibleInTrueState = false;

            // The third argument presumably makes the comparison ignore case. Any other value,
            // including null, leaves the true state meaning hidden.
            if (FrameworkUtils.QuickStringEquals(ExpressionTrueState, "visible", true))
            {
                m_VisibleInTrueState = true;
            }

            // Animate Visibilty is applied to group object (AnimateBox) also.
            // If this happens, also apply visibility change to corresponding bounding box of the group.
            m_BoundingBox = m_TargetCtrl.FindName(m_TargetCtrl.Name + "_bounding_box") as FrameworkElement;
        }

        #endregion // Private helper methods

        #region ITagValueUpdateSubscriber Members

        /// <summary>
        /// Control is informed of a tag value change by the containing RamlPage.  All tag value updates
        /// (including RealTime and Simulated) will arrive via this callback.
        /// </summary>
        /// <param name="dataItems"></param>
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            var dataItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
            // The previous value is kept when parsing fails. Validity is reported separately.
            bool parsedTagValue;
            IsTagValueValid = ObraTraDataItem.ParseBoolTagValue(dataItem, out parsedTagValue);
            if (IsTagValueValid) m_ParsedTagValue = parsedTagValue;
        }


        /// <summary>
        /// Determines whether if this control requires tag connection.
        /// </summary>
        public bool IsRequireConnection
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region IComparable<IAnimate> Members
        /// <summary>
        /// Compares the order of animation
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(IAnimate other)
        {
            return ApplyAnimationOrder.CompareTo(other.ApplyAnimationOrder);
        }
        #endregion
     
        /// <summary>
        /// Only makes the target visible again; it never hides it and leaves the bounding box
        /// unchanged.
        /// </summary>
        public void ShowObject()
        {
            if (m_TargetCtrl.Visibility == Visibility.Collapsed)
            {
                m_TargetCtrl.Visibility = Visibility.Visible;
            }
        }

     }

}
