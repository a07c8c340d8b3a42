/*
 * Shows a fixed-size about box whose labels are filled at load time from the version resource of
 * the executable that started the process. Control text and layout come from localized resources.
 * The single button closes the dialog with a Cancel result and serves as both the Enter and the
 * Escape button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;

namespace PPCControlBox {
	public class aboutDlg : System.Windows.Forms.Form {
		private System.Windows.Forms.Button OK1;
		private System.Windows.Forms.Label appdesc1;
		private System.Windows.Forms.Label appver1;
		private System.Windows.Forms.Label vendor1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label appver2;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public aboutDlg() {
			//
			// Windows Form 設計工具支援的必要項
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 設計工具產生的程式碼
		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器
		/// 修改這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aboutDlg));
			this.OK1 = new System.Windows.Forms.Button();
			this.appdesc1 = new System.Windows.Forms.Label();
			this.appver1 = new System.Windows.Forms.Label();
			this.vendor1 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.appver2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// OK1
			// 
			this.OK1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.OK1, "OK1");
			this.OK1.Name = "OK1";
			this.OK1.UseVisualStyleBackColor = true;
			// 
			// appdesc1
			// 
			resources.ApplyResources(this.appdesc1, "appdesc1");
			this.appdesc1.Name = "appdesc1";
			// 
			// appver1
			// 
			resources.ApplyResources(this.appver1, "appver1");
			this.appver1.Name = "appver1";
			// 
			// vendor1
			// 
			resources.ApplyResources(this.vendor1, "vendor1");
			this.vendor1.Name = "vendor1";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// appver2
			// 
			resources.ApplyResources(this.appver2, "appver2");
			this.appver2.Name = "appver2";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// aboutDlg
			// 
			this.AcceptButton = this.OK1;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.OK1;
			this.ControlBox = false;
			this.Controls.Add(this.vendor1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.appver2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.appver1);
			this.Controls.Add(this.appdesc1);
			this.Controls.Add(this.OK1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "aboutDlg";
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.aboutDlg_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void aboutDlg_Load(object sender, System.EventArgs e)
		{
			FileVersionInfo vi = null;
			Assembly asm;

			asm = Assembly.GetEntryAssembly();
			// Reads the entry executable, which may differ from the assembly that holds this form,
			// so the labels describe the running program.
			vi = FileVersionInfo.GetVersionInfo(asm.Location);

			vendor1.Text = vi.CompanyName;
			appver1.Text = vi.ProductVersion;
			appver2.Text = vi.FileVersion;
			appdesc1.Text = vi.FileDescription;
		}
	}
}
