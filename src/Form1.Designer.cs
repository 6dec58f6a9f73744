namespace Caro
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuVanmoi = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuThoat = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlBanco = new System.Windows.Forms.Panel();
            this.pctbMark = new System.Windows.Forms.PictureBox();
            this.txtbLuot = new System.Windows.Forms.TextBox();
            this.txtbIP = new System.Windows.Forms.TextBox();
            this.btnLAN = new System.Windows.Forms.Button();
            this.prgbThoigian = new System.Windows.Forms.ProgressBar();
            this.tmThoigian = new System.Windows.Forms.Timer(this.components);
            this.txtbTinnhan = new System.Windows.Forms.TextBox();
            this.txtbNhap = new System.Windows.Forms.TextBox();
            this.btnGui = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctbMark)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenu});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(864, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mnuMenu
            // 
            this.mnuMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuVanmoi,
            this.mnuUndo,
            this.mnuThoat});
            this.mnuMenu.Name = "mnuMenu";
            this.mnuMenu.Size = new System.Drawing.Size(50, 20);
            this.mnuMenu.Text = "Menu";
            // 
            // mnuVanmoi
            // 
            this.mnuVanmoi.Name = "mnuVanmoi";
            this.mnuVanmoi.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.mnuVanmoi.Size = new System.Drawing.Size(180, 22);
            this.mnuVanmoi.Text = "Ván mới";
            this.mnuVanmoi.Click += new System.EventHandler(this.mnuVanmoi_Click);
            // 
            // mnuUndo
            // 
            this.mnuUndo.Name = "mnuUndo";
            this.mnuUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.mnuUndo.Size = new System.Drawing.Size(180, 22);
            this.mnuUndo.Text = "Undo";
            this.mnuUndo.Click += new System.EventHandler(this.mnuUndo_Click);
            // 
            // mnuThoat
            // 
            this.mnuThoat.Name = "mnuThoat";
            this.mnuThoat.Size = new System.Drawing.Size(180, 22);
            this.mnuThoat.Text = "Thoát";
            this.mnuThoat.Click += new System.EventHandler(this.mnuThoat_Click);
            // 
            // pnlBanco
            // 
            this.pnlBanco.BackColor = System.Drawing.SystemColors.Control;
            this.pnlBanco.Location = new System.Drawing.Point(12, 36);
            this.pnlBanco.Name = "pnlBanco";
            this.pnlBanco.Size = new System.Drawing.Size(601, 451);
            this.pnlBanco.TabIndex = 1;
            // 
            // pctbMark
            // 
            this.pctbMark.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pctbMark.Location = new System.Drawing.Point(632, 36);
            this.pctbMark.Name = "pctbMark";
            this.pctbMark.Size = new System.Drawing.Size(80, 80);
            this.pctbMark.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pctbMark.TabIndex = 2;
            this.pctbMark.TabStop = false;
            // 
            // txtbLuot
            // 
            this.txtbLuot.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtbLuot.Location = new System.Drawing.Point(632, 126);
            this.txtbLuot.Name = "txtbLuot";
            this.txtbLuot.ReadOnly = true;
            this.txtbLuot.Size = new System.Drawing.Size(220, 24);
            this.txtbLuot.TabIndex = 3;
            // 
            // txtbIP
            // 
            this.txtbIP.Location = new System.Drawing.Point(632, 196);
            this.txtbIP.Name = "txtbIP";
            this.txtbIP.Size = new System.Drawing.Size(140, 20);
            this.txtbIP.TabIndex = 4;
            // 
            // btnLAN
            // 
            this.btnLAN.Location = new System.Drawing.Point(778, 194);
            this.btnLAN.Name = "btnLAN";
            this.btnLAN.Size = new System.Drawing.Size(74, 23);
            this.btnLAN.TabIndex = 5;
            this.btnLAN.Text = "LAN";
            this.btnLAN.UseVisualStyleBackColor = true;
            this.btnLAN.Click += new System.EventHandler(this.btnLAN_Click);
            // 
            // prgbThoigian
            // 
            this.prgbThoigian.Location = new System.Drawing.Point(632, 160);
            this.prgbThoigian.Maximum = 300;
            this.prgbThoigian.Name = "prgbThoigian";
            this.prgbThoigian.Size = new System.Drawing.Size(220, 23);
            this.prgbThoigian.Step = 1;
            this.prgbThoigian.TabIndex = 6;
            // 
            // tmThoigian
            // 
            this.tmThoigian.Tick += new System.EventHandler(this.tmThoigian_Tick);
            // 
            // txtbTinnhan
            // 
            this.txtbTinnhan.Location = new System.Drawing.Point(632, 226);
            this.txtbTinnhan.Multiline = true;
            this.txtbTinnhan.Name = "txtbTinnhan";
            this.txtbTinnhan.ReadOnly = true;
            this.txtbTinnhan.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtbTinnhan.Size = new System.Drawing.Size(220, 220);
            this.txtbTinnhan.TabIndex = 7;
            // 
            // txtbNhap
            // 
            this.txtbNhap.Location = new System.Drawing.Point(632, 456);
            this.txtbNhap.Name = "txtbNhap";
            this.txtbNhap.Size = new System.Drawing.Size(150, 20);
            this.txtbNhap.TabIndex = 8;
            // 
            // btnGui
            // 
            this.btnGui.Location = new System.Drawing.Point(788, 454);
            this.btnGui.Name = "btnGui";
            this.btnGui.Size = new System.Drawing.Size(64, 23);
            this.btnGui.TabIndex = 9;
            this.btnGui.Text = "Gửi";
            this.btnGui.UseVisualStyleBackColor = true;
            this.btnGui.Click += new System.EventHandler(this.btnGui_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(864, 499);
            this.Controls.Add(this.btnGui);
            this.Controls.Add(this.txtbNhap);
            this.Controls.Add(this.txtbTinnhan);
            this.Controls.Add(this.prgbThoigian);
            this.Controls.Add(this.btnLAN);
            this.Controls.Add(this.txtbIP);
            this.Controls.Add(this.txtbLuot);
            this.Controls.Add(this.pctbMark);
            this.Controls.Add(this.pnlBanco);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Caro";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctbMark)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuMenu;
        internal System.Windows.Forms.ToolStripMenuItem mnuVanmoi;
        internal System.Windows.Forms.ToolStripMenuItem mnuUndo;
        private System.Windows.Forms.ToolStripMenuItem mnuThoat;
        private System.Windows.Forms.Panel pnlBanco;
        private System.Windows.Forms.PictureBox pctbMark;
        private System.Windows.Forms.TextBox txtbLuot;
        internal System.Windows.Forms.TextBox txtbIP;
        internal System.Windows.Forms.Button btnLAN;
        internal System.Windows.Forms.ProgressBar prgbThoigian;
        internal System.Windows.Forms.Timer tmThoigian;
        internal System.Windows.Forms.TextBox txtbTinnhan;
        internal System.Windows.Forms.TextBox txtbNhap;
        internal System.Windows.Forms.Button btnGui;
    }
}
