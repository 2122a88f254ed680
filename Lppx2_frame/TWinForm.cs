/*
 * A Windows Forms dialog that drives a label-printing automation server through the LabelManager2
 * COM library. The form starts the server in its Load handler and keeps it in CsApp. Browse opens
 * a .lab file in the server and only then enables the print, page setup and save buttons, plus the
 * variables button when the label has variables, so those handlers find an active document. Print
 * reads the copy count from a text box, and disposing the form closes the documents and quits the
 * server.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Borland.Delphi;
using Borland.Vcl;
using LabelManager2;

namespace Lppx2_frame
{
	#region Unit
	[Borland.Delphi.TUnitName("Lppx2_frame")]
	public class TWinForm : System.Windows.Forms.Form
	{
		#region Members

        /// <summary>
        /// Null until the Load handler runs; every handler and Dispose reach the server through it.
        /// </summary>
        internal LabelManager2.ApplicationClass CsApp;

		#endregion

		#region class Constructors

		public TWinForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runs the static initialization of the Lppx2_frame unit class before the first form is
		/// built.
		/// </summary>
		static TWinForm()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Lppx2_frame.Units.Lppx2_frame).TypeHandle);
		}

		#endregion
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.OpenFileDialog OpenFileDialog1;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.TextBox t_labFile;
        private System.Windows.Forms.Button b_browse;
        private System.Windows.Forms.Button b_print;
        private System.Windows.Forms.Label Label2;
        private System.Windows.Forms.TextBox t_qty;
        private System.Windows.Forms.Button b_varForm;
        private System.Windows.Forms.Button b_pageSetup;
        private System.Windows.Forms.Button b_quit;
        private System.Windows.Forms.Button b_save;

        /// <summary>
        /// Delphi-style class reference for the form: its static constructor builds the single
        /// Instance and then runs TWinForm's static constructor, while Create builds a new form on
        /// each call.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false), CLSCompliant(false)]
        public class MetaTWinForm : Borland.Delphi.TClass
		{
			#region Class Constructors

			static MetaTWinForm()
			{
                Instance = new TWinForm.MetaTWinForm();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWinForm).TypeHandle);
			}

			#endregion


			public static TWinForm.MetaTWinForm Instance;
            public MetaTWinForm()
            {
                FInstanceTypeHandle = typeof(TWinForm).TypeHandle;
            }
            public virtual object Create()
            {
                return new TWinForm();
            }
		}

        private void InitializeComponent()
        {
            this.OpenFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.Label1 = new System.Windows.Forms.Label();
            this.t_labFile = new System.Windows.Forms.TextBox();
            this.b_browse = new System.Windows.Forms.Button();
            this.b_print = new System.Windows.Forms.Button();
            this.Label2 = new System.Windows.Forms.Label();
            this.t_qty = new System.Windows.Forms.TextBox();
            this.b_varForm = new System.Windows.Forms.Button();
            this.b_pageSetup = new System.Windows.Forms.Button();
            this.b_quit = new System.Windows.Forms.Button();
            this.b_save = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.Location = new System.Drawing.Point(8, 12);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(72, 16);
            this.Label1.TabIndex = 0;
            this.Label1.Text = "Open label : ";
            // 
            // t_labFile
            // 
            this.t_labFile.Location = new System.Drawing.Point(72, 10);
            this.t_labFile.Name = "t_labFile";
            this.t_labFile.ReadOnly = true;
            this.t_labFile.Size = new System.Drawing.Size(344, 20);
            this.t_labFile.TabIndex = 1;
            this.t_labFile.Text = "";
            // 
            // b_browse
            // 
            this.b_browse.Location = new System.Drawing.Point(424, 8);
            this.b_browse.Name = "b_browse";
            this.b_browse.Size = new System.Drawing.Size(96, 24);
            this.b_browse.TabIndex = 2;
            this.b_browse.Text = "Browse...";
            this.b_browse.Click += new System.EventHandler(this.b_browse_Click);
            // 
            // b_print
            // 
            this.b_print.Enabled = false;
            this.b_print.Location = new System.Drawing.Point(120, 56);
            this.b_print.Name = "b_print";
            this.b_print.Size = new System.Drawing.Size(40, 24);
            this.b_print.TabIndex = 4;
            this.b_print.Text = "Print";
            this.b_print.Click += new System.EventHandler(this.b_print_Click);
            // 
            // Label2
            // 
            this.Label2.Location = new System.Drawing.Point(8, 60);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(88, 16);
            this.Label2.TabIndex = 5;
            this.Label2.Text = "Number of ex. :";
            // 
            // t_qty
            // 
            this.t_qty.Location = new System.Drawing.Point(88, 58);
            this.t_qty.Name = "t_qty";
            this.t_qty.Size = new System.Drawing.Size(24, 20);
            this.t_qty.TabIndex = 6;
            this.t_qty.Text = "1";
            // 
            // b_varForm
            // 
            this.b_varForm.Enabled = false;
            this.b_varForm.Location = new System.Drawing.Point(264, 56);
            this.b_varForm.Name = "b_varForm";
            this.b_varForm.Size = new System.Drawing.Size(96, 24);
            this.b_varForm.TabIndex = 7;
            this.b_varForm.Text = "Variables Form";
            this.b_varForm.Click += new System.EventHandler(this.b_varForm_Click);
            // 
            // b_pageSetup
            // 
            this.b_pageSetup.Enabled = false;
            this.b_pageSetup.Location = new System.Drawing.Point(168, 56);
            this.b_pageSetup.Name = "b_pageSetup";
            this.b_pageSetup.Size = new System.Drawing.Size(72, 24);
            this.b_pageSetup.TabIndex = 8;
            this.b_pageSetup.Text = "Page setup";
            this.b_pageSetup.Click += new System.EventHandler(this.b_pageSetup_Click);
            // 
            // b_quit
            // 
            this.b_quit.Location = new System.Drawing.Point(440, 56);
            this.b_quit.Name = "b_quit";
            this.b_quit.Size = new System.Drawing.Size(80, 24);
            this.b_quit.TabIndex = 9;
            this.b_quit.Text = "Quit";
            this.b_quit.Click += new System.EventHandler(this.b_quit_Click);
            // 
            // b_save
            // 
            this.b_save.Enabled = false;
            this.b_save.Location = new System.Drawing.Point(368, 56);
            this.b_save.Name = "b_save";
            this.b_save.Size = new System.Drawing.Size(40, 24);
            this.b_save.TabIndex = 11;
            this.b_save.Text = "Save";
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // TWinForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(528, 91);
            this.Controls.Add(this.b_save);
            this.Controls.Add(this.b_quit);
            this.Controls.Add(this.b_pageSetup);
            this.Controls.Add(this.b_varForm);
            this.Controls.Add(this.t_qty);
            this.Controls.Add(this.t_labFile);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.b_print);
            this.Controls.Add(this.b_browse);
            this.Controls.Add(this.Label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "TWinForm";
            this.Text = "DELPHI_ Lppx2.Application";
            this.Load += new System.EventHandler(this.TWinForm_Load);
            this.ResumeLayout(false);

        }

        private void TWinForm_Load(object sender, System.EventArgs e)
        {
            // The server is started on Load rather than in the constructor, which is why Dispose
            // has to check CsApp for null.
            CsApp = new LabelManager2.ApplicationClass();

        }

        private void b_browse_Click(object sender, System.EventArgs e)
        {
            // Reset first so that a newly chosen label without variables leaves this button off.
            b_varForm.Enabled = false;
            OpenFileDialog1.InitialDirectory = CsApp.DefaultFilePath;
            // The dialog shows only .lab files, and it starts in the server's default file path.
            OpenFileDialog1.Filter = "label Flies (*.lab)|*.lab";
            System.IO.Stream labStream = null;
            if (OpenFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK &&
                VariantHelper.op_Inequality(labStream = OpenFileDialog1.OpenFile(), Borland.Vcl.Units.Variants.Null()))
            {
                // The stream only shows that the file can be read; closing it leaves the file
                // free for the label application.
                labStream.Close();

                t_labFile.Text = OpenFileDialog1.FileName;
                // Opening the file in the server makes it the ActiveDocument that every later
                // handler works on.
                CsApp.Documents.Open(t_labFile.Text, false);
                b_print.Enabled = true;
                b_pageSetup.Enabled = true;
                b_save.Enabled = true;
                if (CsApp.ActiveDocument.Variables.Count != 0)
                {
                    b_varForm.Enabled = true;
                }
                this.UpdatePreview();
            }
        }

        private void UpdatePreview()
        {
            // Runs after each successful open, so the clipboard receives the newly opened
            // document, using the fixed arguments given here.
            CsApp.ActiveDocument.CopyToClipboardEx(true, 0, 0, 0, 100);
        }

        private void b_print_Click(object sender, System.EventArgs e)
        {
            string s = t_qty.Text;
            int qty;
            // Empty, non-numeric or too large quantity text is reported and nothing is printed; a
            // number is passed on as the copy count without a range check.
            try
            {
                qty = Borland.Vcl.Units.SysUtils.StrToInt(s);
            }
            catch (System.Exception ex) when (ex is System.FormatException || ex is System.OverflowException)
            {
                System.Windows.Forms.MessageBox.Show("'" + s + "' is not a valid number of ex.", this.Text);
                return;
            }
            // With the default text "1", one copy of the active document is printed.
            CsApp.ActiveDocument.PrintDocument(qty);
        }

        private void b_varForm_Click(object sender, System.EventArgs e)
        {
            CsApp.Dialogs.Item(LabelManager2.enumDialogType.enumdlgPrinterVariables).Show(this.Handle);
        }

        private void b_pageSetup_Click(object sender, System.EventArgs e)
        {
            // Like the variables button, this passes the form's window handle to a dialog taken
            // from the server's Dialogs collection.
            CsApp.Dialogs.Item(LabelManager2.enumDialogType.enumdlgPageSetup).Show(this.Handle);
        }

        private void b_quit_Click(object sender, System.EventArgs e)
        {
            // Disposing the form also runs the Dispose override below, which closes the open
            // documents and quits the server.
            this.Dispose();
        }

        private void b_save_Click(object sender, System.EventArgs e)
        {
            // This button is enabled only after a file was opened in Browse, so an active document
            // exists here.
            CsApp.ActiveDocument.Save();
        }

        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (components != null)
                {
                    CsApp.Documents.CloseAll(false);
                    CsApp.Quit();
                    components.Dispose();
                }
                // Only an explicit dispose quits the application, and only once it was started.
                if (CsApp != null)
                {
                    CsApp.Documents.CloseAll(false);
                    CsApp.Quit();
                }
            }
            base.Dispose(Disposing);
        }
	}
	#endregion

}
