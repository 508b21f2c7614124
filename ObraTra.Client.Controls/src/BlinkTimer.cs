using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Collections.Generic;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// This SINGLETON serves to provide a single point timer to Blink visual items.
    /// The Add method handles the Tick handler subscription, while this class also
    /// detects when there are no chained objects, in which case it turns itself off.
    /// </summary>
    public sealed class BlinkTimer
    {
        /// <summary>
        /// The private constructor leaves only the static members in use.
        /// </summary>
        private BlinkTimer() { }

        static List<IBlinkable> m_Items;
        static DispatcherTimer m_Timer;
        static bool m_BlinkOn;

        public static void Add(IBlinkable item)
        {
            if (  null == item) return;

            // The list and timer are created together on first use, so m_Timer is non-null
            // whenever m_Items is, until Dispose clears both.
            if (null == m_Items)
            {
                m_Items = new List<IBlinkable>();
                m_Timer = new DispatcherTimer();
                m_Timer.Interval = new TimeSpan(0, 0, 0, 0, 500);  // 500=1/2sec

                m_Timer.Tick += new EventHandler(m_Timer_Tick);
                m_Items.Add(item);
            }
            else if (!m_Items.Contains(item))
            {
                m_Items.Add(item);
            }
            // Restarts the timer when items are added after Remove had stopped it on an empty
            // list.
            if (!m_Timer.IsEnabled)
            {
                m_Timer.Start();
            }
        }

        /// <summary>
        /// Change handler of the Blink properties: the display's XAML sets them past their CLR
        /// wrappers, so the timer follows the property value here.
        /// </summary>
        internal static void BlinkChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                Add(d as IBlinkable);
            }
            else
            {
                Remove(d as IBlinkable);
            }
        }

        public static void Remove(IBlinkable item)
        {
            if (null == item) return;

            if (null != m_Items)
            {
                int index = m_Items.IndexOf(item);
                if (index >= 0)
                {
                    m_Items.RemoveAt(index);

                    // Called with true so a removed item is left in its visible state rather than
                    // caught mid-blink.
                    item.OnBlink(true);          // ensure no residue blink is stuck on

                    if (0 == m_Items.Count) 
                    {
                        m_Timer.Stop();
                    }
                }
            }
        }

        static void m_Timer_Tick(object sender, EventArgs e)
        {
            // A failing item is skipped so the rest still blink; the phase flips once per tick,
            // giving a full on/off cycle each second.
            foreach (IBlinkable item in m_Items)
            {
                try
                {
                    item.OnBlink(m_BlinkOn);
                }
                catch
                {
                    // robust
                }
            }

            m_BlinkOn = !m_BlinkOn;
        }

        /// <summary>
        /// This is an alternate visual mechanic, for setting blinking states
        /// based on shifting the SolidColorBrush between half transparent and non
        /// </summary>
        /// <param name="brush"></param>
        /// <returns></returns>
        public static Brush GetBrush(Brush brush)
        {
            SolidColorBrush solidBrush = brush as SolidColorBrush;
            if (null != solidBrush)
            {
                Color oldColor = solidBrush.Color;
                // Flips alpha across the midpoint by adding or subtracting 128, e.g. 255 becomes
                // 127 and 100 becomes 228; the brush passed in is changed and returned.
                solidBrush.Color = Color.FromArgb((byte)(oldColor.A + ((oldColor.A > 127 ? -1 : 1) * 128)), oldColor.R, oldColor.G, oldColor.B);
                return solidBrush;
            }
            else
            {
                return brush;
            }
        }

        /// <summary>
        /// This is an alternate visual mechanic, for setting blinking states
        /// based on shifting each color channel by half and making it partly transparent
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static Color GetColor(Color color)
        {
            // Channel sums wrap around in the byte cast, e.g. R 200 becomes 72, and alpha is
            // always 136.
            return Color.FromArgb(136, (byte)(color.R + 128), (byte)(color.G + 128), (byte)(color.B + 128));
        }

        public static double GetOpacity(bool blinkOn)
        {
            return blinkOn ? 1 : 0.3;
        }

        /// <summary>
        /// After this, the next Add builds a fresh list and timer.
        /// </summary>
        public static void Dispose()
        {
            if (null != m_Timer)
            {
                m_Timer.Stop();
                m_Timer = null;
            }
            if (null != m_Items)
            {
                m_Items.Clear();
                m_Items = null;
            }
        }
    }
}
