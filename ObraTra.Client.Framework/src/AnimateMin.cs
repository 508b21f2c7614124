using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ObraTra.Client.API;

namespace ObraTra.Client.Framework
{
    /// <summary>
    /// Feeds a live minimum into the parent range animation. The parent must implement
    /// IAnimationTagValueRange before values arrive.
    /// </summary>
    public class AnimateMin : Control, ITagValueUpdateSubscriber, IRamlResourceItem
    {
        private IAnimationTagValueRange m_TargetAnimation;   
        private double m_PreviousValue = double.NaN;

        public AnimateMin()
        {
        }

        public void InitializeRamlResource(DisplaySettings displaySettings, FrameworkElement parent)
        {
            m_TargetAnimation = parent as IAnimationTagValueRange;
        }

        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            ObraTraDataItem defaultDataItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
            double parsedValue;
            m_TargetAnimation.IsTagMinValid = ObraTraDataItem.ParseTagValue(defaultDataItem, out parsedValue);
            // Only changed, parsable values are pushed. Because m_PreviousValue starts as NaN, the
            // first parsable value is always forwarded, and the validity flag is still
            // updated on every value.
            if (parsedValue != m_PreviousValue && m_TargetAnimation.IsTagMinValid)
            {
                m_PreviousValue = parsedValue;
                m_TargetAnimation.SetTagMinValue(parsedValue);
            }
        }

        public bool IsRequireConnection
        {
            get { return true; }
        }
    }
}
