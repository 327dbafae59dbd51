/*
 * Entry point and start menu. Main lets one instance run per product name through a named mutex.
 * The menu's four action buttons each hide the menu and run a wizard dialog in a chosen flow mode.
 * When the wizard returns Abort the application closes; otherwise the menu is shown again, centred
 * over where the wizard ended. Loading makes sure the template folder exists, and closing saves
 * the settings.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	public class MainManuForm : Form
	{
		private CustomButton btnEnd;
		private CustomButton btnImport;
		private CustomButton btnOpen;
		private CustomButton btnNew;
		private CustomButton btnImportNew;
		private System.Windows.Forms.Panel pnlMenu;
		private CustomButton btnHelp;
		private CustomButton btnWebSite;
		private System.Windows.Forms.Label lblVersion;
		private System.ComponentModel.Container components = null;

		[STAThread]
		static void Main() 
		{
			bool                 result;
			Mutex                mutex;
			
			// The mutex is named after the product, so every instance in the same session shares
			// it.
			mutex  = new Mutex(false, Application.ProductName);
			
			// Zero timeout: a second instance gets false at once and exits without showing a
			// window.
			result = mutex.WaitOne(0, false);
			if( result ){
				Application.Run(new MainManuForm());
			}
			// Keeps the mutex reachable until Run returns so it is not collected and released
			// early.
			GC.KeepAlive(mutex);
			mutex.Close();
		}



		public MainManuForm()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainManuForm));
			this.btnEnd = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
			this.btnImport = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
			this.btnOpen = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
			this.btnNew = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
			this.btnImportNew = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
			this.pnlMenu = new System.Windows.Forms.Panel();
			this.lblVersion = new System.Windows.Forms.Label();
			this.btnWebSite = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
			this.btnHelp = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
			this.pnlMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnEnd
			// 
			this.btnEnd.BackColor = System.Drawing.Color.White;
			this.btnEnd.Image = ((System.Drawing.Image)(resources.GetObject("btnEnd.Image")));
			this.btnEnd.Location = new System.Drawing.Point(76, 304);
			this.btnEnd.Name = "btnEnd";
			this.btnEnd.Size = new System.Drawing.Size(97, 31);
			this.btnEnd.TabIndex = 6;
			this.btnEnd.Click += new System.EventHandler(this.btnEnd_Click);
			// 
			// btnImport
			// 
			this.btnImport.BackColor = System.Drawing.Color.White;
			this.btnImport.Image = ((System.Drawing.Image)(resources.GetObject("btnImport.Image")));
			this.btnImport.Location = new System.Drawing.Point(240, 293);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(227, 43);
			this.btnImport.TabIndex = 5;
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// btnOpen
			// 
			this.btnOpen.BackColor = System.Drawing.Color.White;
			this.btnOpen.Image = ((System.Drawing.Image)(resources.GetObject("btnOpen.Image")));
			this.btnOpen.Location = new System.Drawing.Point(240, 235);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(227, 43);
			this.btnOpen.TabIndex = 4;
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// btnNew
			// 
			this.btnNew.BackColor = System.Drawing.Color.White;
			this.btnNew.Image = ((System.Drawing.Image)(resources.GetObject("btnNew.Image")));
			this.btnNew.Location = new System.Drawing.Point(240, 176);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(227, 43);
			this.btnNew.TabIndex = 3;
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnImportNew
			// 
			this.btnImportNew.BackColor = System.Drawing.Color.White;
			this.btnImportNew.Image = ((System.Drawing.Image)(resources.GetObject("btnImportNew.Image")));
			this.btnImportNew.Location = new System.Drawing.Point(240, 118);
			this.btnImportNew.Name = "btnImportNew";
			this.btnImportNew.Size = new System.Drawing.Size(227, 43);
			this.btnImportNew.TabIndex = 2;
			this.btnImportNew.Click += new System.EventHandler(this.btnImportNew_Click);
			// 
			// pnlMenu
			// 
			this.pnlMenu.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlMenu.BackgroundImage")));
			this.pnlMenu.Controls.Add(this.lblVersion);
			this.pnlMenu.Controls.Add(this.btnWebSite);
			this.pnlMenu.Controls.Add(this.btnHelp);
			this.pnlMenu.Controls.Add(this.btnEnd);
			this.pnlMenu.Controls.Add(this.btnOpen);
			this.pnlMenu.Controls.Add(this.btnImport);
			this.pnlMenu.Controls.Add(this.btnNew);
			this.pnlMenu.Controls.Add(this.btnImportNew);
			this.pnlMenu.Location = new System.Drawing.Point(0, 0);
			this.pnlMenu.Name = "pnlMenu";
			this.pnlMenu.Size = new System.Drawing.Size(500, 375);
			this.pnlMenu.TabIndex = 0;
			// 
			// lblVersion
			// 
			this.lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lblVersion.AutoSize = true;
			this.lblVersion.BackColor = System.Drawing.Color.Transparent;
			this.lblVersion.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblVersion.Location = new System.Drawing.Point(136, 272);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(53, 16);
			this.lblVersion.TabIndex = 7;
			this.lblVersion.Text = "Version ";
			this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnWebSite
			// 
			this.btnWebSite.BackColor = System.Drawing.Color.White;
			this.btnWebSite.Image = ((System.Drawing.Image)(resources.GetObject("btnWebSite.Image")));
			this.btnWebSite.Location = new System.Drawing.Point(322, 72);
			this.btnWebSite.Name = "btnWebSite";
			this.btnWebSite.Size = new System.Drawing.Size(149, 22);
			this.btnWebSite.TabIndex = 1;
			this.btnWebSite.TabStop = false;
			this.btnWebSite.Click += new System.EventHandler(this.btnWebSite_Click);
			// 
			// btnHelp
			// 
			this.btnHelp.BackColor = System.Drawing.Color.White;
			this.btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnHelp.Image")));
			this.btnHelp.Location = new System.Drawing.Point(264, 72);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(53, 22);
			this.btnHelp.TabIndex = 0;
			this.btnHelp.TabStop = false;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// MainManuForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.ClientSize = new System.Drawing.Size(499, 374);
			this.Controls.Add(this.pnlMenu);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "MainManuForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "パッとラベル";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainManuForm_Closing);
			this.Load += new System.EventHandler(this.MainManuForm_Load);
			this.pnlMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void MainManuForm_Load(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = System.Windows.Forms.Cursors.AppStarting;

				//バージョン表示
				lblVersion.Text = "Version " + Application.ProductVersion;

				if(!Directory.Exists(Common.TemplateDirectory))
				{
					try
					{
						Directory.CreateDirectory(Common.TemplateDirectory);
					}
					catch
					{
						MessageBoxEx.ShowWarningDialog("テンプレートフォルダが見つかりません。");
						// Later template reads and writes then use the application data folder
						// itself.
						Common.TemplateDirectory = Common.ApplicationDataDirectory;
					}
				}
			}
			finally
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		private void MainManuForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Runs on every close, including the close triggered when a wizard returns Abort.
			Settings.Save();
		}

		// 終了
		private void btnEnd_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}


		// 差込新規作成
		private void btnImportNew_Click(object sender, System.EventArgs e)
		{
			this.Hide();
			WizardForm wizard = new WizardForm();
			wizard.MenuFlowMode = MenuFlowModeStyle.ImportNew;
			// Abort from the wizard ends the whole application instead of returning to the menu.
			if(wizard.ShowDialog(this) == DialogResult.Abort) { this.Close(); return; }
			// Centres the menu over the wizard's final bounds; a wizard at Left 100 and Width 800
			// with a 500-wide menu gives Left 100 + 300/2 = 250.
			this.Location = new Point(wizard.Left + (wizard.Width - this.Width) / 2, wizard.Top + (wizard.Height - this.Height) / 2);
			wizard.Dispose();
			this.Show();
		}

		// 新規作成
		private void btnNew_Click(object sender, System.EventArgs e)
		{
			this.Hide();
			WizardForm wizard = new WizardForm();
			wizard.MenuFlowMode = MenuFlowModeStyle.New;
			if(wizard.ShowDialog(this) == DialogResult.Abort) { this.Close(); return; }
			this.Location = new Point(wizard.Left + (wizard.Width - this.Width) / 2, wizard.Top + (wizard.Height - this.Height) / 2);
			wizard.Dispose();
			this.Show();
		}

		// 開く
		private void btnOpen_Click(object sender, System.EventArgs e)
		{
			this.Hide();
			WizardForm wizard = new WizardForm();
			wizard.MenuFlowMode = MenuFlowModeStyle.Open;
			if(wizard.ShowDialog(this) == DialogResult.Abort) { this.Close(); return; }
			this.Location = new Point(wizard.Left + (wizard.Width - this.Width) / 2, wizard.Top + (wizard.Height - this.Height) / 2);
			wizard.Dispose();
			this.Show();
		}

		// データ差込
		private void btnImport_Click(object sender, System.EventArgs e)
		{
			this.Hide();
			WizardForm wizard = new WizardForm();
			wizard.MenuFlowMode = MenuFlowModeStyle.Import;
			if(wizard.ShowDialog(this) == DialogResult.Abort) { this.Close(); return; }
			this.Location = new Point(wizard.Left + (wizard.Width - this.Width) / 2, wizard.Top + (wizard.Height - this.Height) / 2);
			wizard.Dispose();
			this.Show();
		}

		// ヘルプ
		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				if (Settings.HelpFile != string.Empty)
				{
					// Process.Start opens the configured path with its associated program; any
					// failure is swallowed and only the cursor is reset.
					Process.Start(Settings.HelpFile);
				}
			}
			catch{}
			finally
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		private void btnWebSite_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				if (Settings.WebSite != string.Empty)
				{
					// Same pattern for the website address.
					Process.Start(Settings.WebSite);
				}
			}
			catch{}
			finally
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}
	}
}
