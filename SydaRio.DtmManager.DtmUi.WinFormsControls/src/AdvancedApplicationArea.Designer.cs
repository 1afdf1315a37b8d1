namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    partial class AdvancedApplicationArea
    {
        private System.ComponentModel.IContainer _components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (_components != null))
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._splitter = new System.Windows.Forms.Splitter();
            this._applicationArea = new ApplicationArea();
            this._navigationArea = new NavigationTreeControl();
            this.SuspendLayout();
            // 
            // _splitter
            // 
            this._splitter.Location = new System.Drawing.Point(220, 0);
            this._splitter.Name = "_splitter";
            this._splitter.Size = new System.Drawing.Size(8, 375);
            this._splitter.TabIndex = 1;
            this._splitter.TabStop = false;
            // 
            // _applicationArea
            // 
            this._applicationArea.BackColor = System.Drawing.SystemColors.Control;
            this._applicationArea.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._applicationArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this._applicationArea.Location = new System.Drawing.Point(228, 0);
            this._applicationArea.Name = "_applicationArea";
            this._applicationArea.Size = new System.Drawing.Size(509, 375);
            this._applicationArea.TabIndex = 2;
            // 
            // _navigationArea
            // 
            this._navigationArea.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._navigationArea.Dock = System.Windows.Forms.DockStyle.Left;
            this._navigationArea.Location = new System.Drawing.Point(0, 0);
            this._navigationArea.Name = "_navigationArea";
            this._navigationArea.Size = new System.Drawing.Size(220, 375);
            this._navigationArea.TabIndex = 0;
            // 
            // AdvancedApplicationArea
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._applicationArea);
            this.Controls.Add(this._splitter);
            this.Controls.Add(this._navigationArea);
            this.Name = "AdvancedApplicationArea";
            this.Size = new System.Drawing.Size(737, 375);
            this.ResumeLayout(false);
        }

        private NavigationTreeControl _navigationArea;
        private System.Windows.Forms.Splitter _splitter;
        private ApplicationArea _applicationArea;
    }
}
