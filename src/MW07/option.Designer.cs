namespace MW07
{
    partial class option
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(option));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblVersion = new System.Windows.Forms.Label();
            this.pbxG = new System.Windows.Forms.PictureBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.cbxOldMWMode = new System.Windows.Forms.CheckBox();
            this.cbxRelativePath = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.cbxSMWCsettings = new System.Windows.Forms.CheckBox();
            this.tbxSMWCpath = new System.Windows.Forms.TextBox();
            this.btnSMWCpath = new System.Windows.Forms.Button();
            this.cbxDoubleClickClose = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.gbxInterpolationMode = new System.Windows.Forms.GroupBox();
            this.cbxInterpolationMode = new System.Windows.Forms.ComboBox();
            this.lblPreview = new System.Windows.Forms.Label();
            this.pbxPreviewNormal = new System.Windows.Forms.PictureBox();
            this.pbxPreviewSmall = new System.Windows.Forms.PictureBox();
            this.pbxPreviewBig = new System.Windows.Forms.PictureBox();
            this.lblPreviewUpper = new System.Windows.Forms.Label();
            this.lblPreviewDownner = new System.Windows.Forms.Label();
            this.lblPreviewNormal = new System.Windows.Forms.Label();
            this.cbxOneDot = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.cbxYohaku = new System.Windows.Forms.CheckBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.cbxSimpleMode = new System.Windows.Forms.CheckBox();
            this.cbxNameOfList = new System.Windows.Forms.CheckBox();
            this.cbxName = new System.Windows.Forms.CheckBox();
            this.cbxTag = new System.Windows.Forms.CheckBox();
            this.gbxListOption = new System.Windows.Forms.GroupBox();
            this.lblThumbnailSizeW = new System.Windows.Forms.Label();
            this.lblThumbnailSizeH = new System.Windows.Forms.Label();
            this.lblThumbnailMarginX = new System.Windows.Forms.Label();
            this.lblThumbnailMarginY = new System.Windows.Forms.Label();
            this.nudThumbnailSizeW = new System.Windows.Forms.NumericUpDown();
            this.nudThumbnailMarginY = new System.Windows.Forms.NumericUpDown();
            this.nudThumbnailMarginX = new System.Windows.Forms.NumericUpDown();
            this.nudThumbnailSizeH = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            ((System.ComponentModel.ISupportInitialize)(this.pbxG)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.gbxInterpolationMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPreviewNormal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPreviewSmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPreviewBig)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.gbxListOption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudThumbnailSizeW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudThumbnailMarginY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudThumbnailMarginX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudThumbnailSizeH)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(446, 268);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(527, 268);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(28, 273);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(115, 12);
            this.lblVersion.TabIndex = 12;
            this.lblVersion.Text = "MultiWallpaper ver.2.7";
            // 
            // pbxG
            // 
            this.pbxG.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxG.Image = ((System.Drawing.Image)(resources.GetObject("pbxG.Image")));
            this.pbxG.Location = new System.Drawing.Point(12, 271);
            this.pbxG.Name = "pbxG";
            this.pbxG.Size = new System.Drawing.Size(16, 16);
            this.pbxG.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbxG.TabIndex = 13;
            this.pbxG.TabStop = false;
            this.pbxG.Click += new System.EventHandler(this.pbxG_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "SMWC.exe|SMWC.exe";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.cbxDoubleClickClose);
            this.tabPage3.Controls.Add(this.btnSMWCpath);
            this.tabPage3.Controls.Add(this.tbxSMWCpath);
            this.tabPage3.Controls.Add(this.cbxSMWCsettings);
            this.tabPage3.Controls.Add(this.groupBox3);
            this.tabPage3.Controls.Add(this.cbxRelativePath);
            this.tabPage3.Controls.Add(this.cbxOldMWMode);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(586, 222);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "その他";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // cbxOldMWMode
            // 
            this.cbxOldMWMode.AutoSize = true;
            this.cbxOldMWMode.Location = new System.Drawing.Point(6, 6);
            this.cbxOldMWMode.Name = "cbxOldMWMode";
            this.cbxOldMWMode.Size = new System.Drawing.Size(296, 16);
            this.cbxOldMWMode.TabIndex = 16;
            this.cbxOldMWMode.Text = "レジストリを使用する（壁紙が設定通り表示されない場合）";
            this.cbxOldMWMode.UseVisualStyleBackColor = true;
            this.cbxOldMWMode.CheckedChanged += new System.EventHandler(this.cbxOldMWMode_CheckedChanged);
            // 
            // cbxRelativePath
            // 
            this.cbxRelativePath.AutoSize = true;
            this.cbxRelativePath.Location = new System.Drawing.Point(6, 28);
            this.cbxRelativePath.Name = "cbxRelativePath";
            this.cbxRelativePath.Size = new System.Drawing.Size(182, 16);
            this.cbxRelativePath.TabIndex = 18;
            this.cbxRelativePath.Text = "画像のパスを相対パスで管理する";
            this.cbxRelativePath.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBox3);
            this.groupBox3.Location = new System.Drawing.Point(330, 6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(250, 210);
            this.groupBox3.TabIndex = 19;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "説明";
            // 
            // textBox3
            // 
            this.textBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox3.Location = new System.Drawing.Point(3, 15);
            this.textBox3.Multiline = true;
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox3.Size = new System.Drawing.Size(244, 192);
            this.textBox3.TabIndex = 0;
            this.textBox3.Text = resources.GetString("textBox3.Text");
            // 
            // cbxSMWCsettings
            // 
            this.cbxSMWCsettings.AutoSize = true;
            this.cbxSMWCsettings.Location = new System.Drawing.Point(6, 50);
            this.cbxSMWCsettings.Name = "cbxSMWCsettings";
            this.cbxSMWCsettings.Size = new System.Drawing.Size(313, 16);
            this.cbxSMWCsettings.TabIndex = 20;
            this.cbxSMWCsettings.Text = "Simple MultiWallpaper Changer用に壁紙の設定を書き出す";
            this.cbxSMWCsettings.UseVisualStyleBackColor = true;
            this.cbxSMWCsettings.CheckedChanged += new System.EventHandler(this.cbxSMWCsettings_CheckedChanged);
            // 
            // tbxSMWCpath
            // 
            this.tbxSMWCpath.Location = new System.Drawing.Point(27, 74);
            this.tbxSMWCpath.Name = "tbxSMWCpath";
            this.tbxSMWCpath.ReadOnly = true;
            this.tbxSMWCpath.Size = new System.Drawing.Size(237, 19);
            this.tbxSMWCpath.TabIndex = 21;
            // 
            // btnSMWCpath
            // 
            this.btnSMWCpath.Location = new System.Drawing.Point(270, 72);
            this.btnSMWCpath.Name = "btnSMWCpath";
            this.btnSMWCpath.Size = new System.Drawing.Size(49, 23);
            this.btnSMWCpath.TabIndex = 22;
            this.btnSMWCpath.Text = "参照";
            this.btnSMWCpath.UseVisualStyleBackColor = true;
            this.btnSMWCpath.Click += new System.EventHandler(this.btnSMWCpath_Click);
            // 
            // cbxDoubleClickClose
            // 
            this.cbxDoubleClickClose.AutoSize = true;
            this.cbxDoubleClickClose.Location = new System.Drawing.Point(6, 107);
            this.cbxDoubleClickClose.Name = "cbxDoubleClickClose";
            this.cbxDoubleClickClose.Size = new System.Drawing.Size(306, 16);
            this.cbxDoubleClickClose.TabIndex = 23;
            this.cbxDoubleClickClose.Text = "リストの画像をダブルクリックして壁紙を適用した後に終了する";
            this.cbxDoubleClickClose.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.cbxYohaku);
            this.tabPage2.Controls.Add(this.groupBox2);
            this.tabPage2.Controls.Add(this.cbxOneDot);
            this.tabPage2.Controls.Add(this.gbxInterpolationMode);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(586, 222);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "壁紙";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // gbxInterpolationMode
            // 
            this.gbxInterpolationMode.Controls.Add(this.lblPreviewNormal);
            this.gbxInterpolationMode.Controls.Add(this.lblPreviewDownner);
            this.gbxInterpolationMode.Controls.Add(this.lblPreviewUpper);
            this.gbxInterpolationMode.Controls.Add(this.pbxPreviewBig);
            this.gbxInterpolationMode.Controls.Add(this.pbxPreviewSmall);
            this.gbxInterpolationMode.Controls.Add(this.pbxPreviewNormal);
            this.gbxInterpolationMode.Controls.Add(this.lblPreview);
            this.gbxInterpolationMode.Controls.Add(this.cbxInterpolationMode);
            this.gbxInterpolationMode.Location = new System.Drawing.Point(6, 6);
            this.gbxInterpolationMode.Name = "gbxInterpolationMode";
            this.gbxInterpolationMode.Size = new System.Drawing.Size(287, 165);
            this.gbxInterpolationMode.TabIndex = 15;
            this.gbxInterpolationMode.TabStop = false;
            this.gbxInterpolationMode.Text = "画像補完方法";
            // 
            // cbxInterpolationMode
            // 
            this.cbxInterpolationMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxInterpolationMode.FormattingEnabled = true;
            this.cbxInterpolationMode.Items.AddRange(new object[] {
            "Low/低品質補間",
            "High/高品質補間",
            "NearestNeighbor/最近傍補間",
            "Bilinear/双一次補間",
            "Bicubic/双三次補間",
            "HighQualityBilinear/高品質双一次補間",
            "HighQualityBicubic/高品質双三次補間"});
            this.cbxInterpolationMode.Location = new System.Drawing.Point(5, 18);
            this.cbxInterpolationMode.Name = "cbxInterpolationMode";
            this.cbxInterpolationMode.Size = new System.Drawing.Size(277, 20);
            this.cbxInterpolationMode.TabIndex = 7;
            this.cbxInterpolationMode.SelectedIndexChanged += new System.EventHandler(this.cbxInterpolationMode_SelectedIndexChanged);
            // 
            // lblPreview
            // 
            this.lblPreview.AutoSize = true;
            this.lblPreview.Location = new System.Drawing.Point(5, 39);
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.Size = new System.Drawing.Size(49, 12);
            this.lblPreview.TabIndex = 8;
            this.lblPreview.Text = "プレビュー";
            // 
            // pbxPreviewNormal
            // 
            this.pbxPreviewNormal.Image = ((System.Drawing.Image)(resources.GetObject("pbxPreviewNormal.Image")));
            this.pbxPreviewNormal.Location = new System.Drawing.Point(9, 75);
            this.pbxPreviewNormal.Name = "pbxPreviewNormal";
            this.pbxPreviewNormal.Size = new System.Drawing.Size(41, 41);
            this.pbxPreviewNormal.TabIndex = 9;
            this.pbxPreviewNormal.TabStop = false;
            this.pbxPreviewNormal.Paint += new System.Windows.Forms.PaintEventHandler(this.pbxPreviewNormal_Paint);
            // 
            // pbxPreviewSmall
            // 
            this.pbxPreviewSmall.Location = new System.Drawing.Point(24, 132);
            this.pbxPreviewSmall.Name = "pbxPreviewSmall";
            this.pbxPreviewSmall.Size = new System.Drawing.Size(26, 26);
            this.pbxPreviewSmall.TabIndex = 10;
            this.pbxPreviewSmall.TabStop = false;
            // 
            // pbxPreviewBig
            // 
            this.pbxPreviewBig.Location = new System.Drawing.Point(105, 46);
            this.pbxPreviewBig.Name = "pbxPreviewBig";
            this.pbxPreviewBig.Size = new System.Drawing.Size(111, 111);
            this.pbxPreviewBig.TabIndex = 11;
            this.pbxPreviewBig.TabStop = false;
            // 
            // lblPreviewUpper
            // 
            this.lblPreviewUpper.AutoSize = true;
            this.lblPreviewUpper.Location = new System.Drawing.Point(73, 60);
            this.lblPreviewUpper.Name = "lblPreviewUpper";
            this.lblPreviewUpper.Size = new System.Drawing.Size(29, 12);
            this.lblPreviewUpper.TabIndex = 12;
            this.lblPreviewUpper.Text = "拡大";
            // 
            // lblPreviewDownner
            // 
            this.lblPreviewDownner.AutoSize = true;
            this.lblPreviewDownner.Location = new System.Drawing.Point(54, 132);
            this.lblPreviewDownner.Name = "lblPreviewDownner";
            this.lblPreviewDownner.Size = new System.Drawing.Size(29, 12);
            this.lblPreviewDownner.TabIndex = 13;
            this.lblPreviewDownner.Text = "縮小";
            // 
            // lblPreviewNormal
            // 
            this.lblPreviewNormal.AutoSize = true;
            this.lblPreviewNormal.Location = new System.Drawing.Point(6, 60);
            this.lblPreviewNormal.Name = "lblPreviewNormal";
            this.lblPreviewNormal.Size = new System.Drawing.Size(41, 12);
            this.lblPreviewNormal.TabIndex = 14;
            this.lblPreviewNormal.Text = "元画像";
            // 
            // cbxOneDot
            // 
            this.cbxOneDot.AutoSize = true;
            this.cbxOneDot.Location = new System.Drawing.Point(6, 177);
            this.cbxOneDot.Name = "cbxOneDot";
            this.cbxOneDot.Size = new System.Drawing.Size(159, 16);
            this.cbxOneDot.TabIndex = 17;
            this.cbxOneDot.Text = "縁が背景色と混ざるのを防ぐ";
            this.cbxOneDot.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBox2);
            this.groupBox2.Location = new System.Drawing.Point(330, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(250, 210);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "説明";
            // 
            // textBox2
            // 
            this.textBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox2.Location = new System.Drawing.Point(3, 15);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox2.Size = new System.Drawing.Size(244, 192);
            this.textBox2.TabIndex = 0;
            this.textBox2.Text = resources.GetString("textBox2.Text");
            // 
            // cbxYohaku
            // 
            this.cbxYohaku.AutoSize = true;
            this.cbxYohaku.Location = new System.Drawing.Point(6, 199);
            this.cbxYohaku.Name = "cbxYohaku";
            this.cbxYohaku.Size = new System.Drawing.Size(258, 16);
            this.cbxYohaku.TabIndex = 19;
            this.cbxYohaku.Text = "画像を縮小するときに余白を埋めるように拡大する";
            this.cbxYohaku.UseVisualStyleBackColor = true;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.gbxListOption);
            this.tabPage1.Controls.Add(this.cbxTag);
            this.tabPage1.Controls.Add(this.cbxName);
            this.tabPage1.Controls.Add(this.cbxNameOfList);
            this.tabPage1.Controls.Add(this.cbxSimpleMode);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(586, 222);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "画面";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // cbxSimpleMode
            // 
            this.cbxSimpleMode.AutoSize = true;
            this.cbxSimpleMode.Location = new System.Drawing.Point(6, 6);
            this.cbxSimpleMode.Name = "cbxSimpleMode";
            this.cbxSimpleMode.Size = new System.Drawing.Size(90, 16);
            this.cbxSimpleMode.TabIndex = 2;
            this.cbxSimpleMode.Text = "シンプルモード";
            this.cbxSimpleMode.UseVisualStyleBackColor = true;
            // 
            // cbxNameOfList
            // 
            this.cbxNameOfList.AutoSize = true;
            this.cbxNameOfList.Location = new System.Drawing.Point(6, 28);
            this.cbxNameOfList.Name = "cbxNameOfList";
            this.cbxNameOfList.Size = new System.Drawing.Size(133, 16);
            this.cbxNameOfList.TabIndex = 5;
            this.cbxNameOfList.Text = "リストに名前を表示する";
            this.cbxNameOfList.UseVisualStyleBackColor = true;
            // 
            // cbxName
            // 
            this.cbxName.AutoSize = true;
            this.cbxName.Location = new System.Drawing.Point(6, 50);
            this.cbxName.Name = "cbxName";
            this.cbxName.Size = new System.Drawing.Size(112, 16);
            this.cbxName.TabIndex = 6;
            this.cbxName.Text = "名前欄を表示する";
            this.cbxName.UseVisualStyleBackColor = true;
            // 
            // cbxTag
            // 
            this.cbxTag.AutoSize = true;
            this.cbxTag.Location = new System.Drawing.Point(6, 72);
            this.cbxTag.Name = "cbxTag";
            this.cbxTag.Size = new System.Drawing.Size(105, 16);
            this.cbxTag.TabIndex = 7;
            this.cbxTag.Text = "タグ欄を表示する";
            this.cbxTag.UseVisualStyleBackColor = true;
            // 
            // gbxListOption
            // 
            this.gbxListOption.Controls.Add(this.nudThumbnailSizeH);
            this.gbxListOption.Controls.Add(this.nudThumbnailMarginX);
            this.gbxListOption.Controls.Add(this.nudThumbnailMarginY);
            this.gbxListOption.Controls.Add(this.nudThumbnailSizeW);
            this.gbxListOption.Controls.Add(this.lblThumbnailMarginY);
            this.gbxListOption.Controls.Add(this.lblThumbnailMarginX);
            this.gbxListOption.Controls.Add(this.lblThumbnailSizeH);
            this.gbxListOption.Controls.Add(this.lblThumbnailSizeW);
            this.gbxListOption.Location = new System.Drawing.Point(6, 94);
            this.gbxListOption.Name = "gbxListOption";
            this.gbxListOption.Size = new System.Drawing.Size(197, 121);
            this.gbxListOption.TabIndex = 8;
            this.gbxListOption.TabStop = false;
            this.gbxListOption.Text = "リスト";
            // 
            // lblThumbnailSizeW
            // 
            this.lblThumbnailSizeW.AutoSize = true;
            this.lblThumbnailSizeW.Location = new System.Drawing.Point(6, 21);
            this.lblThumbnailSizeW.Name = "lblThumbnailSizeW";
            this.lblThumbnailSizeW.Size = new System.Drawing.Size(107, 12);
            this.lblThumbnailSizeW.TabIndex = 0;
            this.lblThumbnailSizeW.Text = "サムネイルサイズ（幅）";
            // 
            // lblThumbnailSizeH
            // 
            this.lblThumbnailSizeH.AutoSize = true;
            this.lblThumbnailSizeH.Location = new System.Drawing.Point(6, 46);
            this.lblThumbnailSizeH.Name = "lblThumbnailSizeH";
            this.lblThumbnailSizeH.Size = new System.Drawing.Size(115, 12);
            this.lblThumbnailSizeH.TabIndex = 1;
            this.lblThumbnailSizeH.Text = "サムネイルサイズ（高さ）";
            // 
            // lblThumbnailMarginX
            // 
            this.lblThumbnailMarginX.AutoSize = true;
            this.lblThumbnailMarginX.Location = new System.Drawing.Point(6, 71);
            this.lblThumbnailMarginX.Name = "lblThumbnailMarginX";
            this.lblThumbnailMarginX.Size = new System.Drawing.Size(102, 12);
            this.lblThumbnailMarginX.TabIndex = 2;
            this.lblThumbnailMarginX.Text = "サムネイル余白（横）";
            // 
            // lblThumbnailMarginY
            // 
            this.lblThumbnailMarginY.AutoSize = true;
            this.lblThumbnailMarginY.Location = new System.Drawing.Point(6, 96);
            this.lblThumbnailMarginY.Name = "lblThumbnailMarginY";
            this.lblThumbnailMarginY.Size = new System.Drawing.Size(102, 12);
            this.lblThumbnailMarginY.TabIndex = 3;
            this.lblThumbnailMarginY.Text = "サムネイル余白（縦）";
            // 
            // nudThumbnailSizeW
            // 
            this.nudThumbnailSizeW.Location = new System.Drawing.Point(127, 18);
            this.nudThumbnailSizeW.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.nudThumbnailSizeW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudThumbnailSizeW.Name = "nudThumbnailSizeW";
            this.nudThumbnailSizeW.Size = new System.Drawing.Size(64, 19);
            this.nudThumbnailSizeW.TabIndex = 6;
            this.nudThumbnailSizeW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudThumbnailSizeW.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // nudThumbnailMarginY
            // 
            this.nudThumbnailMarginY.Location = new System.Drawing.Point(127, 94);
            this.nudThumbnailMarginY.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.nudThumbnailMarginY.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudThumbnailMarginY.Name = "nudThumbnailMarginY";
            this.nudThumbnailMarginY.Size = new System.Drawing.Size(64, 19);
            this.nudThumbnailMarginY.TabIndex = 9;
            this.nudThumbnailMarginY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudThumbnailMarginY.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // nudThumbnailMarginX
            // 
            this.nudThumbnailMarginX.Location = new System.Drawing.Point(127, 69);
            this.nudThumbnailMarginX.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.nudThumbnailMarginX.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudThumbnailMarginX.Name = "nudThumbnailMarginX";
            this.nudThumbnailMarginX.Size = new System.Drawing.Size(64, 19);
            this.nudThumbnailMarginX.TabIndex = 11;
            this.nudThumbnailMarginX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudThumbnailMarginX.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // nudThumbnailSizeH
            // 
            this.nudThumbnailSizeH.Location = new System.Drawing.Point(127, 45);
            this.nudThumbnailSizeH.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.nudThumbnailSizeH.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudThumbnailSizeH.Name = "nudThumbnailSizeH";
            this.nudThumbnailSizeH.Size = new System.Drawing.Size(64, 19);
            this.nudThumbnailSizeH.TabIndex = 10;
            this.nudThumbnailSizeH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudThumbnailSizeH.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Location = new System.Drawing.Point(330, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(250, 210);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "説明";
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(3, 15);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(244, 192);
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(594, 248);
            this.tabControl1.TabIndex = 18;
            // 
            // option
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(614, 299);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.pbxG);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "option";
            this.ShowInTaskbar = false;
            this.Text = "オプション";
            this.Load += new System.EventHandler(this.option_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbxG)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.gbxInterpolationMode.ResumeLayout(false);
            this.gbxInterpolationMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPreviewNormal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPreviewSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPreviewBig)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.gbxListOption.ResumeLayout(false);
            this.gbxListOption.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudThumbnailSizeW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudThumbnailMarginY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudThumbnailMarginX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudThumbnailSizeH)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.PictureBox pbxG;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.CheckBox cbxDoubleClickClose;
        private System.Windows.Forms.Button btnSMWCpath;
        private System.Windows.Forms.TextBox tbxSMWCpath;
        private System.Windows.Forms.CheckBox cbxSMWCsettings;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.CheckBox cbxRelativePath;
        private System.Windows.Forms.CheckBox cbxOldMWMode;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.CheckBox cbxYohaku;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.CheckBox cbxOneDot;
        private System.Windows.Forms.GroupBox gbxInterpolationMode;
        private System.Windows.Forms.Label lblPreviewNormal;
        private System.Windows.Forms.Label lblPreviewDownner;
        private System.Windows.Forms.Label lblPreviewUpper;
        private System.Windows.Forms.PictureBox pbxPreviewBig;
        private System.Windows.Forms.PictureBox pbxPreviewSmall;
        private System.Windows.Forms.PictureBox pbxPreviewNormal;
        private System.Windows.Forms.Label lblPreview;
        private System.Windows.Forms.ComboBox cbxInterpolationMode;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.GroupBox gbxListOption;
        private System.Windows.Forms.NumericUpDown nudThumbnailSizeH;
        private System.Windows.Forms.NumericUpDown nudThumbnailMarginX;
        private System.Windows.Forms.NumericUpDown nudThumbnailMarginY;
        private System.Windows.Forms.NumericUpDown nudThumbnailSizeW;
        private System.Windows.Forms.Label lblThumbnailMarginY;
        private System.Windows.Forms.Label lblThumbnailMarginX;
        private System.Windows.Forms.Label lblThumbnailSizeH;
        private System.Windows.Forms.Label lblThumbnailSizeW;
        private System.Windows.Forms.CheckBox cbxTag;
        private System.Windows.Forms.CheckBox cbxName;
        private System.Windows.Forms.CheckBox cbxNameOfList;
        private System.Windows.Forms.CheckBox cbxSimpleMode;
        private System.Windows.Forms.TabControl tabControl1;
    }
}
