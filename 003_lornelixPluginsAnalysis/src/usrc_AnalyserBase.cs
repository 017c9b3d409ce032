/*
 * A Windows Forms container that keeps one tab per query for a single analyser type, with a
 * toolbar to add, load, save, remove and rename queries and to show help. The analyser type is
 * given as a full type name and created by reflection from the executing assembly: one default
 * instance supplies the display name and help page, and CreateQuery makes a fresh instance for
 * each new tab. Saved queries are AnalysisInputList objects written as SOAP, and are read back
 * through QueryFileBinder. The parent locks the control through EnableDisplayButtons, which sets
 * _locked so tabcQueries_Selecting cancels tab switches, while CheckDisplayStatus ties Save,
 * Remove and Rename to whether any tab exists.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Soap;

using Serilog;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// This is the container user control that holds multiple UI
	///		queries for an Analyser.
	/// </summary>
	public class usrc_AnalyserBase : UserControl
	{
		/// <summary>
		/// Logger scoped to this control; exceptions from the toolbar commands are written here
		/// rather than rethrown.
		/// </summary>
		readonly ILogger _logger = Log.ForContext<usrc_AnalyserBase>();

		// Set to true while the display buttons are disabled; prevents switching
		//	between query tabs.
		private bool _locked;

		#region Controls
		private ToolBar tlbrQueryCommands;
		private TabControl tabcQueries;
		private ImageList imglToolbarImages;
		private System.ComponentModel.IContainer components;
		private ImageList imglToolbarIcons;
		private ToolBarButton tlbbHelp;
		private ToolBarButton tlbbNewQuery;
		private ToolBarButton tlbbLoadQuery;
		private ToolBarButton tlbbSaveQuery;
		private ToolBarButton tlbbDeleteQuery;
		private ToolBarButton tlbbRenameQuery;
		#endregion Controls

		/// <summary>
		/// Parent analysis interface; used only to show the help page.
		/// </summary>
		private AnalysisInterface _aiInterface;

		// Parameter that tells us which analyser we are running.
		private string _sAnalyserFullTypeName;
		/// <summary>
		/// Created once in Initialise; its Name builds default query names and is matched against a
		/// loaded file's sAnalyserType, and its usrcWelcome is the help page.
		/// </summary>
		private Analyser _aDefault;

		public usrc_AnalyserBase( AnalysisInterface parent, string analyserName )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Subscribed after InitializeComponent because tabcQueries does not exist before that
			// call.
			tabcQueries.Selecting += new TabControlCancelEventHandler( tabcQueries_Selecting );

			// Data members.
			_aiInterface = parent;
			_sAnalyserFullTypeName = analyserName;

			// Needs _sAnalyserFullTypeName set first, since Initialise creates the default
			// analyser from it.
			Initialise();
		}
		
		private void InitializeComponent()
		{
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(usrc_AnalyserBase));
         this.tlbrQueryCommands = new System.Windows.Forms.ToolBar();
         this.tlbbNewQuery = new System.Windows.Forms.ToolBarButton();
         this.tlbbLoadQuery = new System.Windows.Forms.ToolBarButton();
         this.tlbbSaveQuery = new System.Windows.Forms.ToolBarButton();
         this.tlbbDeleteQuery = new System.Windows.Forms.ToolBarButton();
         this.tlbbRenameQuery = new System.Windows.Forms.ToolBarButton();
         this.tlbbHelp = new System.Windows.Forms.ToolBarButton();
         this.imglToolbarIcons = new System.Windows.Forms.ImageList(this.components);
         this.imglToolbarImages = new System.Windows.Forms.ImageList(this.components);
         this.tabcQueries = new System.Windows.Forms.TabControl();
         this.SuspendLayout();
         // 
         // tlbrQueryCommands
         // 
         this.tlbrQueryCommands.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tlbbNewQuery,
            this.tlbbLoadQuery,
            this.tlbbSaveQuery,
            this.tlbbDeleteQuery,
            this.tlbbRenameQuery,
            this.tlbbHelp});
         this.tlbrQueryCommands.Divider = false;
         this.tlbrQueryCommands.DropDownArrows = true;
         this.tlbrQueryCommands.ImageList = this.imglToolbarIcons;
         this.tlbrQueryCommands.Location = new System.Drawing.Point(0, 0);
         this.tlbrQueryCommands.Name = "tlbrQueryCommands";
         this.tlbrQueryCommands.ShowToolTips = true;
         this.tlbrQueryCommands.Size = new System.Drawing.Size(832, 42);
         this.tlbrQueryCommands.TabIndex = 11;
         this.tlbrQueryCommands.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tlbrQueryCommands_ButtonClick);
         // 
         // tlbbNewQuery
         // 
         this.tlbbNewQuery.ImageIndex = 0;
         this.tlbbNewQuery.Name = "tlbbNewQuery";
         this.tlbbNewQuery.Text = "New Query";
         this.tlbbNewQuery.ToolTipText = "Add a new query to this page.";
         // 
         // tlbbLoadQuery
         // 
         this.tlbbLoadQuery.ImageIndex = 1;
         this.tlbbLoadQuery.Name = "tlbbLoadQuery";
         this.tlbbLoadQuery.Text = "Load Query";
         this.tlbbLoadQuery.ToolTipText = "Load a query from a previously saved file.";
         // 
         // tlbbSaveQuery
         // 
         this.tlbbSaveQuery.ImageIndex = 2;
         this.tlbbSaveQuery.Name = "tlbbSaveQuery";
         this.tlbbSaveQuery.Text = "Save Query";
         this.tlbbSaveQuery.ToolTipText = "Save the currently selected query to file.";
         // 
         // tlbbDeleteQuery
         // 
         this.tlbbDeleteQuery.ImageIndex = 3;
         this.tlbbDeleteQuery.Name = "tlbbDeleteQuery";
         this.tlbbDeleteQuery.Text = "Remove Query";
         this.tlbbDeleteQuery.ToolTipText = "Remove the currently selected query.";
         // 
         // tlbbRenameQuery
         // 
         this.tlbbRenameQuery.ImageIndex = 4;
         this.tlbbRenameQuery.Name = "tlbbRenameQuery";
         this.tlbbRenameQuery.Text = "Rename Query";
         this.tlbbRenameQuery.ToolTipText = "Rename the currently selected Query.";
         // 
         // tlbbHelp
         // 
         this.tlbbHelp.ImageIndex = 5;
         this.tlbbHelp.Name = "tlbbHelp";
         this.tlbbHelp.Text = "Help";
         this.tlbbHelp.ToolTipText = "Help on the Analysis tab.";
         // 
         // imglToolbarIcons
         // 
         this.imglToolbarIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglToolbarIcons.ImageStream")));
         this.imglToolbarIcons.TransparentColor = System.Drawing.Color.Transparent;
         this.imglToolbarIcons.Images.SetKeyName(0, "");
         this.imglToolbarIcons.Images.SetKeyName(1, "");
         this.imglToolbarIcons.Images.SetKeyName(2, "");
         this.imglToolbarIcons.Images.SetKeyName(3, "");
         this.imglToolbarIcons.Images.SetKeyName(4, "");
         this.imglToolbarIcons.Images.SetKeyName(5, "");
         // 
         // imglToolbarImages
         // 
         this.imglToolbarImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglToolbarImages.ImageStream")));
         this.imglToolbarImages.TransparentColor = System.Drawing.Color.Transparent;
         this.imglToolbarImages.Images.SetKeyName(0, "");
         this.imglToolbarImages.Images.SetKeyName(1, "");
         this.imglToolbarImages.Images.SetKeyName(2, "");
         this.imglToolbarImages.Images.SetKeyName(3, "");
         this.imglToolbarImages.Images.SetKeyName(4, "");
         this.imglToolbarImages.Images.SetKeyName(5, "");
         // 
         // tabcQueries
         // 
         this.tabcQueries.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tabcQueries.Location = new System.Drawing.Point(0, 42);
         this.tabcQueries.Name = "tabcQueries";
         this.tabcQueries.SelectedIndex = 0;
         this.tabcQueries.Size = new System.Drawing.Size(832, 326);
         this.tabcQueries.TabIndex = 12;
         // 
         // usrc_AnalyserBase
         // 
         this.Controls.Add(this.tabcQueries);
         this.Controls.Add(this.tlbrQueryCommands);
         this.Name = "usrc_AnalyserBase";
         this.Size = new System.Drawing.Size(832, 368);
         this.ResumeLayout(false);
         this.PerformLayout();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void Initialise()
		{
			// Create an instance of the interface for this analyser.
			Assembly a = Assembly.GetExecutingAssembly();
			// The type must be in this assembly and have a public parameterless constructor;
			// Assembly.CreateInstance returns null if no type has that name.
			_aDefault = (Analyser)a.CreateInstance( _sAnalyserFullTypeName );
		
			// No tabs exist yet, so this disables Save, Remove and Rename and hides the tab
			// control.
			CheckDisplayStatus();
		}

		/// <summary>
		/// Counts every click on New Query, including ones cancelled in the name dialog, so after
		/// one cancel the next default name starts "Query 2".
		/// </summary>
		private int _iQueryNumber = 1;
		#region Button Handlers
		private void tlbrQueryCommands_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			try
			{
				// New Query
				if( e.Button == tlbbNewQuery )
				{
					int iQueryNumber = _iQueryNumber++;

					// Work out the default name for this query.
					frm_NameInput frmNameInput = new frm_NameInput( "Please enter a name for this New Query. This name will be displayed on the tab that contains this Query." );
					// For example, the first query of an analyser named Sales defaults to "Query 1
					// - Sales".
					frmNameInput.sName = string.Format( "Query {0} - {1}", iQueryNumber, _aDefault.Name );

					if( frmNameInput.ShowDialog() == DialogResult.OK )
					{
						tabp_AnalyserSheet tabpAnalyserSheet = CreateQuery( frmNameInput.sName );
						if( tabpAnalyserSheet != null )
						{
							tabcQueries.SelectedTab = tabpAnalyserSheet;
						}
					}

					CheckDisplayStatus();
				}

					// Load Query
				else if( e.Button == tlbbLoadQuery )
				{
					OpenFileDialog ofdOpenDialog = new OpenFileDialog();
					ofdOpenDialog.Filter = "pelriTro query files (*.dsd)|*.dsd|All files (*.*)|*.*";

					if( ofdOpenDialog.ShowDialog( this ) == DialogResult.OK )
					{
						FileInfo fiInfo = new FileInfo( ofdOpenDialog.FileName );

						frm_NameInput frmNameInput = new frm_NameInput( "Your saved query has the following name. You can edit this name if you wish. Click OK when you are finished." );
						// The file name minus its extension is the suggested tab name, so
						// "March.dsd" suggests "March".
						string sName = fiInfo.Name;
						sName = Path.GetFileNameWithoutExtension( sName );
						frmNameInput.sName = sName;
						
						if( frmNameInput.ShowDialog( this ) == DialogResult.OK )
						{
							// Get the name the user entered.
							sName = frmNameInput.sName;

							// Create a new query with this name.
							tabp_AnalyserSheet tabpAnalyserSheet = CreateQuery( sName );
							// The tab is added before the file is read, so a type mismatch has to
							// remove it again.
							if( tabpAnalyserSheet != null )
							{
								// Load data and pre-set memberss.
								AnalysisInputList analysisInputList = null;

								SoapFormatter sfrmFormatter = new SoapFormatter();
								// Simple style matches assemblies by name without version, so
								// files saved by another build can still bind.
								sfrmFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
								// The binder refuses any type outside the saved-query set before
								// it is created.
								sfrmFormatter.Binder = new QueryFileBinder();

								try
								{
									using( FileStream fsiStream = fiInfo.OpenRead() )
									{
										analysisInputList = (AnalysisInputList)sfrmFormatter.Deserialize( fsiStream );
									}

									// Only files saved by an analyser with the same Name are
									// applied; any other file has its new tab removed.
									if( analysisInputList.sAnalyserType == _aDefault.Name )
									{
										// Set the Inputs - these will cause the Query to automatically run --- unless
										//	the analyser is locked.
										tabpAnalyserSheet.usrcAnalyserSheet.SetInputs( analysisInputList );

										// Set this tab as the focus.
										tabcQueries.SelectedTab = tabpAnalyserSheet;
									}
									else
									{
										MessageBox.Show( string.Format( "The Query you are trying to load is not compatible with this " +
											"Analyser. The Query you selected is for the {0} Analyser.", analysisInputList.sAnalyserType ),
											"Load Error", MessageBoxButtons.OK, MessageBoxIcon.Warning );

										// Removes the empty tab created for the rejected file.
										tabcQueries.TabPages.Remove( tabpAnalyserSheet );
									}
								}
								catch( Exception ex )
								{
                                    _logger.Error(ex, "Exception caught");
									// If reading fails, the message is shown but the newly created
									// tab stays in place.
									MessageBox.Show( string.Format( "The Query failed to Load.\n\nException:\n{0}\n\n" +
										"Stack Trace:\n{1}", ex.Message, ex.StackTrace ), "Load Query Failed", MessageBoxButtons.OK, MessageBoxIcon.Error );
								}
							}
						}
					}

					CheckDisplayStatus();
				}

					// Save Query
				else if( e.Button == tlbbSaveQuery )
				{
					// The cast throws InvalidCastException if the selected page is another kind of
					// tab; the outer catch logs it.
					tabp_AnalyserSheet tabpSheet = (tabp_AnalyserSheet)tabcQueries.SelectedTab;
					if( tabpSheet != null )
					{
						SaveFileDialog sfdSaveDialog = new SaveFileDialog();
						// The query name becomes the suggested file name.
						sfdSaveDialog.FileName = tabpSheet.usrcAnalyserSheet.sQueryName;
						sfdSaveDialog.Filter = "pelriTro query files (*.dsd)|*.dsd|All files (*.*)|*.*";
						sfdSaveDialog.OverwritePrompt = true;

						if( sfdSaveDialog.ShowDialog( this ) == DialogResult.OK )
						{
							// Get the inputs.
							AnalysisInputList analysisInputList = tabpSheet.usrcAnalyserSheet.GetInputs();

							if( analysisInputList != null )
							{
								try
								{
									FileInfo fiInfo = new FileInfo( sfdSaveDialog.FileName );
									// The user has already agreed to overwrite through
									// OverwritePrompt, so any old file is removed before a new one
									// is written.
									if( fiInfo.Exists )
									{
										fiInfo.Delete();
									}

									FileStream fsStream = fiInfo.Create();

									SoapFormatter sfrmFormatter = new SoapFormatter();
									sfrmFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
									// The stream is opened outside the using block but is still
									// closed by it.
									using( fsStream )
									{
										sfrmFormatter.Serialize( fsStream, analysisInputList );
									}
								}
								catch( Exception ex )
								{
                                    _logger.Error(ex, "Exception caught");
									MessageBox.Show( string.Format( "The Query failed to Save.\n\nException:\n{0}\n\nStack Trace:\n{1}", ex.Message, ex.StackTrace ), "Load Query Failed", MessageBoxButtons.OK, MessageBoxIcon.Error );
								}
							}
							else
							{
								MessageBox.Show( "The selected query contains no inputs. Data has not been saved.", "Load Query Failed", MessageBoxButtons.OK, MessageBoxIcon.Error );
							}
						}
					}

					CheckDisplayStatus();
				}

					// Delete Query
				else if( e.Button == tlbbDeleteQuery )
				{
					if( MessageBox.Show( "Are you sure you wish to delete this query?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
					{
						// Removes the selected tab; the TabControl then selects one of the
						// remaining tabs.
						tabcQueries.TabPages.Remove( tabcQueries.SelectedTab );
					}

					CheckDisplayStatus();
				}

					// Rename Query
				else if( e.Button == tlbbRenameQuery )
				{
					frm_NameInput frmNameInput = new frm_NameInput( "Please enter a name for this Query. This name will be displayed on the tab that contains this Query." );
					frmNameInput.sName = ((tabp_AnalyserSheet)tabcQueries.SelectedTab).usrcAnalyserSheet.sQueryName;

					if( frmNameInput.ShowDialog() == DialogResult.OK )
					{
						((tabp_AnalyserSheet)tabcQueries.SelectedTab).usrcAnalyserSheet.sQueryName = frmNameInput.sName;
						// The tab caption and the sheet's sQueryName are both set, so they stay in
						// step; Save later uses sQueryName as the default file name.
						tabcQueries.SelectedTab.Text = frmNameInput.sName;
					}

					CheckDisplayStatus();
				}
				else if( e.Button == tlbbHelp )
				{
					_aiInterface.ShowHelp( _aDefault.usrcWelcome );
				}
			}
            catch (Exception ex)
            {
                _logger.Error(ex, "Exception caught");
			}
		}
		#endregion Button Handlers

		#region Event Handlers
		/// <summary>
		/// Selecting fires before the tab changes, so cancelling it keeps the current query shown
		/// while locked.
		/// </summary>
		private void tabcQueries_Selecting( object sender, TabControlCancelEventArgs e )
		{
			if( _locked )
			{
				e.Cancel = true;
			}
		}
		#endregion

		/// <summary>
		/// Called after each command and after every CreateQuery; Save, Remove and Rename need a
		/// selected tab, so they are only enabled while at least one tab exists.
		/// </summary>
		private void CheckDisplayStatus()
		{
			// Do we have any queries?
			if( tabcQueries.TabPages.Count > 0 )
			{
				tlbbDeleteQuery.Enabled = true;
				tlbbSaveQuery.Enabled = true;
				tlbbRenameQuery.Enabled = true;

				tabcQueries.Visible = true;
			}
			else
			{
				tlbbDeleteQuery.Enabled = false;
				tlbbSaveQuery.Enabled = false;
				tlbbRenameQuery.Enabled = false;

				tabcQueries.Visible = false;
			}
		}

		#region Parent Interface
		/// <summary>
		/// Enable/Disable the buttons that control analysis commands
		///		- New Query etc.
		/// </summary>
		/// <param name="enable">True to Enable Display, false to Disable Display.</param>
		public void EnableDisplayButtons( bool enable )
		{
			// Enable/Disable the display navigators based on the Locked parameter.
			tlbbNewQuery.Enabled = enable;
			// New, Load and Help follow the flag directly, whether or not any tab exists.
			tlbbLoadQuery.Enabled = enable;
			tlbbHelp.Enabled = enable;

			if( enable )
			{
				// Click on an unlock.
				_locked = false;

				// On unlock, Save, Remove and Rename are restored from the tab count rather than
				// simply enabled.
				CheckDisplayStatus();
			}
			else
			{
				_locked = true;

				// We only want to show certain buttons once we have
				//	data - the Save, Rename and Delete buttons.
				tlbbSaveQuery.Enabled = enable;
				tlbbRenameQuery.Enabled = enable;
				tlbbDeleteQuery.Enabled = enable;
			}

			// Also set the Main button display of the current sheet.
			try
			{
				if( tabcQueries.TabPages.Count > 0 )
				{
					// Only the selected sheet is told about the new state.
					TabPage tbp = tabcQueries.TabPages[ tabcQueries.SelectedIndex ];
					// The sheet is expected to be the page's first child control; if it is another
					// control type, the InvalidCastException is caught below.
					usrc_AnalyserSheet usrcSheet = (usrc_AnalyserSheet)tbp.Controls[ 0 ];
					usrcSheet.EnableDisplayButtons( enable );
				}
			}
			catch( InvalidCastException ) 
			{ 
				// Done deliberately to protect against the mostly transient state where
				//	the tabpage contains a welcome usercontrol.
			}
		}
		#endregion Parent Interface

		/// <summary>
		/// Create a new Query within this user control.
		/// </summary>
		/// <param name="name">The name of the tab page for the new query.</param>
		/// <returns>The created query tab page.</returns>
		public tabp_AnalyserSheet CreateQuery( string name )
		{
			Assembly a = Assembly.GetExecutingAssembly();
			// Each query gets its own Analyser instance, separate from _aDefault.
			Analyser analyser = (Analyser) a.CreateInstance( _sAnalyserFullTypeName );

			// Create a worksheet to go on this page.
			usrc_AnalyserSheet usrcAnalyserSheet = new usrc_AnalyserSheet( analyser, name );

			// Create a tab page to host the new analysis control.
			tabp_AnalyserSheet tabpAnalyserSheet = new tabp_AnalyserSheet( usrcAnalyserSheet );
			tabpAnalyserSheet.Text = name;

			// Add this to the list of tab pages.
			tabcQueries.TabPages.Add( tabpAnalyserSheet );

			CheckDisplayStatus();

			// The page has already been added and selected-state checks run; callers only need to
			// select it.
			return tabpAnalyserSheet;
		}
	}

	/// <summary>
	/// Admits only the types that saved query (.dsd) files hold: the project's own types (the
	///		analysers' inputs and the loads they carry) and the framework types written with them
	///		(the list's ArrayList, a load data set's Version). A file naming any other type is
	///		refused before that type is created.
	/// </summary>
	internal sealed class QueryFileBinder : System.Runtime.Serialization.SerializationBinder
	{
		/// <summary>
		/// Framework types allowed in a file, matched on full name plus the simple name of their
		/// assembly.
		/// </summary>
		private static readonly Type[] _aFrameworkTypes = { typeof( ArrayList ), typeof( Version ) };

		public override Type BindToType( string assemblyName, string typeName )
		{
			// Parsing the assembly name and keeping only Name drops any version, culture and key,
			// to match the Simple format used when saving.
			string sAssembly = new AssemblyName( assemblyName ).Name;
			foreach( Type type in _aFrameworkTypes )
			{
				if( type.FullName == typeName && type.Assembly.GetName().Name == sAssembly )
				{
					return type;
				}
			}

			// Any type from the analysis assembly or the load-profiles assembly is admitted;
			// GetType returns null when the name is not found there.
			foreach( Assembly assembly in new Assembly[] { typeof( AnalysisInput ).Assembly, typeof( lornelix.Plugins.LoadProfiles.Load ).Assembly } )
			{
				Type type = assembly.GetName().Name == sAssembly ? assembly.GetType( typeName ) : null;
				if( type != null )
				{
					return type;
				}
			}

			// Reached for any type name that matched nothing above, which stops deserialisation
			// before that type is created.
			throw new System.Runtime.Serialization.SerializationException( string.Format( "The file holds a type that is not part of a saved query: {0}, {1}.", typeName, assemblyName ) );
		}
	}
}
