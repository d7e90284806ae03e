/*
 * Provides an attached bool property that makes a ListBox scroll to the bottom when its current
 * item is the last one. Setting it to true makes the change callback hook SelectionChanged. That
 * handler passes the items' current position and the ListBox's ScrollViewer to
 * OnAutoScrollToCurrentItem, which does the scrolling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SYCON.net_XML_to_Siemens_SCL_Converter
{
	public class ListBoxExtenders : DependencyObject
	{
		public static readonly DependencyProperty AutoScrollToCurrentItemProperty = DependencyProperty.RegisterAttached("AutoScrollToCurrentItem", typeof(bool), typeof(ListBoxExtenders), new UIPropertyMetadata(false, OnAutoScrollToCurrentItemChanged));

		public static bool GetAutoScrollToCurrentItem(DependencyObject obj)
		{
			return (bool)obj.GetValue(AutoScrollToCurrentItemProperty);
		}

		public static void SetAutoScrollToCurrentItem(DependencyObject obj, bool value)
		{
			obj.SetValue(AutoScrollToCurrentItemProperty, value);
		}

		public static void OnAutoScrollToCurrentItemChanged(DependencyObject s, DependencyPropertyChangedEventArgs e)
		{
			ListBox listBox = s as ListBox;
			if (listBox != null && listBox.Items != null)
			{
				bool autoScroll = (bool)e.NewValue;
				ScrollViewer scrollView = GetScrollViewer(listBox);
				// scrollView is captured by the lambda. If it was null when the property was set,
				// each event looks it up again until one is found, and then keeps it.
				SelectionChangedEventHandler handler = new SelectionChangedEventHandler((s1, e2) => OnAutoScrollToCurrentItem(listBox, listBox.Items.CurrentPosition, scrollView ?? (scrollView = GetScrollViewer(listBox))));
				if (autoScroll)
				{
					listBox.SelectionChanged += handler;
				}
				else
				{
					listBox.SelectionChanged -= handler;
				}
			}

		}

		/// <summary>
		/// Gets the scrollviewer for the listbox control
		/// </summary>
		private static ScrollViewer GetScrollViewer(ListBox listbox)
		{
			ScrollViewer scrollViewer = null;
			// Yields null while the list is empty or has no visual child yet.
			if (listbox.Items.Count > 0 && VisualTreeHelper.GetChildrenCount(listbox) > 0)
			{
				Decorator decorator = VisualTreeHelper.GetChild(listbox, 0) as Decorator;
				if (decorator != null)
				{
					ScrollViewer scrollview = decorator.Child as ScrollViewer;
					if (scrollview != null)
					{
						scrollViewer = scrollview;
					}
				}
			}
			return scrollViewer;
		}

		public static void OnAutoScrollToCurrentItem(ListBox listBox, int index, ScrollViewer scrollViewer)
		{
			// With 5 items, position 4 scrolls to the bottom and position 3 does nothing.
			if (scrollViewer != null && listBox != null && listBox.Items != null && index == listBox.Items.Count - 1)
			{
				scrollViewer.ScrollToBottom();
			}

		}
	}
}
