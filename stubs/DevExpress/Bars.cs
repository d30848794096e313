// Stand-in for DevExpress.XtraBars (not served by any registry here): bar items and a popup menu
// shown as a Windows Forms context menu of its item links.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItem : Component
    {
        public string Caption { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public int Id { get; set; }
        public bool Enabled { get; set; } = true;
        public BarItemVisibility Visibility { get; set; }
        public event ItemClickEventHandler ItemClick;

        public void PerformClick()
        {
            if (!Enabled) return;
            BarButtonItem button = this as BarButtonItem;
            if (button != null && button.ButtonStyle == BarButtonStyle.Check) button.Down = !button.Down;
            if (ItemClick != null) ItemClick(this, new ItemClickEventArgs(this));
        }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonStyle ButtonStyle { get; set; }
        public bool Down { get; set; }
    }

    public class BarItemLink
    {
        public BarItem Item { get; internal set; }
        public bool BeginGroup { get; set; }
    }

    public class BarItemLinkCollection : List<BarItemLink>
    {
        public BarItemLink Add(BarItem item) { return Add(item, false); }
        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            BarItemLink link = new BarItemLink { Item = item, BeginGroup = beginGroup };
            base.Add(link);
            return link;
        }

        // the links as menu entries: a sub item as a sub-menu, Down as a check mark, a group after a separator
        internal void Fill(ToolStripItemCollection entries)
        {
            foreach (BarItemLink link in this)
            {
                BarItem item = link.Item;
                if (item.Visibility == BarItemVisibility.Never || item.Visibility == BarItemVisibility.OnlyInCustomizing) continue;
                if (link.BeginGroup && entries.Count > 0) entries.Add(new ToolStripSeparator());
                ToolStripMenuItem entry = new ToolStripMenuItem(item.Caption) { Enabled = item.Enabled, Tag = item };
                if (item is BarSubItem) ((BarSubItem)item).ItemLinks.Fill(entry.DropDownItems);
                else entry.Click += (s, e) => item.PerformClick();
                entry.Checked = item is BarButtonItem && ((BarButtonItem)item).Down;
                entries.Add(entry);
            }
        }
    }

    public class BarSubItem : BarItem
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }

    public class BarManagerItems : List<BarItem> { }

    public class BarManager : Component
    {
        /// <summary>
        /// In this stub BarManager only stores Form and Items, whereas DevExpress's BarManager
        /// builds and docks its bars on that form.
        /// </summary>
        public BarManager(IContainer container) { if (container != null) container.Add(this); }
        public Control Form { get; set; }
        public BarManagerItems Items { get; } = new BarManagerItems();
    }

    public class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu(IContainer container) { if (container != null) container.Add(this); }
        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public object Activator { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public event CancelEventHandler BeforePopup;

        // the menu last shown, open until an entry is chosen or it is dismissed
        private ContextMenuStrip menu;

        public void ShowPopup(Point screenPoint)
        {
            CancelEventArgs e = new CancelEventArgs();
            if (BeforePopup != null) BeforePopup(this, e);
            if (e.Cancel) return;
            if (menu != null) menu.Dispose();
            // This stub shows the links as a plain Windows Forms ContextMenuStrip, whereas
            // DevExpress draws its own skinned bar menu.
            menu = new ContextMenuStrip();
            ItemLinks.Fill(menu.Items);
            menu.Show(screenPoint);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
