// Stand-in for the DevExpress controls the add-in names: a navigation bar that draws its groups as
// captions and its item links as link labels, and the enums and event types of the grid.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }

    public class TextOptions
    {
        /// <summary>
        /// Stored only: the stub's link labels never read it, whereas in DevExpress an item's text
        /// is aligned by HAlignment when Options.UseTextOptions is set.
        /// </summary>
        public HorzAlignment HAlignment { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
    }

    public class AppearanceObject
    {
        private readonly AppearanceOptions _options = new AppearanceOptions();
        private readonly TextOptions _textOptions = new TextOptions();

        public AppearanceOptions Options
        {
            get { return _options; }
        }

        public TextOptions TextOptions
        {
            get { return _textOptions; }
        }
    }
}

namespace DevExpress.Data
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : EventArgs { }

    public enum UnboundColumnType
    {
        Bound,
        String,
        Integer,
        Decimal,
        DateTime,
        Boolean,
        Object
    }
}

namespace DevExpress.XtraNavBar.ViewInfo
{
    public class XPExplorerBarViewInfoRegistrator { }
}

namespace DevExpress.XtraNavBar
{
    using DevExpress.Utils;

    public enum NavBarGroupStyle
    {
        Default,
        LargeIconsText,
        SmallIconsText
    }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link)
        {
            Link = link;
        }

        public NavBarItemLink Link { get; private set; }
    }

    /// <summary>
    /// An item of the bar: shown as a link label in each group that links it.
    /// </summary>
    public class NavBarItem
    {
        private readonly AppearanceObject _appearance = new AppearanceObject();
        private readonly LinkLabel _linkLabel = new LinkLabel { AutoSize = true, Margin = new Padding(6, 2, 0, 2) };
        private NavBarItemLink _link;

        public event NavBarLinkEventHandler LinkClicked;

        public NavBarItem()
        {
            _linkLabel.LinkClicked += delegate { PerformClick(); };
        }

        public AppearanceObject Appearance
        {
            get { return _appearance; }
        }

        public string Name { get; set; }

        public string Caption
        {
            get { return _linkLabel.Text; }
            set { _linkLabel.Text = value; }
        }

        /// <summary>
        /// Stored only: the stub's link label never shows this image, unlike a DevExpress bar,
        /// which draws an item's small image beside its caption.
        /// </summary>
        public Image SmallImage { get; set; }

        public bool Enabled
        {
            get { return _linkLabel.Enabled; }
            set { _linkLabel.Enabled = value; }
        }

        public bool Visible
        {
            get { return _linkLabel.Visible; }
            set { _linkLabel.Visible = value; }
        }

        internal Control Control
        {
            get { return _linkLabel; }
        }

        internal NavBarItemLink Link
        {
            set { _link = value; }
        }

        /// <summary>
        /// Raises LinkClicked when the item is enabled.
        /// </summary>
        public void PerformClick()
        {
            if (Enabled && LinkClicked != null)
            {
                LinkClicked(this, new NavBarLinkEventArgs(_link));
            }
        }
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item)
        {
            Item = item;
            // The item keeps only its latest link and owns one LinkLabel, so an item linked into
            // two groups shows in only one of them and LinkClicked always reports that last link.
            // In DevExpress, by contrast, an item can have a link in each group.
            item.Link = this;
        }

        public NavBarItem Item { get; private set; }
    }

    /// <summary>
    /// A group: a caption over its item links.
    /// </summary>
    public class NavBarGroup
    {
        private readonly List<NavBarItemLink> _itemLinks = new List<NavBarItemLink>();
        private bool _visible = true;

        internal NavBarControl NavBar { get; set; }

        public string Caption { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Stored only: Rebuild shows the links of every visible group, whereas DevExpress hides
        /// the links of a collapsed group.
        /// </summary>
        public bool Expanded { get; set; }

        public NavBarGroupStyle GroupStyle { get; set; }

        public List<NavBarItemLink> ItemLinks
        {
            get { return _itemLinks; }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                if (NavBar != null)
                {
                    NavBar.Rebuild();
                }
            }
        }
    }

    public class NavBarGroupCollection : List<NavBarGroup>
    {
        private readonly NavBarControl _navBar;

        internal NavBarGroupCollection(NavBarControl navBar)
        {
            _navBar = navBar;
        }

        public new void Add(NavBarGroup group)
        {
            group.NavBar = _navBar;
            base.Add(group);
        }
    }

    /// <summary>
    /// The navigation bar: visible groups drawn top-down as captions and link labels.
    /// </summary>
    public class NavBarControl : FlowLayoutPanel, ISupportInitialize
    {
        private readonly NavBarGroupCollection _groups;
        private readonly List<NavBarItem> _items = new List<NavBarItem>();
        private int _updateCount;

        public NavBarControl()
        {
            _groups = new NavBarGroupCollection(this);
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoScroll = true;
        }

        public NavBarGroupCollection Groups
        {
            get { return _groups; }
        }

        public List<NavBarItem> Items
        {
            get { return _items; }
        }

        public NavBarGroup ActiveGroup { get; set; }

        /// <summary>
        /// Stored only: the stub always lays out a top-down list of bold captions and link labels,
        /// while DevExpress paints the bar in the style of the assigned view.
        /// </summary>
        public object View { get; set; }

        public void BeginUpdate()
        {
            _updateCount++;
        }

        public void EndUpdate()
        {
            _updateCount = Math.Max(0, _updateCount - 1);
            Rebuild();
        }

        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Rebuild();
        }

        internal void Rebuild()
        {
            if (_updateCount > 0)
            {
                return;
            }
            SuspendLayout();
            Controls.Clear();
            foreach (NavBarGroup group in _groups)
            {
                if (!group.Visible)
                {
                    continue;
                }
                Controls.Add(new Label { Text = group.Caption, AutoSize = true, Font = new Font(Font, FontStyle.Bold), Padding = new Padding(0, 8, 0, 2) });
                foreach (NavBarItemLink link in group.ItemLinks)
                {
                    Controls.Add(link.Item.Control);
                }
            }
            ResumeLayout();
        }
    }
}
