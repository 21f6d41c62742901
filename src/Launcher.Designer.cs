namespace DUpdateder
{
    partial class Launcher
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Launcher));
            this.bt_checkUpdates = new System.Windows.Forms.Button();
            this.bt_play = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lb_status = new System.Windows.Forms.ToolStripStatusLabel();
            this.pb_update = new System.Windows.Forms.ToolStripProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bt_checkUpdates
            // 
            this.bt_checkUpdates.Enabled = false;
            this.bt_checkUpdates.Location = new System.Drawing.Point(423, 228);
            this.bt_checkUpdates.Name = "bt_checkUpdates";
            this.bt_checkUpdates.Size = new System.Drawing.Size(147, 63);
            this.bt_checkUpdates.TabIndex = 3;
            this.bt_checkUpdates.Text = "Check for Updates";
            this.bt_checkUpdates.UseVisualStyleBackColor = true;
            this.bt_checkUpdates.Click += new System.EventHandler(this.bt_checkUpdates_Click);
            // 
            // bt_play
            // 
            this.bt_play.Location = new System.Drawing.Point(423, 159);
            this.bt_play.Name = "bt_play";
            this.bt_play.Size = new System.Drawing.Size(147, 63);
            this.bt_play.TabIndex = 2;
            this.bt_play.Text = "Play";
            this.bt_play.UseVisualStyleBackColor = true;
            this.bt_play.Click += new System.EventHandler(this.bt_play_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lb_status,
            this.pb_update});
            this.statusStrip1.Location = new System.Drawing.Point(0, 377);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(582, 26);
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lb_status
            // 
            this.lb_status.Name = "lb_status";
            this.lb_status.Size = new System.Drawing.Size(50, 20);
            this.lb_status.Text = "Ready";
            // 
            // pb_update
            // 
            this.pb_update.Name = "pb_update";
            this.pb_update.Size = new System.Drawing.Size(100, 18);
            this.pb_update.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 300;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Launcher
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::DUpdateder.Properties.Resources.TGD;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(582, 403);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.bt_checkUpdates);
            this.Controls.Add(this.bt_play);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(600, 450);
            this.MinimumSize = new System.Drawing.Size(600, 450);
            this.Name = "Launcher";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Launcher_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button bt_checkUpdates;
        private System.Windows.Forms.Button bt_play;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lb_status;
        private System.Windows.Forms.ToolStripProgressBar pb_update;
        private System.Windows.Forms.Timer timer1;
    }
}
