namespace Friendeye
{
    partial class Options
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btCloseOptions = new System.Windows.Forms.Button();
            this.udOpacity = new System.Windows.Forms.DomainUpDown();
            this.btQuit = new System.Windows.Forms.Button();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.rbColorBlack = new System.Windows.Forms.RadioButton();
            this.rbColorSepia = new System.Windows.Forms.RadioButton();
            this.rbColorGreen = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // btCloseOptions
            // 
            this.btCloseOptions.FlatAppearance.BorderSize = 0;
            this.btCloseOptions.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btCloseOptions.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DimGray;
            this.btCloseOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btCloseOptions.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btCloseOptions.Image = global::Friendeye.Properties.Resources.opt_back48;
            this.btCloseOptions.Location = new System.Drawing.Point(12, 12);
            this.btCloseOptions.Name = "btCloseOptions";
            this.btCloseOptions.Size = new System.Drawing.Size(177, 57);
            this.btCloseOptions.TabIndex = 0;
            this.btCloseOptions.Text = "   Close Options";
            this.btCloseOptions.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btCloseOptions.UseVisualStyleBackColor = true;
            this.btCloseOptions.Click += new System.EventHandler(this.btCloseOptions_Click);
            // 
            // udOpacity
            // 
            this.udOpacity.BackColor = System.Drawing.Color.Gray;
            this.udOpacity.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.udOpacity.Location = new System.Drawing.Point(69, 103);
            this.udOpacity.Name = "udOpacity";
            this.udOpacity.Size = new System.Drawing.Size(120, 25);
            this.udOpacity.TabIndex = 1;
            this.udOpacity.Text = "domainUpDown1";
            this.udOpacity.MouseEnter += new System.EventHandler(this.udOpacity_MouseEnter);
            this.udOpacity.MouseLeave += new System.EventHandler(this.udOpacity_MouseLeave);
            this.udOpacity.TextChanged += new System.EventHandler(this.udOpacity_TextChanged);
            // 
            // btQuit
            // 
            this.btQuit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btQuit.FlatAppearance.BorderSize = 0;
            this.btQuit.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btQuit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DimGray;
            this.btQuit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btQuit.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btQuit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btQuit.Image = global::Friendeye.Properties.Resources.shutdow_red48;
            this.btQuit.Location = new System.Drawing.Point(549, 12);
            this.btQuit.Name = "btQuit";
            this.btQuit.Size = new System.Drawing.Size(104, 57);
            this.btQuit.TabIndex = 2;
            this.btQuit.Text = "Quit";
            this.btQuit.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btQuit.UseVisualStyleBackColor = true;
            this.btQuit.Click += new System.EventHandler(this.btQuit_Click);
            // 
            // trackBar1
            // 
            this.trackBar1.Location = new System.Drawing.Point(12, 134);
            this.trackBar1.Maximum = 9;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(641, 45);
            this.trackBar1.TabIndex = 3;
            this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // rbColorBlack
            // 
            this.rbColorBlack.AutoSize = true;
            this.rbColorBlack.FlatAppearance.BorderSize = 0;
            this.rbColorBlack.FlatAppearance.CheckedBackColor = System.Drawing.Color.Black;
            this.rbColorBlack.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Black;
            this.rbColorBlack.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Black;
            this.rbColorBlack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbColorBlack.Location = new System.Drawing.Point(125, 284);
            this.rbColorBlack.Name = "rbColorBlack";
            this.rbColorBlack.Size = new System.Drawing.Size(63, 25);
            this.rbColorBlack.TabIndex = 4;
            this.rbColorBlack.TabStop = true;
            this.rbColorBlack.Text = "Black";
            this.rbColorBlack.UseVisualStyleBackColor = true;
            this.rbColorBlack.CheckedChanged += new System.EventHandler(this.rbColorBlack_CheckedChanged);
            // 
            // rbColorSepia
            // 
            this.rbColorSepia.AutoSize = true;
            this.rbColorSepia.FlatAppearance.BorderSize = 0;
            this.rbColorSepia.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(30)))), ((int)(((byte)(0)))));
            this.rbColorSepia.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbColorSepia.Location = new System.Drawing.Point(125, 315);
            this.rbColorSepia.Name = "rbColorSepia";
            this.rbColorSepia.Size = new System.Drawing.Size(65, 25);
            this.rbColorSepia.TabIndex = 5;
            this.rbColorSepia.TabStop = true;
            this.rbColorSepia.Text = "Sepia";
            this.rbColorSepia.UseVisualStyleBackColor = true;
            this.rbColorSepia.CheckedChanged += new System.EventHandler(this.rbColorSepia_CheckedChanged);
            // 
            // rbColorGreen
            // 
            this.rbColorGreen.AutoSize = true;
            this.rbColorGreen.FlatAppearance.BorderSize = 0;
            this.rbColorGreen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(30)))), ((int)(((byte)(0)))));
            this.rbColorGreen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbColorGreen.Location = new System.Drawing.Point(125, 346);
            this.rbColorGreen.Name = "rbColorGreen";
            this.rbColorGreen.Size = new System.Drawing.Size(69, 25);
            this.rbColorGreen.TabIndex = 6;
            this.rbColorGreen.TabStop = true;
            this.rbColorGreen.Text = "Green";
            this.rbColorGreen.UseVisualStyleBackColor = true;
            this.rbColorGreen.CheckedChanged += new System.EventHandler(this.rbColorGreen_CheckedChanged);
            // 
            // Options
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(665, 440);
            this.Controls.Add(this.rbColorGreen);
            this.Controls.Add(this.rbColorSepia);
            this.Controls.Add(this.rbColorBlack);
            this.Controls.Add(this.trackBar1);
            this.Controls.Add(this.btQuit);
            this.Controls.Add(this.udOpacity);
            this.Controls.Add(this.btCloseOptions);
            this.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "Options";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Options_Load);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btCloseOptions;
        private System.Windows.Forms.DomainUpDown udOpacity;
        private System.Windows.Forms.Button btQuit;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.RadioButton rbColorBlack;
        private System.Windows.Forms.RadioButton rbColorSepia;
        private System.Windows.Forms.RadioButton rbColorGreen;
    }
}
