/*
 * A panel for picking a time window. Min and Max set the scroll bar's range in ticks and show it
 * as time and date text. Each scroll bar move sets Position, the centre of a window BlockSize
 * wide, and shows that window's start and end. OK and Cancel raise OnClosed with cancelled set to
 * false or true. Set BlockSize before Position, because Position reads the half-size that the
 * BlockSize setter computes, and that half-size stays zero until then.
 */
namespace ObraTra.Client.Trend
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Ink;
	using System.Windows.Input;
	using System.Windows.Media;
	using System.Windows.Media.Animation;
	using System.Windows.Controls.Primitives;
	using ObraTra.Client.Trend;


	public partial class SelectDateRange : UserControl
	{
		public delegate void OnCloseEventHandler(SelectDateRange sender, bool cancelled);
		OnCloseEventHandler OnClosedEvent;

		public Brush Background
		{
			get { return _border.Background;}
			set { _border.Background = value; }
		}

		/// <summary>
		/// Adds and removes handlers without a lock. Each accessor builds a new delegate from the
		/// current one, then retries the compare-exchange until no other thread has replaced the
		/// field in between.
		/// </summary>
		public event OnCloseEventHandler  OnClosed
		{
			add
			{

				OnCloseEventHandler aEvent = OnClosedEvent;
				OnCloseEventHandler priorHandler;
				do
				{
					priorHandler = aEvent;
					OnCloseEventHandler eventHandler = (OnCloseEventHandler)Delegate.Combine(priorHandler, value);
					
					aEvent = System.Threading.Interlocked.CompareExchange<OnCloseEventHandler>(
						ref OnClosedEvent, eventHandler, priorHandler);
				} while (aEvent != priorHandler);
			}
			remove
			{
				OnCloseEventHandler aEvent = OnClosedEvent;
				OnCloseEventHandler priorHandler;
				do
				{
					priorHandler = aEvent;
					OnCloseEventHandler eventHandler = (OnCloseEventHandler)Delegate.Remove(priorHandler, value);

					aEvent = System.Threading.Interlocked.CompareExchange<OnCloseEventHandler>(
						ref OnClosedEvent, eventHandler, priorHandler);
				} while (aEvent != priorHandler);
			}
		}

		private DateTime _min;
		public DateTime Min
		{
			get { return _min; }
			set
			{
				_min = value;
				_minText.Text = UIUtility.TimeToText(_min);
				_minText1.Text = _min.ToShortDateString();
				_scrollbar.Minimum = _min.Ticks;
			}
		}

		private TimeSpan _blockSize;
		public TimeSpan BlockSize
		{
			get { return _blockSize; }
			set
			{
				_blockSize = value;
				// Example: a 2-hour block gives a 1-hour half-size, so a Position of 12:00 shows
				// 11:00 - 13:00.
				_halfBlockSize = TimeSpan.FromMilliseconds(_blockSize.TotalMilliseconds / 2);
			}
		}

		private DateTime _position;
		public DateTime Position
		{
			get { return _position; }
			set
			{
				_position = value;
				DateTime st = _position - _halfBlockSize;
				DateTime en = _position + _halfBlockSize;
				_currentValueText.Text = UIUtility.TimeToText(st) + " - " + UIUtility.TimeToText(en);
				_currentValueText1.Text = st.ToShortDateString() + " - " + en.ToShortDateString();
			}
		}
		private TimeSpan _halfBlockSize;

		private DateTime _max;
		public DateTime Max
		{
			get { return _max; }
			set
			{
				_max = value;
				_maxText.Text = UIUtility.TimeToText(_max);
				_maxText1.Text = _max.ToShortDateString();
				_scrollbar.Maximum = _max.Ticks;
			}
		}
		public SelectDateRange()
		{
			InitializeComponent();
		}

		private void OnCancel(object sender, MouseButtonEventArgs e)
		{
			if ( OnClosedEvent != null )
				OnClosedEvent( this, true );
		}

		private void OnOK(object sender, MouseButtonEventArgs e)
		{
			if ( OnClosedEvent != null )
				OnClosedEvent( this, false );
		}

		private void OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			// The scroll value is truncated to whole ticks and becomes the window centre.
			Position = new DateTime((long)e.NewValue);
		}
	}
}
