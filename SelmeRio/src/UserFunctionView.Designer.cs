namespace SelmeRio
{
    partial class UserFunctionView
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
            this.roundedPanel1 = new TELDEROGenericCommonUI.Controls.RoundedPanel();
            this.cPanel1 = new System.Windows.Forms.Panel();
            this.roundedPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // roundedPanel1
            // 
            this.roundedPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.roundedPanel1.AutoScroll = true;
            this.roundedPanel1.AutoScrollMinSize = new System.Drawing.Size(275, 271);
            this.roundedPanel1.BackColor = System.Drawing.Color.Transparent;
            this.roundedPanel1.BorderColor = System.Drawing.Color.Green;
            this.roundedPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.roundedPanel1.BorderWidth = 2;
            this.roundedPanel1.Controls.Add(this.cPanel1);
            this.roundedPanel1.Curvature = 8;
            this.roundedPanel1.Location = new System.Drawing.Point(12, 12);
            this.roundedPanel1.Name = "roundedPanel1";
            this.roundedPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.roundedPanel1.Size = new System.Drawing.Size(275, 271);
            this.roundedPanel1.TabIndex = 0;
            // 
            // cPanel1
            // 
            this.cPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cPanel1.AutoScroll = true;
            this.cPanel1.BackColor = System.Drawing.Color.Transparent;
            this.cPanel1.Location = new System.Drawing.Point(4, 6);
            this.cPanel1.Margin = new System.Windows.Forms.Padding(5);
            this.cPanel1.Name = "cPanel1";
            this.cPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.cPanel1.Size = new System.Drawing.Size(265, 261);
            this.cPanel1.TabIndex = 4;
            // 
            // UserFunctionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.roundedPanel1);
            this.Name = "UserFunctionView";
            this.Size = new System.Drawing.Size(303, 296);
            this.roundedPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private TELDEROGenericCommonUI.Controls.RoundedPanel roundedPanel1;
        private System.Windows.Forms.Panel cPanel1;
    }
}
