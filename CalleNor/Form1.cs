/*
 * A Windows Forms dialog that reads license state from a COM registration object, lets the user
 * submit a name and code to register, and edits the list of users allowed to print. Form1_Load
 * creates that object into reg, and every button handler uses it afterwards. The load and register
 * handlers set num_licenses. The include handler compares the list count against it. List edits
 * stay local until Update writes the whole list back to reg.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MP_BSTR_CLib;
using MP_CORELib;

namespace CalleNor
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button b_reg;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox t_first;
		private System.Windows.Forms.TextBox t_last;
		private System.Windows.Forms.TextBox t_reg;
		private System.Windows.Forms.Label l_result;
		private System.Windows.Forms.ListBox Users;
		private System.Windows.Forms.Button UsersDel;
		private System.Windows.Forms.TextBox User;
		private System.Windows.Forms.Button UserInclude;
		private System.Windows.Forms.Button UsersUpdate;
		private System.Windows.Forms.Label m_numusers;
		/// <summary>
		/// COM registration object, created in Form1_Load and shared by every handler.
		/// </summary>
		IMP_Register reg;
		/// <summary>
		/// User cap read from reg.UserLicenses and compared against the list count to enable or
		/// disable the include button.
		/// </summary>
		long num_licenses;

        protected override void Dispose(bool disposing)
        {
			if (disposing && (components != null))
            {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

        private void InitializeComponent()
        {
			this.b_reg = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.t_first = new System.Windows.Forms.TextBox();
			this.t_last = new System.Windows.Forms.TextBox();
			this.t_reg = new System.Windows.Forms.TextBox();
			this.l_result = new System.Windows.Forms.Label();
			this.Users = new System.Windows.Forms.ListBox();
			this.UsersDel = new System.Windows.Forms.Button();
			this.User = new System.Windows.Forms.TextBox();
			this.UserInclude = new System.Windows.Forms.Button();
			this.UsersUpdate = new System.Windows.Forms.Button();
			this.m_numusers = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// b_reg
			// 
			this.b_reg.Location = new System.Drawing.Point(25, 168);
			this.b_reg.Name = "b_reg";
			this.b_reg.Size = new System.Drawing.Size(394, 23);
			this.b_reg.TabIndex = 0;
			this.b_reg.Text = "Register";
			this.b_reg.UseVisualStyleBackColor = true;
			this.b_reg.Click += new System.EventHandler(this.b_reg_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(23, 31);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(57, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "First Name";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(22, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(58, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Last Name";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(22, 94);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(91, 13);
			this.label3.TabIndex = 3;
			this.label3.Text = "Registration Code";
			// 
			// t_first
			// 
			this.t_first.Location = new System.Drawing.Point(126, 24);
			this.t_first.Name = "t_first";
			this.t_first.Size = new System.Drawing.Size(293, 20);
			this.t_first.TabIndex = 4;
			// 
			// t_last
			// 
			this.t_last.Location = new System.Drawing.Point(126, 57);
			this.t_last.Name = "t_last";
			this.t_last.Size = new System.Drawing.Size(293, 20);
			this.t_last.TabIndex = 5;
			// 
			// t_reg
			// 
			this.t_reg.Location = new System.Drawing.Point(126, 87);
			this.t_reg.Name = "t_reg";
			this.t_reg.Size = new System.Drawing.Size(293, 20);
			this.t_reg.TabIndex = 6;
			// 
			// l_result
			// 
			this.l_result.AutoSize = true;
			this.l_result.Location = new System.Drawing.Point(23, 130);
			this.l_result.Name = "l_result";
			this.l_result.Size = new System.Drawing.Size(40, 13);
			this.l_result.TabIndex = 7;
			this.l_result.Text = "l_result";
			// 
			// Users
			// 
			this.Users.FormattingEnabled = true;
			this.Users.Location = new System.Drawing.Point(210, 231);
			this.Users.Name = "Users";
			this.Users.Size = new System.Drawing.Size(209, 121);
			this.Users.TabIndex = 8;
			// 
			// UsersDel
			// 
			this.UsersDel.Location = new System.Drawing.Point(264, 359);
			this.UsersDel.Name = "UsersDel";
			this.UsersDel.Size = new System.Drawing.Size(107, 21);
			this.UsersDel.TabIndex = 9;
			this.UsersDel.Text = "Delete";
			this.UsersDel.UseVisualStyleBackColor = true;
			this.UsersDel.Click += new System.EventHandler(this.UsersDel_Click);
			// 
			// User
			// 
			this.User.Location = new System.Drawing.Point(26, 231);
			this.User.Name = "User";
			this.User.Size = new System.Drawing.Size(178, 20);
			this.User.TabIndex = 10;
			// 
			// UserInclude
			// 
			this.UserInclude.Location = new System.Drawing.Point(70, 257);
			this.UserInclude.Name = "UserInclude";
			this.UserInclude.Size = new System.Drawing.Size(92, 23);
			this.UserInclude.TabIndex = 11;
			this.UserInclude.Text = ">>";
			this.UserInclude.UseVisualStyleBackColor = true;
			this.UserInclude.Click += new System.EventHandler(this.UserInclude_Click);
			// 
			// UsersUpdate
			// 
			this.UsersUpdate.Location = new System.Drawing.Point(70, 354);
			this.UsersUpdate.Name = "UsersUpdate";
			this.UsersUpdate.Size = new System.Drawing.Size(103, 26);
			this.UsersUpdate.TabIndex = 12;
			this.UsersUpdate.Text = "Update";
			this.UsersUpdate.UseVisualStyleBackColor = true;
			this.UsersUpdate.Click += new System.EventHandler(this.UsersUpdate_Click);
			// 
			// m_numusers
			// 
			this.m_numusers.AutoSize = true;
			this.m_numusers.Location = new System.Drawing.Point(23, 202);
			this.m_numusers.Name = "m_numusers";
			this.m_numusers.Size = new System.Drawing.Size(52, 13);
			this.m_numusers.TabIndex = 13;
			this.m_numusers.Text = "numusers";
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(442, 392);
			this.Controls.Add(this.m_numusers);
			this.Controls.Add(this.UsersUpdate);
			this.Controls.Add(this.UserInclude);
			this.Controls.Add(this.User);
			this.Controls.Add(this.UsersDel);
			this.Controls.Add(this.Users);
			this.Controls.Add(this.l_result);
			this.Controls.Add(this.t_reg);
			this.Controls.Add(this.t_last);
			this.Controls.Add(this.t_first);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.b_reg);
			this.Name = "Form1";
			this.Text = "Gartalia text Driver SE Registration";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		private void Form1_Load(object sender, EventArgs e)
		{
			try
			{
				// If creation throws, the message is shown, registration is disabled, and loading
				// stops before any state is read.
				reg = new MP_RegisterClass();
			}
			catch(Exception)
			{
				l_result.Text = "Cannot Find Gartalia Publisher - Please Reinstall";
				b_reg.Enabled = false;
				return;
			}

			long valid = reg.Valid;
			// Zero or negative status is treated as a module error before the switch checks known
			// states.
			if(valid <= 0)
			{
				l_result.Text = "Error occured in registration module - Please Reinstall";
				b_reg.Enabled = false;
				return;
			}
			switch(valid)
			{
				case (long)RegisterStatus.REG_REGISTERED:
					l_result.Text = "Publisher is already registered";
					// disable registration form
					b_reg.Enabled = false;
					break;
				case (long)RegisterStatus.REG_TRIAL:
					l_result.Text = "Publisher trial period is not expired";
					break;
				case (long)RegisterStatus.REG_TRIALEXPIRED:
					l_result.Text = "Publisher trial period is expired";
					break;
				default:
					l_result.Text = "Error occured in registration module - Please Reinstall";
					b_reg.Enabled = false;
					break;
			}

			num_licenses = reg.UserLicenses;
			if (num_licenses == (long)RegLicense.REG_LICENSE_UNLIMITED)
				m_numusers.Text = "Users allowed to print: Unlimited";
			else
				m_numusers.Text = "Users allowed to print: "+num_licenses;

			MP_CORELib.IMP_BSTR_Collection col  = reg.Users;
			foreach(string s in col)
			{
				Users.Items.Add(s);
			}
			// With 3 licenses and 3 stored users, the include button starts disabled.
			if(Users.Items.Count >= num_licenses)
				UserInclude.Enabled = false;
		}

		private void b_reg_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Only COMException is caught, and its error code and message are shown to the
				// user.
				reg.SetLicense(t_first.Text, t_last.Text, t_reg.Text);
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				l_result.Text = "Registration error: " + ex.ErrorCode.ToString() + "|" + ex.Message;
				return;
			}

			// Success is judged by re-reading Valid, not by the call returning without an
			// exception.
			if(reg.Valid == (long)RegisterStatus.REG_REGISTERED)
			{
				l_result.Text = "Gartalia Publisher has been successfully Registered";
				b_reg.Enabled = false;
				num_licenses = reg.UserLicenses;
				if (num_licenses == (long)RegLicense.REG_LICENSE_UNLIMITED)
					m_numusers.Text = "Users allowed to print: Unlimited";
				else
					m_numusers.Text = "Users allowed to print: "+num_licenses;
				return;
			}
			l_result.Text = "Registration Failed - try again";
		}

		private void UsersDel_Click(object sender, System.EventArgs e)
		{
			// Repeats until SelectedIndex reports -1, removing the current selection each pass;
			// each removal re-enables the include button.
			while(true)
			{
				int sel = Users.SelectedIndex;
				if (sel != -1)
                {
					Users.Items.RemoveAt(sel);
					UserInclude.Enabled = true;
				} else
                {
					return;
                }
			}
		}

		private void UsersUpdate_Click(object sender, System.EventArgs e)
		{
			// Builds a fresh collection from the list, so stored users are replaced wholesale; the
			// collection is cast to the core library's interface type before assignment.
			MP_BSTR_CLib.IMP_BSTR_Collection col = new MP_BSTR_CLib.MP_BSTR_CollectionClass();
			foreach (string s in Users.Items)
            {
				col.Add(s);
            }
			reg.Users = (MP_CORELib.IMP_BSTR_Collection)col;
        }

		private void UserInclude_Click(object sender, System.EventArgs e)
		{
			// Empty text is ignored, and an exact case-sensitive match with an existing entry
			// returns without adding.
			if(User.Text != "")
			{
				foreach(string s in Users.Items)
                {
					if (s == User.Text)
						return;
				}

				Users.Items.Add(User.Text);
				User.Text = "";
				// With a cap of 2, adding the second entry makes the count 2 and disables the
				// button.
				if(Users.Items.Count >= num_licenses)
					UserInclude.Enabled = false;
			}
		}
    }
}
