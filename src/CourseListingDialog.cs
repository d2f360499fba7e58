/*
 * Shows training courses in a grid and hands back the course the user picks or creates through
 * Course. Binding initializes the grid with TDE.Credentials and links the NewCourse and OpenCourse
 * commands to the New and accept buttons. The accept button stays enabled only while a data row is
 * active. Accepting or double-clicking loads the selected course on a new session, while New runs
 * the NewCourse command. Each path sets DialogResult to OK on success and rethrows failures as
 * ApplicationErrorException with its own error code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Application.TechnicianClient.AddIn.Training;
using BrariVan.Business.Training;
using BrariVan.Core.BOM.Training;
using BrariVan.Core.DataAccess;
using BrariVan.Framework.ErrorHandling;

namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
	public class CourseListingDialog : BrariVanDialog
	{
		/// <summary>
		/// Must match the hidden key field "Id" that InitializeComponent defines for the grid's
		/// view.
		/// </summary>
		private const string CourseIdFieldName = "Id";
		/// <summary>
		/// Stays null until a select or create path succeeds, so callers should read Course only
		/// after an OK result.
		/// </summary>
		private TrainingCourse m_course;
		private DBSession m_dbSession;
		private CommandObserverCollection m_commandObservers;
		private NewCourseCommand m_newCourseCommand;
		private OpenCourseCommand m_openCourseCommand;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private BrariVan.Application.Framework.WinForms.BrariVanGrid courseGrid;
		private BrariVan.Application.Framework.WinForms.BrariVanButton newButton;
		private BrariVan.Application.Framework.WinForms.DialogButtonBar courseButtonBar;
		private BrariVan.Application.Framework.WinForms.BrariVanLabel dialogText;

		public TrainingCourse Course
		{
			get { return m_course; }
		}

		public CourseListingDialog()
		{
			InitializeComponent();
		}

		public CourseListingDialog(IEditableObject editableObject, DBSession dbSession)
		{
			InitializeComponent();

			m_dbSession = dbSession;
		}
		protected override void BindFormToData()
		{
			base.BindFormToData();

			// The grid is initialized before the commands are bound to the buttons.
			courseGrid.InitializeGrid(TDE.Credentials);

			SetupCommands();
		}

		protected override void PostBindFormToData()
		{
			base.PostBindFormToData();

			// Sets the first state after binding, so accept starts disabled when no row is active.
			courseButtonBar.AcceptButton.Enabled = courseGrid.IsDataRowActive;
		}

		private void courseButtonBar_SelectButtonClick(object sender, EventArgs args)
		{
			SelectCourseAndClose();
		}

		private void courseButtonBar_CancelButtonClick(object sender, EventArgs args)
		{
			CancelAndClose();
		}

		private void courseButtonBar_HelpButtonClick(object sender, EventArgs args)
		{
			Help();
		}

		private void courseGrid_DoubleClick(object sender, EventArgs e)
		{
			SelectCourseAndClose();
		}

		private void courseGrid_SelectedRowChanged(object sender, RowChangedEventArgs e)
		{
			courseButtonBar.AcceptButton.Enabled = courseGrid.IsDataRowActive;
		}

		private void newButton_Click(object sender, EventArgs e)
		{
			CreateNewTrainingCourseSelectAndClose();
		}

		protected void SelectCourseAndClose()
		{
			// A double-click also reaches this method, so both checks guard it; if either fails,
			// nothing happens and the dialog stays open.
			if (courseButtonBar.AcceptButton.Enabled && courseGrid.IsDataRowActive)
			{
				DBSession dbSession = DBSession.OpenNew( TDE.Credentials );

				try
				{
					// The cast assumes the Id column holds an int; any other type throws and is
					// wrapped below.
					int selectedCourseId = ( int ) courseGrid.SelectedValue( CourseIdFieldName );
					TrainingAddIn addin = ( TrainingAddIn ) TDE.AddIns[ TrainingAddIn.Key ];

					// Connect's result replaces dbSession, so the finally block closes the
					// connected session and not the one from OpenNew.
					using ( dbSession = dbSession.Connect() )
					{
						m_course = addin.TrainingModule.Service.GetTrainingCourse( dbSession, selectedCourseId );
					}

					// Setting DialogResult on a modal form closes it, so it is set only after the
					// course has loaded.
					DialogResult = DialogResult.OK;
				}
				catch ( Exception exception )
				{
					throw new ApplicationErrorException( exception, TrainingModuleErrorCode.SelectCourse, new object[ 0 ] );
				}
				finally
				{
					dbSession.Close();
				}
			}
		}

		private void CreateNewTrainingCourseSelectAndClose()
		{
			DBSession dbSession = DBSession.OpenNew(TDE.Credentials);

			try
			{
				using (DBSession repositoryDbSession = dbSession.Connect())
				{
					CommandExecutionEventArgs args = new CommandExecutionEventArgs(m_newCourseCommand.Name);

					// Set the DBSession object for the command to use.
					m_newCourseCommand.DbSession = dbSession;
					m_newCourseCommand.Execute(this, args);

					// If the command cancels, m_course is left unchanged and the dialog stays
					// open.
					if (!args.Cancel)
					{
						m_course = (TrainingCourse)m_newCourseCommand.NewEntity;
						DialogResult = DialogResult.OK;
					}
				}
			}
			catch (Exception exception)
			{
				throw new ApplicationErrorException(exception, TrainingModuleErrorCode.NewCourse, new object[0]);
				
			}
			finally
			{
				dbSession.Close();
			}
		}
		private void SetupCommands()
		{
			// A new collection is created on every binding, and each add pairs a command with the
			// control that reflects its state.
			m_commandObservers = new CommandObserverCollection();

			m_newCourseCommand = (NewCourseCommand)TrainingAddIn.Instance.TrainingModule.Commands["NewCourse"];
			m_commandObservers.Add(m_newCourseCommand, newButton);

			m_openCourseCommand = (OpenCourseCommand)TrainingAddIn.Instance.TrainingModule.Commands["OpenCourse"];
			m_commandObservers.Add(m_openCourseCommand, courseButtonBar.AcceptButton);
		}

		


		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			BrariVan.Application.Framework.WinForms.MetadataContainer metadataContainer1 = new BrariVan.Application.Framework.WinForms.MetadataContainer();
			BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer1 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
			BrariVan.Application.Framework.WinForms.ViewDefinition viewDefinition1 = new BrariVan.Application.Framework.WinForms.ViewDefinition();
			BrariVan.Application.Framework.WinForms.FieldObject fieldObject1 = new BrariVan.Application.Framework.WinForms.FieldObject();
			BrariVan.Application.Framework.WinForms.FieldObject fieldObject2 = new BrariVan.Application.Framework.WinForms.FieldObject();
			BrariVan.Application.Framework.WinForms.MetadataLeaf metadataLeaf1 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
			BrariVan.Application.Framework.WinForms.MetadataLeaf metadataLeaf2 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
			BrariVan.Application.Framework.WinForms.MetadataLeaf metadataLeaf3 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
			BrariVan.Application.Framework.WinForms.MetadataContainer metadataContainer2 = new BrariVan.Application.Framework.WinForms.MetadataContainer();
			BrariVan.Application.Framework.WinForms.MetadataLeaf metadataLeaf4 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
			BrariVan.Application.Framework.WinForms.MetadataLeaf metadataLeaf5 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
			BrariVan.Application.Framework.WinForms.MetadataContainer metadataContainer3 = new BrariVan.Application.Framework.WinForms.MetadataContainer();
			this.courseGrid = new BrariVan.Application.Framework.WinForms.BrariVanGrid();
			this.newButton = new BrariVan.Application.Framework.WinForms.BrariVanButton();
			this.dialogText = new BrariVan.Application.Framework.WinForms.BrariVanLabel();
			this.courseButtonBar = new BrariVan.Application.Framework.WinForms.DialogButtonBar();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// courseGrid
			// 
			this.courseGrid.AllowPreviewing = false;
			this.courseGrid.AllowViewManagement = false;
			this.courseGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.courseGrid.Location = new System.Drawing.Point(0, 20);
			this.courseGrid.Margin = new System.Windows.Forms.Padding(0);
			metadataContainer1.ComponentName = "internalMenuStrip";
			metadataLinkableContainer1.ComponentName = null;
			metadataLinkableContainer1.Id = -1;
			metadataContainer1.MetadataIds.Add(metadataLinkableContainer1);
			this.courseGrid.MetadataIds.Add(metadataContainer1);
			this.courseGrid.MultiSelect = false;
			this.courseGrid.Name = "courseGrid";
			this.courseGrid.Renderer.Source = null;
			this.courseGrid.SaveSettings = true;
			this.courseGrid.ShowAutoFilterRow = false;
			this.courseGrid.ShowGroupPanel = false;
			this.courseGrid.ShowIndicator = false;
			this.courseGrid.Size = new System.Drawing.Size(636, 317);
			this.courseGrid.TabIndex = 0;
			fieldObject1.FieldName = "Id";
			viewDefinition1.HiddenFields.Add(fieldObject1);
			fieldObject2.FieldName = "Id";
			viewDefinition1.KeyFields.Add(fieldObject2);
			viewDefinition1.TableName = "COURSE";
			this.courseGrid.ViewDefinitions.Add(viewDefinition1);
			this.courseGrid.ViewKey = "CourseListingDialog.CourseGrid";
			this.courseGrid.DoubleClick += new System.EventHandler(this.courseGrid_DoubleClick);
			this.courseGrid.SelectedRowChanged += new System.EventHandler<BrariVan.Application.Framework.WinForms.RowChangedEventArgs>(this.courseGrid_SelectedRowChanged);
			this.courseGrid.ConsolidateMetadataIds();
			// 
			// newButton
			// 
			this.newButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.newButton.Location = new System.Drawing.Point(561, 357);
			this.newButton.Margin = new System.Windows.Forms.Padding(0, 20, 0, 0);
			this.newButton.Name = "newButton";
			this.newButton.Size = new System.Drawing.Size(75, 23);
			this.newButton.TabIndex = 1;
			this.newButton.Text = "New";
			this.newButton.UseVisualStyleBackColor = true;
			this.newButton.Click += new System.EventHandler(this.newButton_Click);
			// 
			// dialogText
			// 
			this.dialogText.AutoSize = true;
			this.dialogText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dialogText.Location = new System.Drawing.Point(0, 0);
			this.dialogText.Margin = new System.Windows.Forms.Padding(0);
			this.dialogText.Name = "dialogText";
			this.dialogText.Size = new System.Drawing.Size(636, 20);
			this.dialogText.TabIndex = 2;
			this.dialogText.Text = "Select the Course to associate with the User*";
			// 
			// courseButtonBar
			// 
			this.courseButtonBar.AutoSize = true;
			this.courseButtonBar.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.courseButtonBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.courseButtonBar.FormDefaultButtons = true;
			this.courseButtonBar.Location = new System.Drawing.Point(10, 390);
			this.courseButtonBar.Margin = new System.Windows.Forms.Padding(0);
			metadataLeaf1.ComponentName = "helpButton";
			metadataLeaf1.Id = 3452;
			metadataLeaf2.ComponentName = "cancelButton";
			metadataLeaf2.Id = 3454;
			metadataLeaf3.ComponentName = "acceptButton";
			metadataLeaf3.Id = 3453;
			this.courseButtonBar.MetadataIds.Add(metadataLeaf1);
			this.courseButtonBar.MetadataIds.Add(metadataLeaf2);
			this.courseButtonBar.MetadataIds.Add(metadataLeaf3);
			this.courseButtonBar.MinimumSize = new System.Drawing.Size(300, 23);
			this.courseButtonBar.Name = "courseButtonBar";
			this.courseButtonBar.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
			this.courseButtonBar.Size = new System.Drawing.Size(636, 43);
			this.courseButtonBar.TabIndex = 1;
			this.courseButtonBar.CancelButtonClick += new System.EventHandler(this.courseButtonBar_CancelButtonClick);
			this.courseButtonBar.AcceptButtonClick += new System.EventHandler(this.courseButtonBar_SelectButtonClick);
			this.courseButtonBar.HelpButtonClick += new System.EventHandler(this.courseButtonBar_HelpButtonClick);
			this.courseButtonBar.ConsolidateMetadataIds();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.courseGrid, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.newButton, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.dialogText, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 10);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(636, 380);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// CourseListingDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(656, 443);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.courseButtonBar);
			this.FormMetadataId = 3449;
			this.HelpContextId = 8000;
			metadataContainer2.ComponentName = "BrariVanGrid";
			metadataContainer2.MetadataIds.Add(metadataContainer1);
			metadataContainer2.ThisComponent = this.courseGrid;
			metadataLeaf4.ComponentName = "newButton";
			metadataLeaf4.Id = 3451;
			metadataLeaf4.ThisComponent = this.newButton;
			metadataLeaf5.ComponentName = "dialogText";
			metadataLeaf5.Id = 3449;
			metadataLeaf5.ThisComponent = this.dialogText;
			metadataContainer3.ComponentName = "DialogButtonBar";
			metadataContainer3.MetadataIds.Add(metadataLeaf1);
			metadataContainer3.MetadataIds.Add(metadataLeaf2);
			metadataContainer3.MetadataIds.Add(metadataLeaf3);
			metadataContainer3.ThisComponent = this.courseButtonBar;
			this.MetadataIds.Add(metadataContainer2);
			this.MetadataIds.Add(metadataLeaf4);
			this.MetadataIds.Add(metadataLeaf5);
			this.MetadataIds.Add(metadataContainer3);
			this.MinimumSize = new System.Drawing.Size(500, 400);
			this.Name = "CourseListingDialog";
			this.Padding = new System.Windows.Forms.Padding(10);
			this.Text = "CourseListingDialog";
			((System.Configuration.IPersistComponentSettings)(this.courseGrid)).LoadComponentSettings();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
