using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Threading;
using System.Collections.Generic;
using DAS_Models;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace DAS_Main
{
    public partial class frmMain : Form
    {
        #region 代码生成的 Windows 窗体设计器变量

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            AnnotationGroup annotationGroup1 = new AnnotationGroup();
            TextAnnotation textAnnotation1 = new TextAnnotation();
            TextAnnotation textAnnotation2 = new TextAnnotation();
            TextAnnotation textAnnotation3 = new TextAnnotation();
            AnnotationGroup annotationGroup2 = new AnnotationGroup();
            TextAnnotation textAnnotation4 = new TextAnnotation();
            TextAnnotation textAnnotation5 = new TextAnnotation();
            TextAnnotation textAnnotation6 = new TextAnnotation();
            ChartArea chartArea1 = new ChartArea();
            Legend legend1 = new Legend();
            Series series1 = new Series();
            Title title1 = new Title();
            Title title2 = new Title();
            TextAnnotation textAnnotation7 = new TextAnnotation();
            Series series2 = new Series();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.gbStatistics = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnPicLoad = new System.Windows.Forms.Button();
            this.lblPicBoxLink = new System.Windows.Forms.LinkLabel();
            this.picBox = new System.Windows.Forms.PictureBox();
            this.dgConfig = new System.Windows.Forms.DataGridView();
            this.gbData = new System.Windows.Forms.GroupBox();
            this.lblAlert = new System.Windows.Forms.Label();
            this.picAlert = new System.Windows.Forms.PictureBox();
            this.chkAlert = new System.Windows.Forms.CheckBox();
            this.chkMonitor = new System.Windows.Forms.CheckBox();
            this.btnListRowDelete = new System.Windows.Forms.Button();
            this.btnSetup = new System.Windows.Forms.Button();
            this.dgLast = new System.Windows.Forms.DataGridView();
            this.Num = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Point1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Point2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Point3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Point4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Point5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Point6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Point7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Point8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnCollection8 = new System.Windows.Forms.Button();
            this.btnCollection7 = new System.Windows.Forms.Button();
            this.btnCollection6 = new System.Windows.Forms.Button();
            this.btnCollection5 = new System.Windows.Forms.Button();
            this.btnCollection4 = new System.Windows.Forms.Button();
            this.btnCollection3 = new System.Windows.Forms.Button();
            this.btnCollection2 = new System.Windows.Forms.Button();
            this.cboPoint1 = new System.Windows.Forms.ComboBox();
            this.btnCollectionAll = new System.Windows.Forms.Button();
            this.btnCollection1 = new System.Windows.Forms.Button();
            this.timerDeviceNowData = new System.Windows.Forms.Timer(this.components);
            this.lblTime = new System.Windows.Forms.Label();
            this.timer2Now = new System.Windows.Forms.Timer(this.components);
            this.btnWinMax = new System.Windows.Forms.Button();
            this.pnlButtonGroup = new System.Windows.Forms.Panel();
            this.cboPoint8 = new System.Windows.Forms.ComboBox();
            this.cboPoint7 = new System.Windows.Forms.ComboBox();
            this.cboPoint6 = new System.Windows.Forms.ComboBox();
            this.cboPoint5 = new System.Windows.Forms.ComboBox();
            this.cboPoint4 = new System.Windows.Forms.ComboBox();
            this.cboPoint3 = new System.Windows.Forms.ComboBox();
            this.cboPoint2 = new System.Windows.Forms.ComboBox();
            this.chkAutoNoLimit = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtAutoLimit = new System.Windows.Forms.TextBox();
            this.btnTest1000 = new System.Windows.Forms.Button();
            this.rtbText = new System.Windows.Forms.RichTextBox();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtTimer1Interval = new System.Windows.Forms.TextBox();
            this.btnShowBleManagerWindows = new System.Windows.Forms.Button();
            this.btnShowManagerWindows = new System.Windows.Forms.Button();
            this.btnClearData = new System.Windows.Forms.Button();
            this.btnAutoStop = new System.Windows.Forms.Button();
            this.btnAutoStart = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.cboLanguage = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHisotry = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSave2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExport2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectManager = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsLoadImage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuQualityReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlDevice = new System.Windows.Forms.Panel();
            this.gbComDevice = new System.Windows.Forms.GroupBox();
            this.dgDeviceList = new System.Windows.Forms.DataGridView();
            this.btnChannelReset = new System.Windows.Forms.Button();
            this.btnSetupZero = new System.Windows.Forms.Button();
            this.gbBleDeviceList = new System.Windows.Forms.GroupBox();
            this.dgBleDeviceList = new System.Windows.Forms.DataGridView();
            this.pnlChart = new System.Windows.Forms.Panel();
            this.numBox2 = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.numBox1 = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chart2 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.timerBle = new System.Windows.Forms.Timer(this.components);
            this.timerBleCollect = new System.Windows.Forms.Timer(this.components);
            this.gbStatistics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgConfig)).BeginInit();
            this.gbData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAlert)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgLast)).BeginInit();
            this.pnlButtonGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.pnlDevice.SuspendLayout();
            this.gbComDevice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgDeviceList)).BeginInit();
            this.gbBleDeviceList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgBleDeviceList)).BeginInit();
            this.pnlChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBox1)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart2)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 5000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // gbStatistics
            // 
            this.gbStatistics.Controls.Add(this.label4);
            this.gbStatistics.Controls.Add(this.btnPicLoad);
            this.gbStatistics.Controls.Add(this.lblPicBoxLink);
            this.gbStatistics.Controls.Add(this.picBox);
            this.gbStatistics.Controls.Add(this.dgConfig);
            this.gbStatistics.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gbStatistics.Location = new System.Drawing.Point(12, 41);
            this.gbStatistics.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbStatistics.Name = "gbStatistics";
            this.gbStatistics.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbStatistics.Size = new System.Drawing.Size(1145, 290);
            this.gbStatistics.TabIndex = 10;
            this.gbStatistics.TabStop = false;
            this.gbStatistics.Text = "统计分析";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(940, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(97, 15);
            this.label4.TabIndex = 5;
            this.label4.Text = "点击图片放大";
            // 
            // btnPicLoad
            // 
            this.btnPicLoad.Location = new System.Drawing.Point(837, 20);
            this.btnPicLoad.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnPicLoad.Name = "btnPicLoad";
            this.btnPicLoad.Size = new System.Drawing.Size(97, 28);
            this.btnPicLoad.TabIndex = 4;
            this.btnPicLoad.Text = "加载图片";
            this.btnPicLoad.UseVisualStyleBackColor = true;
            this.btnPicLoad.Click += new System.EventHandler(this.btnPicLoad_Click);
            // 
            // lblPicBoxLink
            // 
            this.lblPicBoxLink.AutoSize = true;
            this.lblPicBoxLink.Location = new System.Drawing.Point(953, 148);
            this.lblPicBoxLink.Name = "lblPicBoxLink";
            this.lblPicBoxLink.Size = new System.Drawing.Size(97, 15);
            this.lblPicBoxLink.TabIndex = 3;
            this.lblPicBoxLink.TabStop = true;
            this.lblPicBoxLink.Text = "双击打开图片";
            this.lblPicBoxLink.Visible = false;
            this.lblPicBoxLink.DoubleClick += new System.EventHandler(this.lblPicBoxLink_DoubleClick);
            // 
            // picBox
            // 
            this.picBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picBox.Location = new System.Drawing.Point(837, 50);
            this.picBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.picBox.Name = "picBox";
            this.picBox.Size = new System.Drawing.Size(302, 240);
            this.picBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picBox.TabIndex = 2;
            this.picBox.TabStop = false;
            this.picBox.Click += new System.EventHandler(this.picBox_Click);
            this.picBox.DoubleClick += new System.EventHandler(this.picBox_DoubleClick);
            // 
            // dgConfig
            // 
            this.dgConfig.AllowUserToAddRows = false;
            this.dgConfig.AllowUserToDeleteRows = false;
            this.dgConfig.AllowUserToResizeColumns = false;
            this.dgConfig.AllowUserToResizeRows = false;
            this.dgConfig.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgConfig.Location = new System.Drawing.Point(3, 24);
            this.dgConfig.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dgConfig.Name = "dgConfig";
            this.dgConfig.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgConfig.RowTemplate.Height = 27;
            this.dgConfig.Size = new System.Drawing.Size(828, 370);
            this.dgConfig.TabIndex = 1;
            this.dgConfig.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgConfig_CellValueChanged);
            // 
            // gbData
            // 
            this.gbData.Controls.Add(this.lblAlert);
            this.gbData.Controls.Add(this.picAlert);
            this.gbData.Controls.Add(this.chkAlert);
            this.gbData.Controls.Add(this.chkMonitor);
            this.gbData.Controls.Add(this.btnListRowDelete);
            this.gbData.Controls.Add(this.btnSetup);
            this.gbData.Controls.Add(this.dgLast);
            this.gbData.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gbData.Location = new System.Drawing.Point(5, 541);
            this.gbData.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbData.Name = "gbData";
            this.gbData.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbData.Size = new System.Drawing.Size(1145, 275);
            this.gbData.TabIndex = 11;
            this.gbData.TabStop = false;
            this.gbData.Text = "采集数据";
            // 
            // lblAlert
            // 
            this.lblAlert.BackColor = System.Drawing.Color.Gray;
            this.lblAlert.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblAlert.Location = new System.Drawing.Point(508, 32);
            this.lblAlert.Name = "lblAlert";
            this.lblAlert.Size = new System.Drawing.Size(397, 20);
            this.lblAlert.TabIndex = 37;
            this.lblAlert.Text = "lblAlert";
            // 
            // picAlert
            // 
            this.picAlert.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picAlert.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picAlert.Image = ((System.Drawing.Image)(resources.GetObject("picAlert.Image")));
            this.picAlert.Location = new System.Drawing.Point(1099, 22);
            this.picAlert.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.picAlert.Name = "picAlert";
            this.picAlert.Size = new System.Drawing.Size(35, 32);
            this.picAlert.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picAlert.TabIndex = 36;
            this.picAlert.TabStop = false;
            this.picAlert.Visible = false;
            // 
            // chkAlert
            // 
            this.chkAlert.AutoSize = true;
            this.chkAlert.Location = new System.Drawing.Point(259, 32);
            this.chkAlert.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkAlert.Name = "chkAlert";
            this.chkAlert.Size = new System.Drawing.Size(89, 19);
            this.chkAlert.TabIndex = 35;
            this.chkAlert.Text = "声音报警";
            this.chkAlert.UseVisualStyleBackColor = true;
            this.chkAlert.CheckedChanged += new System.EventHandler(this.chkAlert_CheckedChanged);
            // 
            // chkMonitor
            // 
            this.chkMonitor.AutoSize = true;
            this.chkMonitor.Location = new System.Drawing.Point(381, 32);
            this.chkMonitor.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkMonitor.Name = "chkMonitor";
            this.chkMonitor.Size = new System.Drawing.Size(89, 19);
            this.chkMonitor.TabIndex = 34;
            this.chkMonitor.Text = "实时监控";
            this.chkMonitor.UseVisualStyleBackColor = true;
            this.chkMonitor.CheckedChanged += new System.EventHandler(this.chkMonitor_CheckedChanged);
            // 
            // btnListRowDelete
            // 
            this.btnListRowDelete.Location = new System.Drawing.Point(133, 24);
            this.btnListRowDelete.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnListRowDelete.Name = "btnListRowDelete";
            this.btnListRowDelete.Size = new System.Drawing.Size(99, 35);
            this.btnListRowDelete.TabIndex = 33;
            this.btnListRowDelete.Text = "删除选中行";
            this.btnListRowDelete.UseVisualStyleBackColor = true;
            this.btnListRowDelete.Click += new System.EventHandler(this.btnListRowDelete_Click);
            // 
            // btnSetup
            // 
            this.btnSetup.Image = ((System.Drawing.Image)(resources.GetObject("btnSetup.Image")));
            this.btnSetup.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSetup.Location = new System.Drawing.Point(15, 24);
            this.btnSetup.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSetup.Name = "btnSetup";
            this.btnSetup.Size = new System.Drawing.Size(113, 35);
            this.btnSetup.TabIndex = 10;
            this.btnSetup.Text = "序号配置";
            this.btnSetup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSetup.UseVisualStyleBackColor = true;
            this.btnSetup.Click += new System.EventHandler(this.btnSetup_Click);
            // 
            // dgLast
            // 
            this.dgLast.AllowUserToAddRows = false;
            this.dgLast.AllowUserToDeleteRows = false;
            this.dgLast.AllowUserToResizeColumns = false;
            this.dgLast.AllowUserToResizeRows = false;
            this.dgLast.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
            this.dgLast.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgLast.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Num,
            this.Point1,
            this.Point2,
            this.Point3,
            this.Point4,
            this.Point5,
            this.Point6,
            this.Point7,
            this.Point8,
            this.Status});
            this.dgLast.Location = new System.Drawing.Point(0, 65);
            this.dgLast.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dgLast.Name = "dgLast";
            this.dgLast.ReadOnly = true;
            this.dgLast.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgLast.RowTemplate.Height = 27;
            this.dgLast.Size = new System.Drawing.Size(1133, 204);
            this.dgLast.TabIndex = 0;
            this.dgLast.VirtualMode = true;
            this.dgLast.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgLast_CellClick);
            // 
            // Num
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Num.DefaultCellStyle = dataGridViewCellStyle1;
            this.Num.FillWeight = 70F;
            this.Num.HeaderText = "序号";
            this.Num.Name = "Num";
            this.Num.ReadOnly = true;
            this.Num.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Num.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Num.Width = 70;
            // 
            // Point1
            // 
            this.Point1.FillWeight = 80F;
            this.Point1.HeaderText = "测点1";
            this.Point1.Name = "Point1";
            this.Point1.ReadOnly = true;
            this.Point1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Point1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Point1.Width = 80;
            // 
            // Point2
            // 
            this.Point2.FillWeight = 80F;
            this.Point2.HeaderText = "测点2";
            this.Point2.Name = "Point2";
            this.Point2.ReadOnly = true;
            this.Point2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Point2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Point2.Width = 80;
            // 
            // Point3
            // 
            this.Point3.FillWeight = 80F;
            this.Point3.HeaderText = "测点3";
            this.Point3.Name = "Point3";
            this.Point3.ReadOnly = true;
            this.Point3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Point3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Point3.Width = 80;
            // 
            // Point4
            // 
            this.Point4.FillWeight = 80F;
            this.Point4.HeaderText = "测点4";
            this.Point4.Name = "Point4";
            this.Point4.ReadOnly = true;
            this.Point4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Point4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Point4.Width = 80;
            // 
            // Point5
            // 
            this.Point5.FillWeight = 80F;
            this.Point5.HeaderText = "测点5";
            this.Point5.Name = "Point5";
            this.Point5.ReadOnly = true;
            this.Point5.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Point5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Point5.Width = 80;
            // 
            // Point6
            // 
            this.Point6.FillWeight = 80F;
            this.Point6.HeaderText = "测点6";
            this.Point6.Name = "Point6";
            this.Point6.ReadOnly = true;
            this.Point6.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Point6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Point6.Width = 80;
            // 
            // Point7
            // 
            this.Point7.FillWeight = 80F;
            this.Point7.HeaderText = "测点7";
            this.Point7.Name = "Point7";
            this.Point7.ReadOnly = true;
            this.Point7.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Point7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Point7.Width = 80;
            // 
            // Point8
            // 
            this.Point8.FillWeight = 80F;
            this.Point8.HeaderText = "测点8";
            this.Point8.Name = "Point8";
            this.Point8.ReadOnly = true;
            this.Point8.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Point8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Point8.Width = 80;
            // 
            // Status
            // 
            this.Status.FillWeight = 80F;
            this.Status.HeaderText = "OK/NG";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Status.Width = 80;
            // 
            // btnCollection8
            // 
            this.btnCollection8.Location = new System.Drawing.Point(251, 326);
            this.btnCollection8.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCollection8.Name = "btnCollection8";
            this.btnCollection8.Size = new System.Drawing.Size(104, 35);
            this.btnCollection8.TabIndex = 38;
            this.btnCollection8.Text = "采集8";
            this.btnCollection8.UseVisualStyleBackColor = true;
            this.btnCollection8.Click += new System.EventHandler(this.btnCollection_Click);
            // 
            // btnCollection7
            // 
            this.btnCollection7.Location = new System.Drawing.Point(16, 326);
            this.btnCollection7.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCollection7.Name = "btnCollection7";
            this.btnCollection7.Size = new System.Drawing.Size(104, 35);
            this.btnCollection7.TabIndex = 38;
            this.btnCollection7.Text = "采集7";
            this.btnCollection7.UseVisualStyleBackColor = true;
            this.btnCollection7.Click += new System.EventHandler(this.btnCollection_Click);
            // 
            // btnCollection6
            // 
            this.btnCollection6.Location = new System.Drawing.Point(251, 288);
            this.btnCollection6.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCollection6.Name = "btnCollection6";
            this.btnCollection6.Size = new System.Drawing.Size(104, 35);
            this.btnCollection6.TabIndex = 38;
            this.btnCollection6.Text = "采集6";
            this.btnCollection6.UseVisualStyleBackColor = true;
            this.btnCollection6.Click += new System.EventHandler(this.btnCollection_Click);
            // 
            // btnCollection5
            // 
            this.btnCollection5.Location = new System.Drawing.Point(16, 288);
            this.btnCollection5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCollection5.Name = "btnCollection5";
            this.btnCollection5.Size = new System.Drawing.Size(104, 35);
            this.btnCollection5.TabIndex = 38;
            this.btnCollection5.Text = "采集5";
            this.btnCollection5.UseVisualStyleBackColor = true;
            this.btnCollection5.Click += new System.EventHandler(this.btnCollection_Click);
            // 
            // btnCollection4
            // 
            this.btnCollection4.Location = new System.Drawing.Point(251, 248);
            this.btnCollection4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCollection4.Name = "btnCollection4";
            this.btnCollection4.Size = new System.Drawing.Size(104, 35);
            this.btnCollection4.TabIndex = 37;
            this.btnCollection4.Text = "采集4";
            this.btnCollection4.UseVisualStyleBackColor = true;
            this.btnCollection4.Click += new System.EventHandler(this.btnCollection_Click);
            // 
            // btnCollection3
            // 
            this.btnCollection3.Location = new System.Drawing.Point(16, 248);
            this.btnCollection3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCollection3.Name = "btnCollection3";
            this.btnCollection3.Size = new System.Drawing.Size(104, 35);
            this.btnCollection3.TabIndex = 36;
            this.btnCollection3.Text = "采集3";
            this.btnCollection3.UseVisualStyleBackColor = true;
            this.btnCollection3.Click += new System.EventHandler(this.btnCollection_Click);
            // 
            // btnCollection2
            // 
            this.btnCollection2.Location = new System.Drawing.Point(251, 209);
            this.btnCollection2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCollection2.Name = "btnCollection2";
            this.btnCollection2.Size = new System.Drawing.Size(104, 35);
            this.btnCollection2.TabIndex = 35;
            this.btnCollection2.Text = "采集2";
            this.btnCollection2.UseVisualStyleBackColor = true;
            this.btnCollection2.Click += new System.EventHandler(this.btnCollection_Click);
            // 
            // cboPoint1
            // 
            this.cboPoint1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPoint1.FormattingEnabled = true;
            this.cboPoint1.Location = new System.Drawing.Point(135, 216);
            this.cboPoint1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cboPoint1.Name = "cboPoint1";
            this.cboPoint1.Size = new System.Drawing.Size(37, 23);
            this.cboPoint1.TabIndex = 11;
            // 
            // btnCollectionAll
            // 
            this.btnCollectionAll.Location = new System.Drawing.Point(16, 372);
            this.btnCollectionAll.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCollectionAll.Name = "btnCollectionAll";
            this.btnCollectionAll.Size = new System.Drawing.Size(104, 35);
            this.btnCollectionAll.TabIndex = 9;
            this.btnCollectionAll.Text = "全部采集";
            this.btnCollectionAll.UseVisualStyleBackColor = true;
            this.btnCollectionAll.Click += new System.EventHandler(this.btnCollection_Click);
            // 
            // btnCollection1
            // 
            this.btnCollection1.Location = new System.Drawing.Point(16, 209);
            this.btnCollection1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCollection1.Name = "btnCollection1";
            this.btnCollection1.Size = new System.Drawing.Size(104, 35);
            this.btnCollection1.TabIndex = 1;
            this.btnCollection1.Text = "采集1";
            this.btnCollection1.UseVisualStyleBackColor = true;
            this.btnCollection1.Click += new System.EventHandler(this.btnCollection_Click);
            // 
            // timerDeviceNowData
            // 
            this.timerDeviceNowData.Interval = 60;
            this.timerDeviceNowData.Tick += new System.EventHandler(this.timerDeviceNowData_Tick);
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Font = new System.Drawing.Font("宋体", 14.14286F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTime.ForeColor = System.Drawing.Color.Red;
            this.lblTime.Location = new System.Drawing.Point(811, 18);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(58, 24);
            this.lblTime.TabIndex = 17;
            this.lblTime.Text = "时间";
            // 
            // timer2Now
            // 
            this.timer2Now.Enabled = true;
            this.timer2Now.Interval = 1000;
            this.timer2Now.Tick += new System.EventHandler(this.timer2Now_Tick);
            // 
            // btnWinMax
            // 
            this.btnWinMax.Location = new System.Drawing.Point(565, 11);
            this.btnWinMax.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnWinMax.Name = "btnWinMax";
            this.btnWinMax.Size = new System.Drawing.Size(95, 40);
            this.btnWinMax.TabIndex = 21;
            this.btnWinMax.Text = "全屏";
            this.btnWinMax.UseVisualStyleBackColor = true;
            this.btnWinMax.Visible = false;
            this.btnWinMax.Click += new System.EventHandler(this.btnWinMax_Click);
            // 
            // pnlButtonGroup
            // 
            this.pnlButtonGroup.AutoScroll = true;
            this.pnlButtonGroup.Controls.Add(this.cboPoint8);
            this.pnlButtonGroup.Controls.Add(this.cboPoint7);
            this.pnlButtonGroup.Controls.Add(this.cboPoint6);
            this.pnlButtonGroup.Controls.Add(this.cboPoint5);
            this.pnlButtonGroup.Controls.Add(this.cboPoint4);
            this.pnlButtonGroup.Controls.Add(this.cboPoint3);
            this.pnlButtonGroup.Controls.Add(this.cboPoint2);
            this.pnlButtonGroup.Controls.Add(this.btnCollection8);
            this.pnlButtonGroup.Controls.Add(this.chkAutoNoLimit);
            this.pnlButtonGroup.Controls.Add(this.btnCollectionAll);
            this.pnlButtonGroup.Controls.Add(this.btnCollection7);
            this.pnlButtonGroup.Controls.Add(this.label2);
            this.pnlButtonGroup.Controls.Add(this.btnCollection6);
            this.pnlButtonGroup.Controls.Add(this.txtAutoLimit);
            this.pnlButtonGroup.Controls.Add(this.btnCollection5);
            this.pnlButtonGroup.Controls.Add(this.btnTest1000);
            this.pnlButtonGroup.Controls.Add(this.btnCollection4);
            this.pnlButtonGroup.Controls.Add(this.rtbText);
            this.pnlButtonGroup.Controls.Add(this.btnCollection3);
            this.pnlButtonGroup.Controls.Add(this.picLogo);
            this.pnlButtonGroup.Controls.Add(this.btnCollection2);
            this.pnlButtonGroup.Controls.Add(this.cboPoint1);
            this.pnlButtonGroup.Controls.Add(this.label1);
            this.pnlButtonGroup.Controls.Add(this.txtTimer1Interval);
            this.pnlButtonGroup.Controls.Add(this.btnShowBleManagerWindows);
            this.pnlButtonGroup.Controls.Add(this.btnShowManagerWindows);
            this.pnlButtonGroup.Controls.Add(this.btnClearData);
            this.pnlButtonGroup.Controls.Add(this.btnCollection1);
            this.pnlButtonGroup.Controls.Add(this.btnAutoStop);
            this.pnlButtonGroup.Controls.Add(this.btnAutoStart);
            this.pnlButtonGroup.Controls.Add(this.btnClose);
            this.pnlButtonGroup.Controls.Add(this.btnOpen);
            this.pnlButtonGroup.Location = new System.Drawing.Point(1163, 572);
            this.pnlButtonGroup.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pnlButtonGroup.Name = "pnlButtonGroup";
            this.pnlButtonGroup.Size = new System.Drawing.Size(487, 454);
            this.pnlButtonGroup.TabIndex = 23;
            // 
            // cboPoint8
            // 
            this.cboPoint8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPoint8.FormattingEnabled = true;
            this.cboPoint8.Location = new System.Drawing.Point(361, 332);
            this.cboPoint8.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cboPoint8.Name = "cboPoint8";
            this.cboPoint8.Size = new System.Drawing.Size(37, 23);
            this.cboPoint8.TabIndex = 45;
            // 
            // cboPoint7
            // 
            this.cboPoint7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPoint7.FormattingEnabled = true;
            this.cboPoint7.Location = new System.Drawing.Point(135, 332);
            this.cboPoint7.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cboPoint7.Name = "cboPoint7";
            this.cboPoint7.Size = new System.Drawing.Size(37, 23);
            this.cboPoint7.TabIndex = 44;
            // 
            // cboPoint6
            // 
            this.cboPoint6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPoint6.FormattingEnabled = true;
            this.cboPoint6.Location = new System.Drawing.Point(361, 294);
            this.cboPoint6.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cboPoint6.Name = "cboPoint6";
            this.cboPoint6.Size = new System.Drawing.Size(37, 23);
            this.cboPoint6.TabIndex = 43;
            // 
            // cboPoint5
            // 
            this.cboPoint5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPoint5.FormattingEnabled = true;
            this.cboPoint5.Location = new System.Drawing.Point(135, 294);
            this.cboPoint5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cboPoint5.Name = "cboPoint5";
            this.cboPoint5.Size = new System.Drawing.Size(37, 23);
            this.cboPoint5.TabIndex = 42;
            // 
            // cboPoint4
            // 
            this.cboPoint4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPoint4.FormattingEnabled = true;
            this.cboPoint4.Location = new System.Drawing.Point(361, 255);
            this.cboPoint4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cboPoint4.Name = "cboPoint4";
            this.cboPoint4.Size = new System.Drawing.Size(37, 23);
            this.cboPoint4.TabIndex = 41;
            // 
            // cboPoint3
            // 
            this.cboPoint3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPoint3.FormattingEnabled = true;
            this.cboPoint3.Location = new System.Drawing.Point(135, 255);
            this.cboPoint3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cboPoint3.Name = "cboPoint3";
            this.cboPoint3.Size = new System.Drawing.Size(37, 23);
            this.cboPoint3.TabIndex = 40;
            // 
            // cboPoint2
            // 
            this.cboPoint2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPoint2.FormattingEnabled = true;
            this.cboPoint2.Location = new System.Drawing.Point(361, 216);
            this.cboPoint2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cboPoint2.Name = "cboPoint2";
            this.cboPoint2.Size = new System.Drawing.Size(37, 23);
            this.cboPoint2.TabIndex = 39;
            // 
            // chkAutoNoLimit
            // 
            this.chkAutoNoLimit.AutoSize = true;
            this.chkAutoNoLimit.Checked = true;
            this.chkAutoNoLimit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoNoLimit.Location = new System.Drawing.Point(152, 102);
            this.chkAutoNoLimit.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkAutoNoLimit.Name = "chkAutoNoLimit";
            this.chkAutoNoLimit.Size = new System.Drawing.Size(59, 19);
            this.chkAutoNoLimit.TabIndex = 35;
            this.chkAutoNoLimit.Text = "不限";
            this.chkAutoNoLimit.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 102);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 15);
            this.label2.TabIndex = 34;
            this.label2.Text = "样本数量";
            // 
            // txtAutoLimit
            // 
            this.txtAutoLimit.Location = new System.Drawing.Point(80, 100);
            this.txtAutoLimit.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtAutoLimit.Name = "txtAutoLimit";
            this.txtAutoLimit.Size = new System.Drawing.Size(40, 25);
            this.txtAutoLimit.TabIndex = 33;
            this.txtAutoLimit.Text = "5";
            this.txtAutoLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnTest1000
            // 
            this.btnTest1000.Location = new System.Drawing.Point(277, 100);
            this.btnTest1000.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnTest1000.Name = "btnTest1000";
            this.btnTest1000.Size = new System.Drawing.Size(124, 22);
            this.btnTest1000.TabIndex = 32;
            this.btnTest1000.Text = "插入1000条数据";
            this.btnTest1000.UseVisualStyleBackColor = true;
            this.btnTest1000.Visible = false;
            this.btnTest1000.Click += new System.EventHandler(this.btnTest1000_Click);
            // 
            // rtbText
            // 
            this.rtbText.Location = new System.Drawing.Point(83, 125);
            this.rtbText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rtbText.Name = "rtbText";
            this.rtbText.Size = new System.Drawing.Size(405, 103);
            this.rtbText.TabIndex = 30;
            this.rtbText.Text = "";
            this.rtbText.Visible = false;
            // 
            // picLogo
            // 
            this.picLogo.Location = new System.Drawing.Point(8, 131);
            this.picLogo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(171, 68);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLogo.TabIndex = 31;
            this.picLogo.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(248, 69);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(22, 15);
            this.label1.TabIndex = 29;
            this.label1.Text = "秒";
            // 
            // txtTimer1Interval
            // 
            this.txtTimer1Interval.Location = new System.Drawing.Point(221, 65);
            this.txtTimer1Interval.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtTimer1Interval.Name = "txtTimer1Interval";
            this.txtTimer1Interval.Size = new System.Drawing.Size(25, 25);
            this.txtTimer1Interval.TabIndex = 28;
            this.txtTimer1Interval.Text = "5";
            this.txtTimer1Interval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnShowBleManagerWindows
            // 
            this.btnShowBleManagerWindows.Location = new System.Drawing.Point(344, 9);
            this.btnShowBleManagerWindows.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnShowBleManagerWindows.Name = "btnShowBleManagerWindows";
            this.btnShowBleManagerWindows.Size = new System.Drawing.Size(115, 40);
            this.btnShowBleManagerWindows.TabIndex = 27;
            this.btnShowBleManagerWindows.Text = "蓝牙设备管理";
            this.btnShowBleManagerWindows.UseVisualStyleBackColor = true;
            this.btnShowBleManagerWindows.Click += new System.EventHandler(this.btnShowBleManagerWindows_Click);
            // 
            // btnShowManagerWindows
            // 
            this.btnShowManagerWindows.Location = new System.Drawing.Point(223, 9);
            this.btnShowManagerWindows.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnShowManagerWindows.Name = "btnShowManagerWindows";
            this.btnShowManagerWindows.Size = new System.Drawing.Size(115, 40);
            this.btnShowManagerWindows.TabIndex = 27;
            this.btnShowManagerWindows.Text = "串口设备管理";
            this.btnShowManagerWindows.UseVisualStyleBackColor = true;
            this.btnShowManagerWindows.Click += new System.EventHandler(this.btnShowManagerWindows_Click);
            // 
            // btnClearData
            // 
            this.btnClearData.Location = new System.Drawing.Point(277, 56);
            this.btnClearData.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnClearData.Name = "btnClearData";
            this.btnClearData.Size = new System.Drawing.Size(99, 39);
            this.btnClearData.TabIndex = 26;
            this.btnClearData.Text = "清除数据";
            this.btnClearData.UseVisualStyleBackColor = true;
            this.btnClearData.Click += new System.EventHandler(this.btnClearData_Click);
            // 
            // btnAutoStop
            // 
            this.btnAutoStop.Location = new System.Drawing.Point(117, 55);
            this.btnAutoStop.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnAutoStop.Name = "btnAutoStop";
            this.btnAutoStop.Size = new System.Drawing.Size(99, 40);
            this.btnAutoStop.TabIndex = 25;
            this.btnAutoStop.Text = "停止采集";
            this.btnAutoStop.UseVisualStyleBackColor = true;
            this.btnAutoStop.Click += new System.EventHandler(this.btnAutoStop_Click);
            // 
            // btnAutoStart
            // 
            this.btnAutoStart.Location = new System.Drawing.Point(12, 55);
            this.btnAutoStart.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnAutoStart.Name = "btnAutoStart";
            this.btnAutoStart.Size = new System.Drawing.Size(99, 40);
            this.btnAutoStart.TabIndex = 24;
            this.btnAutoStart.Text = "连续采集";
            this.btnAutoStart.UseVisualStyleBackColor = true;
            this.btnAutoStart.Click += new System.EventHandler(this.btnAutoStart_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(117, 9);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(99, 40);
            this.btnClose.TabIndex = 23;
            this.btnClose.Text = "关闭设备";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(12, 9);
            this.btnOpen.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(99, 40);
            this.btnOpen.TabIndex = 22;
            this.btnOpen.Text = "打开设备";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // cboLanguage
            // 
            this.cboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLanguage.FormattingEnabled = true;
            this.cboLanguage.Items.AddRange(new object[] {
            "中文",
            "English"});
            this.cboLanguage.Location = new System.Drawing.Point(1511, 12);
            this.cboLanguage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cboLanguage.Name = "cboLanguage";
            this.cboLanguage.Size = new System.Drawing.Size(131, 23);
            this.cboLanguage.TabIndex = 29;
            this.cboLanguage.SelectedIndexChanged += new System.EventHandler(this.cboLanguage_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(1411, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(93, 20);
            this.label3.TabIndex = 30;
            this.label3.Text = "语言";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuSave2,
            this.mnuExport2,
            this.mnuTools,
            this.mnuHelp});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(5, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(1664, 28);
            this.menuStrip1.TabIndex = 32;
            this.menuStrip1.Text = "文件";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileNew,
            this.mnuFileOpen,
            this.mnuFileSave,
            this.mnuFileSaveAs,
            this.mnuExport,
            this.toolStripSeparator1,
            this.mnuHisotry,
            this.toolStripSeparator2,
            this.mnuExit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(51, 24);
            this.mnuFile.Text = "文件";
            // 
            // mnuFileNew
            // 
            this.mnuFileNew.Name = "mnuFileNew";
            this.mnuFileNew.Size = new System.Drawing.Size(144, 26);
            this.mnuFileNew.Text = "新建";
            this.mnuFileNew.Click += new System.EventHandler(this.mnuFileNew_Click);
            // 
            // mnuFileOpen
            // 
            this.mnuFileOpen.Name = "mnuFileOpen";
            this.mnuFileOpen.Size = new System.Drawing.Size(144, 26);
            this.mnuFileOpen.Text = "打开";
            this.mnuFileOpen.Click += new System.EventHandler(this.mnuFileOpen_Click);
            // 
            // mnuFileSave
            // 
            this.mnuFileSave.Name = "mnuFileSave";
            this.mnuFileSave.Size = new System.Drawing.Size(144, 26);
            this.mnuFileSave.Text = "保存";
            this.mnuFileSave.Click += new System.EventHandler(this.mnuFileSave_Click);
            // 
            // mnuFileSaveAs
            // 
            this.mnuFileSaveAs.Name = "mnuFileSaveAs";
            this.mnuFileSaveAs.Size = new System.Drawing.Size(144, 26);
            this.mnuFileSaveAs.Text = "另存为";
            this.mnuFileSaveAs.Click += new System.EventHandler(this.mnuFileSaveAs_Click);
            // 
            // mnuExport
            // 
            this.mnuExport.Name = "mnuExport";
            this.mnuExport.Size = new System.Drawing.Size(144, 26);
            this.mnuExport.Text = "导出";
            this.mnuExport.Click += new System.EventHandler(this.mnuExport_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(141, 6);
            // 
            // mnuHisotry
            // 
            this.mnuHisotry.Name = "mnuHisotry";
            this.mnuHisotry.Size = new System.Drawing.Size(144, 26);
            this.mnuHisotry.Text = "历史文件";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(141, 6);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(144, 26);
            this.mnuExit.Text = "退出";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // mnuSave2
            // 
            this.mnuSave2.Name = "mnuSave2";
            this.mnuSave2.Size = new System.Drawing.Size(51, 24);
            this.mnuSave2.Text = "保存";
            this.mnuSave2.Click += new System.EventHandler(this.mnuSave2_Click);
            // 
            // mnuExport2
            // 
            this.mnuExport2.Name = "mnuExport2";
            this.mnuExport2.Size = new System.Drawing.Size(51, 24);
            this.mnuExport2.Text = "导出";
            this.mnuExport2.Click += new System.EventHandler(this.mnuExport2_Click);
            // 
            // mnuTools
            // 
            this.mnuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuProjectManager,
            this.mnuToolsLoadImage,
            this.mnuQualityReport});
            this.mnuTools.Name = "mnuTools";
            this.mnuTools.Size = new System.Drawing.Size(51, 24);
            this.mnuTools.Text = "工具";
            // 
            // mnuProjectManager
            // 
            this.mnuProjectManager.Name = "mnuProjectManager";
            this.mnuProjectManager.Size = new System.Drawing.Size(144, 26);
            this.mnuProjectManager.Text = "项目管理";
            this.mnuProjectManager.Click += new System.EventHandler(this.mnuProjectManager_Click);
            // 
            // mnuToolsLoadImage
            // 
            this.mnuToolsLoadImage.Name = "mnuToolsLoadImage";
            this.mnuToolsLoadImage.Size = new System.Drawing.Size(144, 26);
            this.mnuToolsLoadImage.Text = "显示图形";
            this.mnuToolsLoadImage.Click += new System.EventHandler(this.mnuToolsLoadImage_Click);
            // 
            // mnuQualityReport
            // 
            this.mnuQualityReport.Name = "mnuQualityReport";
            this.mnuQualityReport.Size = new System.Drawing.Size(144, 26);
            this.mnuQualityReport.Text = "质量报告";
            this.mnuQualityReport.Click += new System.EventHandler(this.mnuQualityReport_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(51, 24);
            this.mnuHelp.Text = "帮助";
            this.mnuHelp.Click += new System.EventHandler(this.mnuHelp_Click);
            // 
            // pnlDevice
            // 
            this.pnlDevice.Controls.Add(this.gbComDevice);
            this.pnlDevice.Controls.Add(this.gbBleDeviceList);
            this.pnlDevice.Location = new System.Drawing.Point(1164, 41);
            this.pnlDevice.Margin = new System.Windows.Forms.Padding(4);
            this.pnlDevice.Name = "pnlDevice";
            this.pnlDevice.Size = new System.Drawing.Size(487, 525);
            this.pnlDevice.TabIndex = 33;
            // 
            // gbComDevice
            // 
            this.gbComDevice.Controls.Add(this.dgDeviceList);
            this.gbComDevice.Controls.Add(this.btnChannelReset);
            this.gbComDevice.Controls.Add(this.btnSetupZero);
            this.gbComDevice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gbComDevice.Location = new System.Drawing.Point(8, 2);
            this.gbComDevice.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbComDevice.Name = "gbComDevice";
            this.gbComDevice.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbComDevice.Size = new System.Drawing.Size(475, 320);
            this.gbComDevice.TabIndex = 14;
            this.gbComDevice.TabStop = false;
            this.gbComDevice.Text = "设备清单";
            // 
            // dgDeviceList
            // 
            this.dgDeviceList.AllowUserToAddRows = false;
            this.dgDeviceList.AllowUserToDeleteRows = false;
            this.dgDeviceList.AllowUserToResizeColumns = false;
            this.dgDeviceList.AllowUserToResizeRows = false;
            this.dgDeviceList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgDeviceList.Location = new System.Drawing.Point(7, 48);
            this.dgDeviceList.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dgDeviceList.Name = "dgDeviceList";
            this.dgDeviceList.ReadOnly = true;
            this.dgDeviceList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgDeviceList.RowTemplate.Height = 27;
            this.dgDeviceList.Size = new System.Drawing.Size(459, 262);
            this.dgDeviceList.TabIndex = 13;
            this.dgDeviceList.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgDeviceList_CellContentClick);
            // 
            // btnChannelReset
            // 
            this.btnChannelReset.Location = new System.Drawing.Point(371, 16);
            this.btnChannelReset.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnChannelReset.Name = "btnChannelReset";
            this.btnChannelReset.Size = new System.Drawing.Size(99, 26);
            this.btnChannelReset.TabIndex = 20;
            this.btnChannelReset.Text = "全部复原";
            this.btnChannelReset.UseVisualStyleBackColor = true;
            this.btnChannelReset.Click += new System.EventHandler(this.btnChannelReset_Click);
            // 
            // btnSetupZero
            // 
            this.btnSetupZero.Location = new System.Drawing.Point(265, 16);
            this.btnSetupZero.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSetupZero.Name = "btnSetupZero";
            this.btnSetupZero.Size = new System.Drawing.Size(99, 26);
            this.btnSetupZero.TabIndex = 21;
            this.btnSetupZero.Text = "全部置零";
            this.btnSetupZero.UseVisualStyleBackColor = true;
            this.btnSetupZero.Click += new System.EventHandler(this.btnSetupZero_Click);
            // 
            // gbBleDeviceList
            // 
            this.gbBleDeviceList.Controls.Add(this.dgBleDeviceList);
            this.gbBleDeviceList.Location = new System.Drawing.Point(4, 339);
            this.gbBleDeviceList.Margin = new System.Windows.Forms.Padding(4);
            this.gbBleDeviceList.Name = "gbBleDeviceList";
            this.gbBleDeviceList.Padding = new System.Windows.Forms.Padding(4);
            this.gbBleDeviceList.Size = new System.Drawing.Size(475, 169);
            this.gbBleDeviceList.TabIndex = 0;
            this.gbBleDeviceList.TabStop = false;
            this.gbBleDeviceList.Text = "蓝牙设备清单";
            // 
            // dgBleDeviceList
            // 
            this.dgBleDeviceList.AllowUserToAddRows = false;
            this.dgBleDeviceList.AllowUserToDeleteRows = false;
            this.dgBleDeviceList.AllowUserToResizeColumns = false;
            this.dgBleDeviceList.AllowUserToResizeRows = false;
            this.dgBleDeviceList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgBleDeviceList.Location = new System.Drawing.Point(8, 24);
            this.dgBleDeviceList.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dgBleDeviceList.Name = "dgBleDeviceList";
            this.dgBleDeviceList.ReadOnly = true;
            this.dgBleDeviceList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgBleDeviceList.RowTemplate.Height = 27;
            this.dgBleDeviceList.Size = new System.Drawing.Size(459, 139);
            this.dgBleDeviceList.TabIndex = 14;
            this.dgBleDeviceList.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgBleDeviceList_CellContentClick);
            // 
            // pnlChart
            // 
            this.pnlChart.AutoScroll = true;
            this.pnlChart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlChart.Controls.Add(this.numBox2);
            this.pnlChart.Controls.Add(this.label7);
            this.pnlChart.Controls.Add(this.label6);
            this.pnlChart.Controls.Add(this.numBox1);
            this.pnlChart.Controls.Add(this.label5);
            this.pnlChart.Controls.Add(this.flowLayoutPanel1);
            this.pnlChart.Location = new System.Drawing.Point(15, 336);
            this.pnlChart.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pnlChart.Name = "pnlChart";
            this.pnlChart.Size = new System.Drawing.Size(1142, 200);
            this.pnlChart.TabIndex = 34;
            // 
            // numBox2
            // 
            this.numBox2.Location = new System.Drawing.Point(343, 9);
            this.numBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.numBox2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numBox2.Name = "numBox2";
            this.numBox2.Size = new System.Drawing.Size(51, 25);
            this.numBox2.TabIndex = 8;
            this.numBox2.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numBox2.ValueChanged += new System.EventHandler(this.numBox2_ValueChanged);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(259, 11);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(79, 22);
            this.label7.TabIndex = 7;
            this.label7.Text = "子组大小";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(139, 11);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 15);
            this.label6.TabIndex = 6;
            this.label6.Text = "组数";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numBox1
            // 
            this.numBox1.Location = new System.Drawing.Point(203, 9);
            this.numBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.numBox1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numBox1.Name = "numBox1";
            this.numBox1.Size = new System.Drawing.Size(51, 25);
            this.numBox1.TabIndex = 5;
            this.numBox1.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numBox1.ValueChanged += new System.EventHandler(this.numBox1_ValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 11);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(106, 15);
            this.label5.TabIndex = 3;
            this.label5.Text = "SPC质量控制图";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Controls.Add(this.chart1);
            this.flowLayoutPanel1.Controls.Add(this.chart2);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 40);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(1131, 152);
            this.flowLayoutPanel1.TabIndex = 2;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // chart1
            // 
            textAnnotation1.Name = "TextAnnotation2";
            textAnnotation1.Text = "TextAnnotation2 213";
            textAnnotation2.Name = "TextAnnotation3";
            textAnnotation2.Text = "TextAnnotation3 12312";
            textAnnotation2.X = 100D;
            textAnnotation3.Name = "TextAnnotation1";
            textAnnotation3.Text = "TextAnnotation154";
            textAnnotation3.X = 200D;
            annotationGroup1.Annotations.Add(textAnnotation1);
            annotationGroup1.Annotations.Add(textAnnotation2);
            annotationGroup1.Annotations.Add(textAnnotation3);
            annotationGroup1.Name = "AnnotationGroup1";
            textAnnotation4.Name = "TextAnnotation4";
            textAnnotation4.Text = "TextAnnotation4";
            textAnnotation5.Name = "TextAnnotation5";
            textAnnotation5.Text = "TextAnnotation5";
            textAnnotation5.X = 100D;
            textAnnotation6.Name = "TextAnnotation6";
            textAnnotation6.Text = "TextAnnotation6";
            textAnnotation6.X = 200D;
            annotationGroup2.Annotations.Add(textAnnotation4);
            annotationGroup2.Annotations.Add(textAnnotation5);
            annotationGroup2.Annotations.Add(textAnnotation6);
            annotationGroup2.Name = "AnnotationGroup2";
            annotationGroup2.Y = 5D;
            this.chart1.Annotations.Add(annotationGroup1);
            this.chart1.Annotations.Add(annotationGroup2);
            chartArea1.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea1);
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            legend1.Title = "123";
            this.chart1.Legends.Add(legend1);
            this.chart1.Location = new System.Drawing.Point(3, 2);
            this.chart1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chart1.Name = "chart1";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline;
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            series1.SmartLabelStyle.Enabled = false;
            this.chart1.Series.Add(series1);
            this.chart1.Size = new System.Drawing.Size(472, 180);
            this.chart1.TabIndex = 2;
            this.chart1.Text = "chart1";
            title1.Name = "Title1";
            title1.Text = "测点1：长度123";
            title2.Name = "Title2";
            title2.Text = "测点1：长度";
            this.chart1.Titles.Add(title1);
            this.chart1.Titles.Add(title2);
            // 
            // chart2
            // 
            textAnnotation7.AxisXName = "ChartArea1\\rX2";
            textAnnotation7.Name = "TextAnnotation1";
            textAnnotation7.Text = "TextAnnotation1";
            textAnnotation7.YAxisName = "ChartArea1\\rY2";
            this.chart2.Annotations.Add(textAnnotation7);
            this.chart2.Location = new System.Drawing.Point(481, 2);
            this.chart2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chart2.Name = "chart2";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline;
            series2.Name = "Series1";
            series2.SmartLabelStyle.Enabled = false;
            this.chart2.Series.Add(series2);
            this.chart2.Size = new System.Drawing.Size(472, 180);
            this.chart2.TabIndex = 3;
            this.chart2.Text = "chart2";
            // 
            // timerBle
            // 
            this.timerBle.Interval = 3000;
            this.timerBle.Tick += new System.EventHandler(this.timerBle_Tick);
            // 
            // timerBleCollect
            // 
            this.timerBleCollect.Interval = 5000;
            this.timerBleCollect.Tick += new System.EventHandler(this.timerBleCollect_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1664, 1008);
            this.Controls.Add(this.pnlChart);
            this.Controls.Add(this.pnlDevice);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cboLanguage);
            this.Controls.Add(this.pnlButtonGroup);
            this.Controls.Add(this.btnWinMax);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.gbData);
            this.Controls.Add(this.gbStatistics);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "多通道数据采集系统（DAS Plus）Ver2.0";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.gbStatistics.ResumeLayout(false);
            this.gbStatistics.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgConfig)).EndInit();
            this.gbData.ResumeLayout(false);
            this.gbData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAlert)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgLast)).EndInit();
            this.pnlButtonGroup.ResumeLayout(false);
            this.pnlButtonGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.pnlDevice.ResumeLayout(false);
            this.gbComDevice.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgDeviceList)).EndInit();
            this.gbBleDeviceList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgBleDeviceList)).EndInit();
            this.pnlChart.ResumeLayout(false);
            this.pnlChart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBox1)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.GroupBox gbStatistics;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnPicLoad;
        private System.Windows.Forms.LinkLabel lblPicBoxLink;
        private System.Windows.Forms.PictureBox picBox;
        private System.Windows.Forms.DataGridView dgConfig;
        private System.Windows.Forms.GroupBox gbData;
        private System.Windows.Forms.Label lblAlert;
        private System.Windows.Forms.PictureBox picAlert;
        private System.Windows.Forms.CheckBox chkAlert;
        private System.Windows.Forms.CheckBox chkMonitor;
        private System.Windows.Forms.Button btnListRowDelete;
        private System.Windows.Forms.Button btnSetup;
        private System.Windows.Forms.DataGridView dgLast;
        private System.Windows.Forms.DataGridViewTextBoxColumn Num;
        private System.Windows.Forms.DataGridViewTextBoxColumn Point1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Point2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Point3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Point4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Point5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Point6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Point7;
        private System.Windows.Forms.DataGridViewTextBoxColumn Point8;
        private System.Windows.Forms.DataGridViewTextBoxColumn Status;
        private System.Windows.Forms.Button btnCollection8;
        private System.Windows.Forms.Button btnCollection7;
        private System.Windows.Forms.Button btnCollection6;
        private System.Windows.Forms.Button btnCollection5;
        private System.Windows.Forms.Button btnCollection4;
        private System.Windows.Forms.Button btnCollection3;
        private System.Windows.Forms.Button btnCollection2;
        private System.Windows.Forms.ComboBox cboPoint1;
        private System.Windows.Forms.Button btnCollectionAll;
        private System.Windows.Forms.Button btnCollection1;
        private System.Windows.Forms.Timer timerDeviceNowData;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Timer timer2Now;
        private System.Windows.Forms.Button btnWinMax;
        private System.Windows.Forms.Panel pnlButtonGroup;
        private System.Windows.Forms.ComboBox cboPoint8;
        private System.Windows.Forms.ComboBox cboPoint7;
        private System.Windows.Forms.ComboBox cboPoint6;
        private System.Windows.Forms.ComboBox cboPoint5;
        private System.Windows.Forms.ComboBox cboPoint4;
        private System.Windows.Forms.ComboBox cboPoint3;
        private System.Windows.Forms.ComboBox cboPoint2;
        private System.Windows.Forms.CheckBox chkAutoNoLimit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtAutoLimit;
        private System.Windows.Forms.Button btnTest1000;
        private System.Windows.Forms.RichTextBox rtbText;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtTimer1Interval;
        private System.Windows.Forms.Button btnShowBleManagerWindows;
        private System.Windows.Forms.Button btnShowManagerWindows;
        private System.Windows.Forms.Button btnClearData;
        private System.Windows.Forms.Button btnAutoStop;
        private System.Windows.Forms.Button btnAutoStart;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.ComboBox cboLanguage;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuFileNew;
        private System.Windows.Forms.ToolStripMenuItem mnuFileOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuFileSave;
        private System.Windows.Forms.ToolStripMenuItem mnuFileSaveAs;
        private System.Windows.Forms.ToolStripMenuItem mnuExport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuHisotry;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.ToolStripMenuItem mnuSave2;
        private System.Windows.Forms.ToolStripMenuItem mnuExport2;
        private System.Windows.Forms.ToolStripMenuItem mnuTools;
        private System.Windows.Forms.ToolStripMenuItem mnuProjectManager;
        private System.Windows.Forms.ToolStripMenuItem mnuToolsLoadImage;
        private System.Windows.Forms.ToolStripMenuItem mnuQualityReport;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.Panel pnlDevice;
        private System.Windows.Forms.GroupBox gbComDevice;
        private System.Windows.Forms.DataGridView dgDeviceList;
        private System.Windows.Forms.Button btnChannelReset;
        private System.Windows.Forms.Button btnSetupZero;
        private System.Windows.Forms.GroupBox gbBleDeviceList;
        private System.Windows.Forms.DataGridView dgBleDeviceList;
        private System.Windows.Forms.Panel pnlChart;
        private System.Windows.Forms.NumericUpDown numBox2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart2;
        private System.Windows.Forms.Timer timerBle;
        private System.Windows.Forms.Timer timerBleCollect;
    }
}
