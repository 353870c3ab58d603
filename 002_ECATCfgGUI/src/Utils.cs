using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ECATCfgGUI
{
    /// <summary>
    /// WPF helpers of the dialogs and the remote (GDB) connection string of the master.
    /// </summary>
    static class Utils
    {
        const string GDB_PREFIX = "GDB:0,";
        const string TCPIP_PREFIX = "#TCPIP:";

        /// <summary>
        /// "GDB:0,&lt;timeout&gt;#TCPIP:&lt;ip&gt;/&lt;port&gt;", e.g. "GDB:0,5000#TCPIP:192.168.0.10/5000".
        /// </summary>
        public static string BuildGDBCommString(uint timeout, string ipaddr, ushort port)
        {
            return GDB_PREFIX + timeout.ToString() + TCPIP_PREFIX + ipaddr + "/" + port.ToString();
        }

        /// <summary>
        /// Reads back what BuildGDBCommString writes; false (and the outputs cleared) for any other text.
        /// </summary>
        public static bool ParseGDBCommString(string str, out uint timeout, out string ipaddr, out ushort port)
        {
            timeout = 0;
            ipaddr = null;
            port = 0;
            if (str == null || !str.StartsWith(GDB_PREFIX))
                return false;
            int tcpip = str.IndexOf(TCPIP_PREFIX, GDB_PREFIX.Length);
            int slash = (tcpip < 0) ? -1 : str.LastIndexOf('/');
            if (slash < tcpip + TCPIP_PREFIX.Length
                || !uint.TryParse(str.Substring(GDB_PREFIX.Length, tcpip - GDB_PREFIX.Length), out timeout)
                || !ushort.TryParse(str.Substring(slash + 1), out port))
            {
                timeout = 0;
                port = 0;
                return false;
            }
            ipaddr = str.Substring(tcpip + TCPIP_PREFIX.Length, slash - tcpip - TCPIP_PREFIX.Length);
            return true;
        }

        /// <summary>
        /// The Description attribute of an enum value, or its name when it has none.
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attrs = (field == null) ? null : (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return (attrs != null && attrs.Length > 0) ? attrs[0].Description : value.ToString();
        }

        public static T FindVisualParent<T>(DependencyObject obj) where T : DependencyObject
        {
            while (obj != null && !(obj is T))
                obj = (obj is Visual) ? VisualTreeHelper.GetParent(obj) : LogicalTreeHelper.GetParent(obj);
            return (T)obj;
        }

        public static T FindVisualChild<T>(DependencyObject obj) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);
                var found = (child as T) ?? FindVisualChild<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Runs the action on every visual descendant of type T.
        /// </summary>
        public static void DoActionOnAllVisualChildren<T>(DependencyObject obj, Action<T> action) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);
                if (child is T)
                    action((T)child);
                DoActionOnAllVisualChildren(child, action);
            }
        }

        /// <summary>
        /// The container of item at any depth of the tree, or null. Each node passed on the way down is
        /// expanded so that its children's containers are generated; it is collapsed again when the item
        /// is not below it, so the item's parents are left expanded.
        /// </summary>
        public static TreeViewItem ContainerFromItem(ItemsControl parent, object item)
        {
            var container = parent.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
            if (container != null)
                return container;
            foreach (var child in parent.Items)
            {
                var childContainer = parent.ItemContainerGenerator.ContainerFromItem(child) as TreeViewItem;
                if (childContainer == null || childContainer.Items.Count == 0)
                    continue;
                bool expanded = childContainer.IsExpanded;
                childContainer.IsExpanded = true;
                childContainer.UpdateLayout();
                if ((container = ContainerFromItem(childContainer, item)) != null)
                    return container;
                childContainer.IsExpanded = expanded;
            }
            return null;
        }

        /// <summary>
        /// Selects item in the tree and brings it into view; false when it has no container.
        /// </summary>
        public static bool SelectItem(TreeView tree, object item)
        {
            tree.UpdateLayout();
            var container = ContainerFromItem(tree, item);
            if (container == null)
                return false;
            container.IsSelected = true;
            container.BringIntoView();
            return true;
        }

        /// <summary>
        /// Calls handler whenever the list view's content scrolls or its size changes.
        /// </summary>
        public static void ListView_SetScrollHandler(ListView listView, Action handler)
        {
            listView.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler((s, e) => handler()));
        }

        /// <summary>
        /// Indexes of the first and last item shown (item scrolling of the default virtualizing panel);
        /// false when nothing is shown.
        /// </summary>
        public static bool ListView_GetVisibleItems(ListView listView, out int minIndex, out int maxIndex)
        {
            minIndex = maxIndex = -1;
            var scroll = FindVisualChild<ScrollViewer>(listView);
            if (scroll == null || listView.Items.Count == 0)
                return false;
            minIndex = Math.Min((int)scroll.VerticalOffset, listView.Items.Count - 1);
            maxIndex = Math.Min(minIndex + (int)Math.Ceiling(scroll.ViewportHeight), listView.Items.Count) - 1;
            return maxIndex >= minIndex;
        }
    }
}
