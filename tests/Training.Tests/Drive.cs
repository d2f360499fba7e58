using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Application.TechnicianClient.AddIn.Training;
using BrariVan.Core.BOM.Training;
using BrariVan.Core.DataAccess;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.TechnicianClient.AddIn.Administration;

namespace Training.Tests
{
    /// <summary>
    /// Drives forms as a user would: finds grids, rows, tool strip items and labeled boxes.
    /// </summary>
    internal static class Drive
    {
        public static IEnumerable<Control> All(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        public static DataGridView Grid(Control root)
        {
            return All(root).OfType<DataGridView>().Single();
        }

        public static IEnumerable<string> Column(DataGridView grid, string column)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value));
        }

        /// <summary>
        /// Selects the row whose column shows the value, as a click on it does.
        /// </summary>
        public static void Select(DataGridView grid, string column, object value)
        {
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells[column].Value) == Convert.ToString(value));
            grid.ClearSelection();
            grid.CurrentCell = row.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            row.Selected = true;
        }

        public static ToolStripItem Item(Control root, string name)
        {
            return All(root).OfType<ToolStrip>().SelectMany(s => Items(s.Items)).Single(i => i.Name == name);
        }

        /// <summary>
        /// Clicks the tool strip or menu item, which must be enabled.
        /// </summary>
        public static void Press(Control root, string name)
        {
            ToolStripItem item = Item(root, name);
            Xunit.Assert.True(item.Enabled, name + " is disabled");
            item.PerformClick();
        }

        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            return items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripDropDownItem ? Items(((ToolStripDropDownItem)i).DropDownItems) : Enumerable.Empty<ToolStripItem>()));
        }

        public static void Click(Control root, string button)
        {
            Host.Find<Button>(root, button).PerformClick();
        }

        public static BrariVanLabeledTextBox Box(Control root, string name)
        {
            return Host.Find<BrariVanLabeledTextBox>(root, name);
        }

        /// <summary>
        /// Answers the next message box of that caption; the result tells whether it was shown.
        /// </summary>
        public static Func<bool> Expect(string caption, DialogResult answer = DialogResult.OK)
        {
            bool shown = false;
            Host.When(f => f.GetType().Name == "MessageBoxForm" && f.Text == caption, f => { shown = true; f.DialogResult = answer; });
            return () => shown;
        }

        public static TrainingCourse Course(int id)
        {
            using (DBSession session = DBSession.OpenNew(TDE.Credentials).Connect())
            {
                return TrainingAddIn.Instance.TrainingModule.Service.GetTrainingCourse(session, id);
            }
        }

        /// <summary>
        /// Opens the administration console at that panel.
        /// </summary>
        public static void OpenConsole(string panelName)
        {
            DisplayAdministrationConsole command = (DisplayAdministrationConsole)AdministrationAddIn.Instance.AdministrationModule.Commands["DisplayAdministrationConsole"];
            command.PanelToOpenName = panelName;
            command.Execute(null);
        }

        /// <summary>
        /// Removes the courses (ids 100-199 or names starting "B ") and enrollments these tests made.
        /// </summary>
        public static void Clean()
        {
            const string courses = "SELECT Id FROM COURSE WHERE Id BETWEEN 100 AND 199 OR Name LIKE 'B %'";
            Host.Sql("DELETE FROM TRAIHIST WHERE Id BETWEEN 100 AND 199 OR CourseId IN (" + courses + ")");
            Host.Sql("DELETE FROM COURSE WHERE Id IN (" + courses + ")");
        }

        public static object Value(string sql, params object[] values)
        {
            System.Data.DataTable table = Host.Sql(sql, values);
            return table.Rows.Count == 0 ? null : table.Rows[0][0];
        }
    }
}
