namespace DAS_Main
{
    partial class frmQualityReport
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
            this.chartReport = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.lblPoint = new System.Windows.Forms.Label();
            this.cboPoint = new System.Windows.Forms.ComboBox();
            this.dgReport = new System.Windows.Forms.DataGridView();
            this.colItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.chartReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgReport)).BeginInit();
            this.SuspendLayout();
            // 
            // chartReport
            // 
            this.chartReport.Location = new System.Drawing.Point(12, 12);
            this.chartReport.Name = "chartReport";
            this.chartReport.Size = new System.Drawing.Size(800, 500);
            this.chartReport.TabIndex = 0;
            // 
            // lblPoint
            // 
            this.lblPoint.AutoSize = true;
            this.lblPoint.Location = new System.Drawing.Point(830, 16);
            this.lblPoint.Name = "lblPoint";
            this.lblPoint.Size = new System.Drawing.Size(37, 15);
            this.lblPoint.TabIndex = 1;
            this.lblPoint.Text = "测点";
            // 
            // cboPoint
            // 
            this.cboPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPoint.Location = new System.Drawing.Point(890, 12);
            this.cboPoint.Name = "cboPoint";
            this.cboPoint.Size = new System.Drawing.Size(180, 23);
            this.cboPoint.TabIndex = 2;
            this.cboPoint.SelectedIndexChanged += new System.EventHandler(this.cboPoint_SelectedIndexChanged);
            // 
            // dgReport
            // 
            this.dgReport.AllowUserToAddRows = false;
            this.dgReport.AllowUserToDeleteRows = false;
            this.dgReport.ColumnHeadersVisible = false;
            this.dgReport.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colItem,
            this.colValue});
            this.dgReport.Location = new System.Drawing.Point(830, 45);
            this.dgReport.Name = "dgReport";
            this.dgReport.ReadOnly = true;
            this.dgReport.RowHeadersVisible = false;
            this.dgReport.RowTemplate.Height = 27;
            this.dgReport.Size = new System.Drawing.Size(240, 467);
            this.dgReport.TabIndex = 3;
            // 
            // colItem
            // 
            this.colItem.Name = "colItem";
            this.colItem.Width = 100;
            // 
            // colValue
            // 
            this.colValue.Name = "colValue";
            this.colValue.Width = 100;
            // 
            // frmQualityReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1084, 524);
            this.Controls.Add(this.chartReport);
            this.Controls.Add(this.lblPoint);
            this.Controls.Add(this.cboPoint);
            this.Controls.Add(this.dgReport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmQualityReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "质量报告";
            this.Load += new System.EventHandler(this.frmQualityReport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.chartReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgReport)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataVisualization.Charting.Chart chartReport;
        private System.Windows.Forms.Label lblPoint;
        private System.Windows.Forms.ComboBox cboPoint;
        private System.Windows.Forms.DataGridView dgReport;
        private System.Windows.Forms.DataGridViewTextBoxColumn colItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue;
    }
}
