// Stand-in for the client program's Windows Forms framework: forms, dialogs, panels, the grid,
// labeled editing controls, the dialog button bar, validators and the metadata holder types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;
using BrariVan.Core.Credential;
using BrariVan.Core.DataAccess;

namespace BrariVan.Application.Framework.WinForms
{
    #region Metadata holders

    /// <summary>
    /// What a designer set: a component and the METADATA id of its text.
    /// </summary>
    public abstract class MetadataItem
    {
        public string ComponentName { get; set; }

        public object ThisComponent { get; set; }
    }

    public class MetadataLeaf : MetadataItem
    {
        public MetadataLeaf()
        {
            Id = -1;
        }

        public int Id { get; set; }
    }

    public class MetadataLinkableContainer : MetadataLeaf { }

    public class MetadataContainer : MetadataItem
    {
        private readonly MetadataIdCollection _metadataIds = new MetadataIdCollection();

        public MetadataIdCollection MetadataIds
        {
            get { return _metadataIds; }
        }
    }

    public class MetadataIdCollection : List<MetadataItem>
    {
        /// <summary>
        /// Drops entries added more than once.
        /// </summary>
        public void Consolidate()
        {
            List<MetadataItem> distinct = this.Distinct().ToList();
            Clear();
            AddRange(distinct);
        }

        /// <summary>
        /// Every leaf with a component and an id, containers included.
        /// </summary>
        public IEnumerable<MetadataLeaf> Leaves()
        {
            foreach (MetadataItem item in this)
            {
                MetadataLeaf leaf = item as MetadataLeaf;
                if (leaf != null && leaf.ThisComponent != null && leaf.Id >= 0)
                {
                    yield return leaf;
                }
                MetadataContainer container = item as MetadataContainer;
                if (container != null)
                {
                    foreach (MetadataLeaf inner in container.MetadataIds.Leaves())
                    {
                        yield return inner;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets a component's text from METADATA.
    /// </summary>
    public static class MetadataText
    {
        public static void Apply(object component, int metadataId)
        {
            string text;
            if (metadataId < 0 || !TDE.Localizer.TryGetText(metadataId, out text))
            {
                return;
            }
            if (component is ToolStripItem)
            {
                ((ToolStripItem)component).Text = text;
            }
            else if (component is Control)
            {
                ((Control)component).Text = text;
            }
            else if (component is DevExpress.XtraNavBar.NavBarItem)
            {
                ((DevExpress.XtraNavBar.NavBarItem)component).Caption = text;
            }
            else if (component is DevExpress.XtraNavBar.NavBarGroup)
            {
                ((DevExpress.XtraNavBar.NavBarGroup)component).Caption = text;
            }
        }
    }

    public class FieldObject
    {
        public string FieldName { get; set; }

        public bool IsPrimaryKey { get; set; }
    }

    public class UnboundFieldObject : FieldObject
    {
        public string DisplayMember { get; set; }

        public DevExpress.Data.UnboundColumnType UnboundColumnType { get; set; }
    }

    /// <summary>
    /// What a grid shows: the table, its key and hidden fields.
    /// </summary>
    public class ViewDefinition
    {
        public ViewDefinition()
        {
            HiddenFields = new List<FieldObject>();
            KeyFields = new List<FieldObject>();
            UnboundFields = new List<UnboundFieldObject>();
        }

        public string TableName { get; set; }

        public string MetaDataKey { get; set; }

        public int MaxRows { get; set; }

        public List<FieldObject> HiddenFields { get; private set; }

        public List<FieldObject> KeyFields { get; private set; }

        public List<UnboundFieldObject> UnboundFields { get; private set; }

        public string PrimaryKeyField
        {
            get
            {
                FieldObject key = KeyFields.FirstOrDefault(f => f.IsPrimaryKey) ?? KeyFields.FirstOrDefault();
                return key == null ? null : key.FieldName;
            }
        }
    }

    #endregion

    #region Forms

    /// <summary>
    /// A form of the client program with its own database session.
    /// </summary>
    public class BrariVanForm : Form
    {
        private DBSession _dbSession;
        private readonly MetadataIdCollection _metadataIds = new MetadataIdCollection();

        public BrariVanForm()
        {
            FormMetadataId = -1;
            HelpContextId = -1;
            AutomaticMnemonics = true;
        }

        public DBSession DBSession
        {
            get
            {
                if (_dbSession == null)
                {
                    _dbSession = DBSession.OpenNew(TDE.Credentials);
                }
                return _dbSession;
            }
        }

        public virtual bool ReadOnly { get; set; }

        public bool IsDirty { get; set; }

        public int FormMetadataId { get; set; }

        public int HelpContextId { get; set; }

        public bool AutomaticMnemonics { get; set; }

        public MetadataIdCollection MetadataIds
        {
            get { return _metadataIds; }
        }

        public void ApplyMetadata(object component, int metadataId)
        {
            MetadataText.Apply(component, metadataId);
        }

        public void Help()
        {
            MessageBox.Show("Help topic " + HelpContextId, Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _dbSession != null)
            {
                _dbSession.Close();
                _dbSession = null;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A dialog over an editable object: binds on load, validates and persists on OK, drops the
    /// session's pending writes otherwise.
    /// </summary>
    public class BrariVanDialog : BrariVanForm
    {
        private readonly IEditableObject _editableObject;
        private readonly EditableObjectChangeType _editableObjectChangeType;
        private bool _readOnly;

        public BrariVanDialog()
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
        }

        public BrariVanDialog(IEditableObject editableObject, EditableObjectChangeType editableObjectChangeType)
            : this()
        {
            _editableObject = editableObject;
            _editableObjectChangeType = editableObjectChangeType;
        }

        public IEditableObject EditableObject
        {
            get { return _editableObject; }
        }

        /// <summary>
        /// Makes the form's own labeled editing controls read-only; pages of other modules keep theirs.
        /// </summary>
        public override bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                SetReadOnly(Controls, value);
            }
        }

        private static void SetReadOnly(Control.ControlCollection controls, bool readOnly)
        {
            foreach (Control control in controls)
            {
                if (control is BrariVanLabeledControl)
                {
                    ((BrariVanLabeledControl)control).ReadOnly = readOnly;
                }
                else if (!(control is BrariVanPanel))
                {
                    SetReadOnly(control.Controls, readOnly);
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (_editableObject != null)
            {
                _editableObject.BeginEdit();
            }
            PreBindFormToData();
            BindFormToData();
            PostBindFormToData();
            SetReadOnly(Controls, _readOnly);
        }

        protected virtual void PreBindFormToData() { }

        protected virtual void BindFormToData() { }

        protected virtual void PostBindFormToData() { }

        /// <summary>
        /// Validates the controls and the custom validators; only then persists, notifies and
        /// closes with OK.
        /// </summary>
        public void SaveAndClose()
        {
            ValidateChildren();
            WriteBindings(Controls);
            if (!ValidatorManager.Validate(this))
            {
                return;
            }

            Persist();
            if (_editableObject != null)
            {
                _editableObject.EndEdit();
            }
            NotifyEditableObjectChanged(_editableObjectChangeType);
            DialogResult = DialogResult.OK;
        }

        private static void WriteBindings(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                foreach (Binding binding in control.DataBindings)
                {
                    binding.WriteValue();
                }
                WriteBindings(control.Controls);
            }
        }

        public void CancelAndClose()
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Writes the session's pending changes.
        /// </summary>
        public virtual void Persist()
        {
            DBSession.SaveChanges();
        }

        public virtual void NotifyEditableObjectChanged(EditableObjectChangeType editableObjectChangeType)
        {
            IsDirty = false;
        }

        /// <summary>
        /// Adds the value to the list when it is not there, so a bound combo box can show it.
        /// </summary>
        public void EnsureValueIsInList(IList list, object value)
        {
            if (list != null && value != null && !list.Contains(value))
            {
                list.Add(value);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                DBSession.Close();
                if (_editableObject != null)
                {
                    _editableObject.CancelEdit();
                }
            }
            base.OnFormClosed(e);
        }
    }

    /// <summary>
    /// A panel of the client program: binds to data on load while the program runs.
    /// </summary>
    public class BrariVanPanel : UserControl
    {
        private readonly BrariVanForm _parentForm;
        private readonly MetadataIdCollection _metadataIds = new MetadataIdCollection();

        public BrariVanPanel() { }

        public BrariVanPanel(BrariVanForm parentForm)
        {
            _parentForm = parentForm;
        }

        public MetadataIdCollection MetadataIds
        {
            get { return _metadataIds; }
        }

        public void ConsolidateMetadataIds()
        {
            _metadataIds.Consolidate();
        }

        /// <summary>
        /// The given parent form, or the client program form the panel sits on.
        /// </summary>
        public BrariVanForm ParentBrariVanForm
        {
            get { return _parentForm ?? FindForm() as BrariVanForm; }
        }

        public DBSession ParentDBSession
        {
            get { return ParentBrariVanForm.DBSession; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (TDE.IsRunning)
            {
                BindPanelToData();
                PostBindPanelToData();
            }
        }

        /// <summary>
        /// Applies the METADATA texts of the designer's metadata ids.
        /// </summary>
        protected virtual void BindPanelToData()
        {
            BeginApplyMetadata();
            foreach (MetadataLeaf leaf in _metadataIds.Leaves())
            {
                MetadataText.Apply(leaf.ThisComponent, leaf.Id);
            }
            EndApplyMetadata();
        }

        protected virtual void PostBindPanelToData() { }

        protected void SetMetadataId(object component, int metadataId)
        {
            MetadataText.Apply(component, metadataId);
        }

        protected virtual void BeginApplyMetadata() { }

        protected virtual void EndApplyMetadata() { }
    }

    /// <summary>
    /// Shows the wait cursor until disposed.
    /// </summary>
    public sealed class WaitCursor : IDisposable
    {
        private readonly Cursor _previous = Cursor.Current;

        public WaitCursor()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = _previous;
        }
    }

    #endregion

    #region Grid

    public enum PreviewLocation
    {
        Right,
        Bottom
    }

    public class GridRenderer
    {
        public object Source { get; set; }
    }

    public class RowChangedEventArgs : EventArgs { }

    /// <summary>
    /// The grid's view: what it shows and selects.
    /// </summary>
    public class GridView
    {
        private readonly BrariVanGrid _grid;

        internal GridView(BrariVanGrid grid)
        {
            _grid = grid;
        }

        public void ClearSelection()
        {
            _grid.InnerGrid.ClearSelection();
        }
    }

    /// <summary>
    /// The inner grid: full rows, read-only; Enter and Delete are left to the grid's owner.
    /// </summary>
    public class InnerDataGridView : DataGridView
    {
        public InnerDataGridView()
        {
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            return keyData == Keys.Enter ? false : base.ProcessDialogKey(keyData);
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            return e.KeyCode == Keys.Enter ? false : base.ProcessDataGridViewKey(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Enter || base.IsInputKey(keyData);
        }
    }

    /// <summary>
    /// A grid over a table of the database (SELECT * FROM the first view's table) or over a list.
    /// </summary>
    public class BrariVanGrid : UserControl, IPersistComponentSettings
    {
        private static readonly Dictionary<string, int[]> _savedColumnWidths = new Dictionary<string, int[]>();
        private readonly InnerDataGridView _grid = new InnerDataGridView();
        private readonly List<ViewDefinition> _viewDefinitions = new List<ViewDefinition>();
        private readonly MetadataIdCollection _metadataIds = new MetadataIdCollection();
        private readonly GridRenderer _renderer = new GridRenderer();
        private Credentials _credentials;
        private DataTable _table;

        public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;

        public event EventHandler<RowChangedEventArgs> SelectedRowChanged;

        public BrariVanGrid()
        {
            ActiveView = new GridView(this);
            _grid.Dock = DockStyle.Fill;
            Controls.Add(_grid);
            _grid.SelectionChanged += delegate
            {
                if (SelectionChanged != null)
                {
                    SelectionChanged(this, new DevExpress.Data.SelectionChangedEventArgs());
                }
                if (SelectedRowChanged != null)
                {
                    SelectedRowChanged(this, new RowChangedEventArgs());
                }
            };
            _grid.DoubleClick += delegate(object sender, EventArgs e) { OnDoubleClick(e); };
            _grid.KeyUp += delegate(object sender, KeyEventArgs e) { OnKeyUp(e); };
            _grid.KeyDown += delegate(object sender, KeyEventArgs e) { OnKeyDown(e); };
            _grid.DataBindingComplete += delegate { HideHiddenFields(); };
        }

        internal InnerDataGridView InnerGrid
        {
            get { return _grid; }
        }

        #region Designer properties

        public bool AllowPreviewing { get; set; }

        public bool AllowViewManagement { get; set; }

        public bool AllowAutoRefresh { get; set; }

        public PreviewLocation PreviewPaneLocation { get; set; }

        public GridRenderer Renderer
        {
            get { return _renderer; }
        }

        public bool SaveSettings { get; set; }

        public bool ShowStatus { get; set; }

        public bool ShowAutoFilterRow { get; set; }

        public bool ShowGroupPanel { get; set; }

        public bool ShowIndicator
        {
            get { return _grid.RowHeadersVisible; }
            set { _grid.RowHeadersVisible = value; }
        }

        public bool MultiSelect
        {
            get { return _grid.MultiSelect; }
            set { _grid.MultiSelect = value; }
        }

        public string ViewKey { get; set; }

        public List<ViewDefinition> ViewDefinitions
        {
            get { return _viewDefinitions; }
        }

        public MetadataIdCollection MetadataIds
        {
            get { return _metadataIds; }
        }

        public void ConsolidateMetadataIds()
        {
            _metadataIds.Consolidate();
        }

        public override ContextMenuStrip ContextMenuStrip
        {
            get { return _grid.ContextMenuStrip; }
            set { _grid.ContextMenuStrip = value; }
        }

        #endregion

        public GridView ActiveView { get; private set; }

        private ViewDefinition View
        {
            get { return _viewDefinitions.FirstOrDefault() ?? new ViewDefinition(); }
        }

        /// <summary>
        /// Loads the first view's table.
        /// </summary>
        public void InitializeGrid(Credentials credentials)
        {
            _credentials = credentials;
            Reload();
        }

        /// <summary>
        /// Binds the list.
        /// </summary>
        public void InitializeGrid(Credentials credentials, IList list)
        {
            _credentials = credentials;
            _table = null;
            _grid.DataSource = list;
        }

        private void Reload()
        {
            DataTable fresh;
            using (DBSession session = DBSession.OpenNew(_credentials).Connect())
            {
                string sql = "SELECT * FROM " + View.TableName + (View.MaxRows > 0 ? " LIMIT " + View.MaxRows : string.Empty);
                fresh = session.Query(sql);
            }
            if (_table == null)
            {
                _table = fresh;
                _grid.DataSource = _table;
                return;
            }
            // Refreshed in place, row by row by the view's key (else its first column), so the columns and the selected row stay.
            string key = View.PrimaryKeyField ?? _table.Columns[0].ColumnName;
            Dictionary<object, DataRow> rows = _table.Rows.Cast<DataRow>().ToDictionary(r => r[key]);
            foreach (DataRow row in fresh.Rows)
            {
                DataRow old;
                if (!rows.TryGetValue(row[key], out old))
                {
                    _table.Rows.Add(row.ItemArray);
                    continue;
                }
                rows.Remove(row[key]);
                if (!old.ItemArray.SequenceEqual(row.ItemArray))
                {
                    old.ItemArray = row.ItemArray;
                }
            }
            foreach (DataRow gone in rows.Values)
            {
                _table.Rows.Remove(gone);
            }
            _grid.AutoResizeColumns();
        }

        private void HideHiddenFields()
        {
            foreach (FieldObject field in View.HiddenFields)
            {
                DataGridViewColumn column = _grid.Columns.Cast<DataGridViewColumn>()
                    .FirstOrDefault(c => string.Equals(c.DataPropertyName, field.FieldName, StringComparison.OrdinalIgnoreCase));
                if (column != null)
                {
                    column.Visible = false;
                }
            }
        }

        public int SelectedDataRowCount
        {
            get { return _grid.SelectedRows.Count; }
        }

        public bool IsDataRowActive
        {
            get { return _grid.SelectedRows.Count > 0; }
        }

        /// <summary>
        /// The selected list item (or DataRowView).
        /// </summary>
        public object SelectedRow
        {
            get { return _grid.SelectedRows.Count == 0 ? null : _grid.SelectedRows[0].DataBoundItem; }
        }

        public DataRow SelectedDataRow
        {
            get
            {
                DataRowView view = SelectedRow as DataRowView;
                return view == null ? null : view.Row;
            }
        }

        public object SelectedValue(string fieldName)
        {
            DataRow row = SelectedDataRow;
            return row == null ? null : row[fieldName];
        }

        /// <summary>
        /// Reloads the grid in place (the table, or the bound list's items).
        /// </summary>
        public void RefreshData(int[] ids)
        {
            if (_table != null)
            {
                Reload();
            }
            else
            {
                CurrencyManager manager = (CurrencyManager)BindingContext[_grid.DataSource];
                manager.Refresh();
            }
        }

        /// <summary>
        /// Removes the table rows whose primary key is one of the ids.
        /// </summary>
        public void DeleteRows(int[] ids)
        {
            string key = View.PrimaryKeyField;
            if (_table == null || key == null)
            {
                return;
            }
            foreach (DataRow row in _table.Rows.Cast<DataRow>().Where(r => ids.Contains(Convert.ToInt32(r[key]))).ToList())
            {
                _table.Rows.Remove(row);
            }
        }

        /// <summary>
        /// The View menu items of the grid.
        /// </summary>
        public ToolStripItem[] ViewMenuItems
        {
            get
            {
                ToolStripMenuItem refresh = new ToolStripMenuItem("&Refresh", null, delegate { RefreshData(null); }, Keys.F5);
                return new ToolStripItem[] { refresh };
            }
        }

        #region Settings: column widths per view key, kept while the program runs

        public string SettingsKey
        {
            get { return ViewKey; }
            set { ViewKey = value; }
        }

        public void LoadComponentSettings()
        {
            int[] widths;
            if (SaveSettings && ViewKey != null && _savedColumnWidths.TryGetValue(ViewKey, out widths))
            {
                _grid.DataBindingComplete += delegate
                {
                    for (int i = 0; i < widths.Length && i < _grid.Columns.Count; i++)
                    {
                        _grid.Columns[i].Width = widths[i];
                    }
                };
            }
        }

        public void SaveComponentSettings()
        {
            if (SaveSettings && ViewKey != null && _grid.Columns.Count > 0)
            {
                _savedColumnWidths[ViewKey] = _grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Width).ToArray();
            }
        }

        public void ResetComponentSettings()
        {
            if (ViewKey != null)
            {
                _savedColumnWidths.Remove(ViewKey);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SaveComponentSettings();
            }
            base.Dispose(disposing);
        }

        #endregion
    }

    #endregion

    #region Controls

    public class BrariVanButton : Button { }

    public class BrariVanLabel : Label { }

    /// <summary>
    /// An editing control with a caption above it and an error icon beside it.
    /// </summary>
    public abstract class BrariVanLabeledControl : UserControl
    {
        private readonly Label _label = new Label();
        private readonly ErrorProvider _errorProvider = new ErrorProvider();
        private readonly Control _editor;
        private bool _readOnly;

        protected BrariVanLabeledControl(Control editor)
        {
            _editor = editor;
            _label.Dock = DockStyle.Top;
            _label.AutoSize = true;
            _editor.Dock = DockStyle.Top;
            _editor.Margin = new Padding(0, 0, 20, 0);
            Padding = new Padding(0, 0, 20, 0);
            Controls.Add(_editor);
            Controls.Add(_label);
            _errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            DataBindings.CollectionChanged += DataBindings_CollectionChanged;
        }

        /// <summary>
        /// Mono's Binding drops the formattingEnabled argument of its constructors (the add-in's
        /// bindings all pass true), writes an empty value back as DBNull and parses no formatted
        /// number; as on .NET, a binding formats its value, writes an empty value back as null and
        /// parses a number in any style (a currency amount included).
        /// </summary>
        private static void DataBindings_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            Binding binding = e.Element as Binding;
            if (e.Action == CollectionChangeAction.Add && binding != null)
            {
                binding.FormattingEnabled = true;
                binding.DataSourceNullValue = null;
                binding.Parse += Binding_Parse;
            }
        }

        private static void Binding_Parse(object sender, ConvertEventArgs e)
        {
            decimal number;
            if (e.DesiredType == typeof(decimal) && e.Value is string && decimal.TryParse((string)e.Value, NumberStyles.Any, CultureInfo.CurrentCulture, out number))
            {
                e.Value = number;
            }
        }

        public string Caption
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public ErrorIconAlignment ErrorIconAlignment
        {
            get { return _errorProvider.GetIconAlignment(_editor); }
            set { _errorProvider.SetIconAlignment(_editor, value); }
        }

        public string FormKey { get; set; }

        public bool HasPaddingForErrorIcon { get; set; }

        /// <summary>
        /// The error shown at the control; empty for none.
        /// </summary>
        public string ErrorText
        {
            get { return _errorProvider.GetError(_editor); }
            set { _errorProvider.SetError(_editor, value); }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                ApplyReadOnly(value);
            }
        }

        protected abstract void ApplyReadOnly(bool readOnly);
    }

    public class BrariVanLabeledTextBox : BrariVanLabeledControl
    {
        private readonly TextBox _textBox;

        public BrariVanLabeledTextBox() : this(new TextBox()) { }

        protected BrariVanLabeledTextBox(TextBox textBox) : base(textBox)
        {
            _textBox = textBox;
            _textBox.TextChanged += delegate { OnTextChanged(EventArgs.Empty); };
        }

        protected TextBox TextBox
        {
            get { return _textBox; }
        }

        [Browsable(true)]
        [Bindable(true)]
        public override string Text
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value; }
        }

        protected override void ApplyReadOnly(bool readOnly)
        {
            _textBox.ReadOnly = readOnly;
        }
    }

    public class BrariVanLabeledMemo : BrariVanLabeledTextBox
    {
        public BrariVanLabeledMemo() : base(new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Height = 60 }) { }

        public bool AcceptsReturn
        {
            get { return TextBox.AcceptsReturn; }
            set { TextBox.AcceptsReturn = value; }
        }
    }

    /// <summary>
    /// A combo box over a list, with an empty item (NullListItem) at its top that stands for null.
    /// </summary>
    public class BrariVanLabeledComboBox : BrariVanLabeledControl
    {
        private readonly ComboBox _comboBox;
        private readonly object _nullListItem = new NullItem();
        private object _dataSource;

        public event EventHandler SelectedItemChanged;

        public BrariVanLabeledComboBox() : this(new ComboBox()) { }

        private BrariVanLabeledComboBox(ComboBox comboBox) : base(comboBox)
        {
            _comboBox = comboBox;
            _comboBox.Format += delegate(object sender, ListControlConvertEventArgs e)
            {
                if (e.ListItem == _nullListItem)
                {
                    e.Value = string.Empty;
                }
            };
            _comboBox.SelectedIndexChanged += delegate
            {
                if (SelectedItemChanged != null)
                {
                    SelectedItemChanged(this, EventArgs.Empty);
                }
            };
        }

        private sealed class NullItem
        {
            public override string ToString()
            {
                return string.Empty;
            }
        }

        public object NullListItem
        {
            get { return _nullListItem; }
        }

        public string DisplayMember
        {
            get { return _comboBox.DisplayMember; }
            set { _comboBox.DisplayMember = value; }
        }

        public string ValueMember { get; set; }

        public ComboBoxStyle DropDownStyle
        {
            get { return _comboBox.DropDownStyle; }
            set { _comboBox.DropDownStyle = value; }
        }

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                IBindingList old = _dataSource as IBindingList;
                if (old != null)
                {
                    old.ListChanged -= DataSource_ListChanged;
                }
                _dataSource = value;
                IBindingList list = value as IBindingList;
                if (list != null)
                {
                    list.ListChanged += DataSource_ListChanged;
                }
                FillItems();
            }
        }

        private void DataSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            FillItems();
        }

        private void FillItems()
        {
            object selected = SelectedItem;
            _comboBox.Items.Clear();
            _comboBox.Items.Add(_nullListItem);
            IEnumerable items = _dataSource as IEnumerable;
            if (items != null)
            {
                foreach (object item in items)
                {
                    _comboBox.Items.Add(item);
                }
            }
            SelectedItem = selected;
        }

        /// <summary>
        /// The chosen item; null while the empty item is chosen.
        /// </summary>
        [Bindable(true)]
        public object SelectedItem
        {
            get
            {
                object item = _comboBox.SelectedItem;
                return item == _nullListItem ? null : item;
            }
            set
            {
                int index = 0;
                for (int i = 1; i < _comboBox.Items.Count; i++)
                {
                    if (Equals(_comboBox.Items[i], value))
                    {
                        index = i;
                        break;
                    }
                }
                _comboBox.SelectedIndex = _comboBox.Items.Count == 0 ? -1 : index;
            }
        }

        protected override void ApplyReadOnly(bool readOnly)
        {
            _comboBox.Enabled = !readOnly;
        }
    }

    public class BrariVanLabeledDateTimePicker : BrariVanLabeledControl
    {
        private readonly DateTimePicker _picker;

        public event EventHandler EditValueChanged;

        public BrariVanLabeledDateTimePicker() : this(new DateTimePicker()) { }

        private BrariVanLabeledDateTimePicker(DateTimePicker picker) : base(picker)
        {
            _picker = picker;
            _picker.Format = DateTimePickerFormat.Custom;
            _picker.ValueChanged += delegate
            {
                if (EditValueChanged != null)
                {
                    EditValueChanged(this, EventArgs.Empty);
                }
            };
        }

        [Bindable(true)]
        public object EditValue
        {
            get { return _picker.Value; }
            set { DateTime = value is DateTime ? (DateTime)value : DateTime.Today; }
        }

        public DateTime DateTime
        {
            get { return _picker.Value; }
            set { _picker.Value = value < _picker.MinDate ? _picker.MinDate : value > _picker.MaxDate ? _picker.MaxDate : value; }
        }

        /// <summary>
        /// A standard date format ("g", "d", ...) or a custom one.
        /// </summary>
        public string DisplayFormatString
        {
            get { return _picker.CustomFormat; }
            set
            {
                DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
                _picker.CustomFormat = value == "g" ? format.ShortDatePattern + " " + format.ShortTimePattern
                    : value == "d" ? format.ShortDatePattern : value;
            }
        }

        public string EditFormatString { get; set; }

        public string EditMask { get; set; }

        protected override void ApplyReadOnly(bool readOnly)
        {
            _picker.Enabled = !readOnly;
        }
    }

    /// <summary>
    /// OK, Cancel and Help buttons at the bottom of a dialog.
    /// </summary>
    public class DialogButtonBar : UserControl
    {
        private readonly FlowLayoutPanel _panel = new FlowLayoutPanel();
        private readonly Button _acceptButton = new Button { Name = "acceptButton", Text = "OK" };
        private readonly Button _cancelButton = new Button { Name = "cancelButton", Text = "Cancel" };
        private readonly Button _helpButton = new Button { Name = "helpButton", Text = "Help" };
        private readonly MetadataIdCollection _metadataIds = new MetadataIdCollection();

        public event EventHandler AcceptButtonClick;

        public event EventHandler CancelButtonClick;

        public event EventHandler HelpButtonClick;

        public DialogButtonBar()
        {
            _panel.FlowDirection = FlowDirection.RightToLeft;
            _panel.Dock = DockStyle.Fill;
            _panel.AutoSize = true;
            _panel.Controls.AddRange(new Control[] { _helpButton, _cancelButton, _acceptButton });
            Controls.Add(_panel);
            _acceptButton.Click += delegate(object sender, EventArgs e) { if (AcceptButtonClick != null) AcceptButtonClick(this, e); };
            _cancelButton.Click += delegate(object sender, EventArgs e) { if (CancelButtonClick != null) CancelButtonClick(this, e); };
            _helpButton.Click += delegate(object sender, EventArgs e) { if (HelpButtonClick != null) HelpButtonClick(this, e); };
        }

        public Button AcceptButton
        {
            get { return _acceptButton; }
        }

        public DialogResult CancelResult
        {
            get { return _cancelButton.DialogResult; }
            set { _cancelButton.DialogResult = value; }
        }

        /// <summary>
        /// Makes OK and Cancel the form's accept and cancel buttons.
        /// </summary>
        public bool FormDefaultButtons { get; set; }

        public MetadataIdCollection MetadataIds
        {
            get { return _metadataIds; }
        }

        public void ConsolidateMetadataIds()
        {
            _metadataIds.Consolidate();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            Form form = FindForm();
            if (FormDefaultButtons && form != null)
            {
                form.AcceptButton = _acceptButton;
                form.CancelButton = _cancelButton;
            }
        }
    }

    /// <summary>
    /// Keeps the tab order of a table layout; a designer holder.
    /// </summary>
    public class TableLayoutOrganizer : Component
    {
        public TableLayoutOrganizer(IContainer container)
        {
            container.Add(this);
        }

        public bool IsSettingTabIndexes { get; set; }
    }

    #endregion

    #region Validation

    public enum ControlValidationStatus
    {
        Valid,
        Warning,
        Error
    }

    public class ValidatingCancelEventArgs : EventArgs
    {
        public ControlValidationStatus ValidationStatus { get; set; }
    }

    /// <summary>
    /// A check of one control whose failure shows a METADATA message at the control.
    /// </summary>
    public class CustomValidator
    {
        public delegate void ValidatingEventHandler(object sender, ValidatingCancelEventArgs e);

        internal CustomValidator(Control control, int messageId, ValidatingEventHandler handler)
        {
            Control = control;
            MessageId = messageId;
            Handler = handler;
        }

        internal Control Control { get; private set; }

        internal int MessageId { get; private set; }

        internal ValidatingEventHandler Handler { get; private set; }
    }

    /// <summary>
    /// The custom validators of each form.
    /// </summary>
    public static class ValidatorManager
    {
        private static readonly ConditionalWeakTable<Form, List<CustomValidator>> _validators = new ConditionalWeakTable<Form, List<CustomValidator>>();

        public static void RegisterCustomValidator(Form form, Control control, int messageId, CustomValidator.ValidatingEventHandler handler)
        {
            _validators.GetOrCreateValue(form).Add(new CustomValidator(control, messageId, handler));
        }

        /// <summary>
        /// Runs the form's validators; an Error shows the message at its control. False when any failed.
        /// </summary>
        public static bool Validate(Form form)
        {
            bool valid = true;
            foreach (CustomValidator validator in _validators.GetOrCreateValue(form))
            {
                ValidatingCancelEventArgs e = new ValidatingCancelEventArgs();
                validator.Handler(validator.Control, e);
                bool failed = e.ValidationStatus == ControlValidationStatus.Error;
                BrariVanLabeledControl labeled = validator.Control as BrariVanLabeledControl;
                if (labeled != null)
                {
                    labeled.ErrorText = failed ? TDE.Localizer[validator.MessageId] : string.Empty;
                }
                valid &= !failed;
            }
            return valid;
        }
    }

    #endregion
}
