namespace DAS_Main
{
    partial class frmBleManager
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dgDeviceList = new System.Windows.Forms.DataGridView();
            this.dgSearchList = new System.Windows.Forms.DataGridView();
            this.btnSearch = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtDeviceName = new System.Windows.Forms.TextBox();
            this.btnDeviceBind = new System.Windows.Forms.Button();
            this.lblDeviceId = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblDeviceMac = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnTest = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.chklstPointList = new System.Windows.Forms.CheckedListBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.chkStatus = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnAddNew = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.rtbText = new System.Windows.Forms.RichTextBox();
            this.btnPairCancel = new System.Windows.Forms.Button();
            this.lblPairInfo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgDeviceList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgSearchList)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "已配对设备";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 212);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 15);
            this.label2.TabIndex = 1;
            this.label2.Text = "已发现设备";
            // 
            // dgDeviceList
            // 
            this.dgDeviceList.AllowUserToAddRows = false;
            this.dgDeviceList.AllowUserToDeleteRows = false;
            this.dgDeviceList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgDeviceList.Location = new System.Drawing.Point(12, 36);
            this.dgDeviceList.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dgDeviceList.Name = "dgDeviceList";
            this.dgDeviceList.ReadOnly = true;
            this.dgDeviceList.RowTemplate.Height = 27;
            this.dgDeviceList.Size = new System.Drawing.Size(825, 158);
            this.dgDeviceList.TabIndex = 2;
            this.dgDeviceList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgDeviceList_CellClick);
            this.dgDeviceList.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgDeviceList_CellContentClick);
            this.dgDeviceList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgDeviceList_CellDoubleClick);
            // 
            // dgSearchList
            // 
            this.dgSearchList.AllowUserToAddRows = false;
            this.dgSearchList.AllowUserToDeleteRows = false;
            this.dgSearchList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgSearchList.Location = new System.Drawing.Point(12, 241);
            this.dgSearchList.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dgSearchList.Name = "dgSearchList";
            this.dgSearchList.ReadOnly = true;
            this.dgSearchList.RowTemplate.Height = 27;
            this.dgSearchList.Size = new System.Drawing.Size(825, 158);
            this.dgSearchList.TabIndex = 3;
            this.dgSearchList.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgSearchList_CellContentClick);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(134, 205);
            this.btnSearch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(99, 28);
            this.btnSearch.TabIndex = 4;
            this.btnSearch.Text = "搜索";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtDeviceName);
            this.groupBox1.Controls.Add(this.btnDeviceBind);
            this.groupBox1.Controls.Add(this.lblDeviceId);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.lblDeviceMac);
            this.groupBox1.Controls.Add(this.lblStatus);
            this.groupBox1.Controls.Add(this.btnTest);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.chklstPointList);
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.chkStatus);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.btnSave);
            this.groupBox1.Location = new System.Drawing.Point(284, 36);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Size = new System.Drawing.Size(373, 376);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "添加/编辑";
            this.groupBox1.Visible = false;
            // 
            // txtDeviceName
            // 
            this.txtDeviceName.Location = new System.Drawing.Point(87, 24);
            this.txtDeviceName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtDeviceName.Name = "txtDeviceName";
            this.txtDeviceName.Size = new System.Drawing.Size(267, 25);
            this.txtDeviceName.TabIndex = 5;
            // 
            // btnDeviceBind
            // 
            this.btnDeviceBind.Location = new System.Drawing.Point(287, 114);
            this.btnDeviceBind.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnDeviceBind.Name = "btnDeviceBind";
            this.btnDeviceBind.Size = new System.Drawing.Size(67, 35);
            this.btnDeviceBind.TabIndex = 22;
            this.btnDeviceBind.Text = "配对";
            this.btnDeviceBind.UseVisualStyleBackColor = true;
            this.btnDeviceBind.Visible = false;
            // 
            // lblDeviceId
            // 
            this.lblDeviceId.AutoSize = true;
            this.lblDeviceId.Location = new System.Drawing.Point(205, 58);
            this.lblDeviceId.Name = "lblDeviceId";
            this.lblDeviceId.Size = new System.Drawing.Size(95, 15);
            this.lblDeviceId.TabIndex = 21;
            this.lblDeviceId.Text = "lblDeviceId";
            this.lblDeviceId.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 306);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 15);
            this.label3.TabIndex = 20;
            this.label3.Text = "状态";
            this.label3.Visible = false;
            // 
            // lblDeviceMac
            // 
            this.lblDeviceMac.AutoSize = true;
            this.lblDeviceMac.Location = new System.Drawing.Point(85, 58);
            this.lblDeviceMac.Name = "lblDeviceMac";
            this.lblDeviceMac.Size = new System.Drawing.Size(79, 15);
            this.lblDeviceMac.TabIndex = 19;
            this.lblDeviceMac.Text = "DeviceMac";
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(85, 86);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(133, 19);
            this.lblStatus.TabIndex = 18;
            this.lblStatus.Text = "lblStatus";
            this.lblStatus.Visible = false;
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(288, 75);
            this.btnTest.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(67, 35);
            this.btnTest.TabIndex = 17;
            this.btnTest.Text = "测试";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Visible = false;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 179);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 15);
            this.label5.TabIndex = 15;
            this.label5.Text = "测点";
            // 
            // chklstPointList
            // 
            this.chklstPointList.CheckOnClick = true;
            this.chklstPointList.FormattingEnabled = true;
            this.chklstPointList.Location = new System.Drawing.Point(87, 114);
            this.chklstPointList.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chklstPointList.Name = "chklstPointList";
            this.chklstPointList.Size = new System.Drawing.Size(267, 184);
            this.chklstPointList.TabIndex = 14;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(208, 328);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(93, 35);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 89);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 15);
            this.label4.TabIndex = 11;
            this.label4.Text = "测试值";
            this.label4.Visible = false;
            // 
            // chkStatus
            // 
            this.chkStatus.AutoSize = true;
            this.chkStatus.Location = new System.Drawing.Point(87, 305);
            this.chkStatus.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkStatus.Name = "chkStatus";
            this.chkStatus.Size = new System.Drawing.Size(59, 19);
            this.chkStatus.TabIndex = 10;
            this.chkStatus.Text = "启用";
            this.chkStatus.UseVisualStyleBackColor = true;
            this.chkStatus.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(11, 58);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(61, 15);
            this.label6.TabIndex = 7;
            this.label6.Text = "设备MAC";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(11, 28);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(67, 15);
            this.label7.TabIndex = 4;
            this.label7.Text = "设备编号";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(87, 328);
            this.btnSave.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(93, 35);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnAddNew
            // 
            this.btnAddNew.Location = new System.Drawing.Point(762, 211);
            this.btnAddNew.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnAddNew.Name = "btnAddNew";
            this.btnAddNew.Size = new System.Drawing.Size(75, 22);
            this.btnAddNew.TabIndex = 6;
            this.btnAddNew.Text = "添加";
            this.btnAddNew.UseVisualStyleBackColor = true;
            this.btnAddNew.Visible = false;
            this.btnAddNew.Click += new System.EventHandler(this.btnAddNew_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(195, 9);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(562, 15);
            this.label8.TabIndex = 7;
            this.label8.Text = "注意：蓝牙设备需要进入广播状态才能被搜索和链接，请长按设备按键进入广播状态";
            // 
            // rtbText
            // 
            this.rtbText.Location = new System.Drawing.Point(12, 413);
            this.rtbText.Name = "rtbText";
            this.rtbText.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
            this.rtbText.Size = new System.Drawing.Size(825, 413);
            this.rtbText.TabIndex = 8;
            this.rtbText.Text = "";
            this.rtbText.Visible = false;
            // 
            // btnPairCancel
            // 
            this.btnPairCancel.Location = new System.Drawing.Point(239, 205);
            this.btnPairCancel.Name = "btnPairCancel";
            this.btnPairCancel.Size = new System.Drawing.Size(91, 28);
            this.btnPairCancel.TabIndex = 10;
            this.btnPairCancel.Text = "取消配对";
            this.btnPairCancel.UseVisualStyleBackColor = true;
            this.btnPairCancel.Visible = false;
            this.btnPairCancel.Click += new System.EventHandler(this.btnPairCancel_Click);
            // 
            // lblPairInfo
            // 
            this.lblPairInfo.AutoSize = true;
            this.lblPairInfo.Location = new System.Drawing.Point(336, 212);
            this.lblPairInfo.Name = "lblPairInfo";
            this.lblPairInfo.Size = new System.Drawing.Size(76, 15);
            this.lblPairInfo.TabIndex = 11;
            this.lblPairInfo.Text = "配对中...";
            this.lblPairInfo.Visible = false;
            // 
            // frmBleManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(852, 429);
            this.Controls.Add(this.lblPairInfo);
            this.Controls.Add(this.btnPairCancel);
            this.Controls.Add(this.rtbText);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.btnAddNew);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.dgSearchList);
            this.Controls.Add(this.dgDeviceList);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBleManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "蓝牙设备管理";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmBleManager_FormClosed);
            this.Load += new System.EventHandler(this.frmBleManager_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgDeviceList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgSearchList)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView dgDeviceList;
        private System.Windows.Forms.DataGridView dgSearchList;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblDeviceMac;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckedListBox chklstPointList;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkStatus;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtDeviceName;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnAddNew;
        private System.Windows.Forms.Label lblDeviceId;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.RichTextBox rtbText;
        private System.Windows.Forms.Button btnDeviceBind;
        private System.Windows.Forms.Button btnPairCancel;
        private System.Windows.Forms.Label lblPairInfo;
    }
}
