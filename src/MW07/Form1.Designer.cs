namespace MW07
{
    partial class Form1
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.pnlBack = new System.Windows.Forms.Panel();
            this.btnTagsListTag = new System.Windows.Forms.Button();
            this.lblListTag = new System.Windows.Forms.Label();
            this.lblListName = new System.Windows.Forms.Label();
            this.lblList = new System.Windows.Forms.Label();
            this.tbxListName = new System.Windows.Forms.TextBox();
            this.btnListDelete = new System.Windows.Forms.Button();
            this.btnListChange = new System.Windows.Forms.Button();
            this.tbxListTag = new System.Windows.Forms.TextBox();
            this.btnListAdd = new System.Windows.Forms.Button();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlList = new System.Windows.Forms.Panel();
            this.lvwList = new System.Windows.Forms.ListView();
            this.imlThumbnail = new System.Windows.Forms.ImageList(this.components);
            this.pnlTag = new System.Windows.Forms.Panel();
            this.btnTagsTag = new System.Windows.Forms.Button();
            this.tbxTag = new System.Windows.Forms.TextBox();
            this.lblTag = new System.Windows.Forms.Label();
            this.splMain = new System.Windows.Forms.Splitter();
            this.pnlView = new System.Windows.Forms.Panel();
            this.pnlMainView = new System.Windows.Forms.Panel();
            this.pbxMain = new System.Windows.Forms.PictureBox();
            this.pnlPathAndDetail = new System.Windows.Forms.Panel();
            this.btnSelectFile = new System.Windows.Forms.Button();
            this.tbxPath = new System.Windows.Forms.TextBox();
            this.gbxDetail = new System.Windows.Forms.GroupBox();
            this.cbxOneImage = new System.Windows.Forms.CheckBox();
            this.pbxBackColor = new System.Windows.Forms.PictureBox();
            this.lblBackColor = new System.Windows.Forms.Label();
            this.cbxPosition = new System.Windows.Forms.ComboBox();
            this.lblDetailPosition = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApplication = new System.Windows.Forms.Button();
            this.pbxToTray = new System.Windows.Forms.PictureBox();
            this.btnOption = new System.Windows.Forms.Button();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.参照ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.消去ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.このモニタを非表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tipToTray = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuViewBackground = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.非表示にしたモニターを表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.pnlBack.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlList.SuspendLayout();
            this.pnlTag.SuspendLayout();
            this.pnlView.SuspendLayout();
            this.pnlMainView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMain)).BeginInit();
            this.pnlPathAndDetail.SuspendLayout();
            this.gbxDetail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxBackColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxToTray)).BeginInit();
            this.contextMenuView.SuspendLayout();
            this.contextMenuViewBackground.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlBack
            //
            resources.ApplyResources(this.pnlBack, "pnlBack");
            this.pnlBack.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlBack.Controls.Add(this.btnTagsListTag);
            this.pnlBack.Controls.Add(this.lblListTag);
            this.pnlBack.Controls.Add(this.lblListName);
            this.pnlBack.Controls.Add(this.lblList);
            this.pnlBack.Controls.Add(this.tbxListName);
            this.pnlBack.Controls.Add(this.btnListDelete);
            this.pnlBack.Controls.Add(this.btnListChange);
            this.pnlBack.Controls.Add(this.tbxListTag);
            this.pnlBack.Controls.Add(this.btnListAdd);
            this.pnlBack.Controls.Add(this.pnlMain);
            this.pnlBack.Name = "pnlBack";
            this.tipToTray.SetToolTip(this.pnlBack, resources.GetString("pnlBack.ToolTip"));
            //
            // btnTagsListTag
            //
            resources.ApplyResources(this.btnTagsListTag, "btnTagsListTag");
            this.btnTagsListTag.Name = "btnTagsListTag";
            this.tipToTray.SetToolTip(this.btnTagsListTag, resources.GetString("btnTagsListTag.ToolTip"));
            this.btnTagsListTag.UseVisualStyleBackColor = true;
            this.btnTagsListTag.Click += new System.EventHandler(this.btnTagsListTag_Click);
            //
            // lblListTag
            //
            resources.ApplyResources(this.lblListTag, "lblListTag");
            this.lblListTag.Name = "lblListTag";
            this.tipToTray.SetToolTip(this.lblListTag, resources.GetString("lblListTag.ToolTip"));
            //
            // lblListName
            //
            resources.ApplyResources(this.lblListName, "lblListName");
            this.lblListName.Name = "lblListName";
            this.tipToTray.SetToolTip(this.lblListName, resources.GetString("lblListName.ToolTip"));
            //
            // lblList
            //
            resources.ApplyResources(this.lblList, "lblList");
            this.lblList.Name = "lblList";
            this.tipToTray.SetToolTip(this.lblList, resources.GetString("lblList.ToolTip"));
            //
            // tbxListName
            //
            resources.ApplyResources(this.tbxListName, "tbxListName");
            this.tbxListName.Name = "tbxListName";
            this.tipToTray.SetToolTip(this.tbxListName, resources.GetString("tbxListName.ToolTip"));
            this.tbxListName.Enter += new System.EventHandler(this.tbxListName_Enter);
            //
            // btnListDelete
            //
            resources.ApplyResources(this.btnListDelete, "btnListDelete");
            this.btnListDelete.Name = "btnListDelete";
            this.tipToTray.SetToolTip(this.btnListDelete, resources.GetString("btnListDelete.ToolTip"));
            this.btnListDelete.UseVisualStyleBackColor = true;
            this.btnListDelete.Click += new System.EventHandler(this.btnListDelete_Click);
            //
            // btnListChange
            //
            resources.ApplyResources(this.btnListChange, "btnListChange");
            this.btnListChange.Name = "btnListChange";
            this.tipToTray.SetToolTip(this.btnListChange, resources.GetString("btnListChange.ToolTip"));
            this.btnListChange.UseVisualStyleBackColor = true;
            this.btnListChange.Click += new System.EventHandler(this.btnListChange_Click);
            //
            // tbxListTag
            //
            resources.ApplyResources(this.tbxListTag, "tbxListTag");
            this.tbxListTag.Name = "tbxListTag";
            this.tipToTray.SetToolTip(this.tbxListTag, resources.GetString("tbxListTag.ToolTip"));
            this.tbxListTag.Enter += new System.EventHandler(this.tbxListTag_Enter);
            this.tbxListTag.Leave += new System.EventHandler(this.tbxListTag_Leave);
            //
            // btnListAdd
            //
            resources.ApplyResources(this.btnListAdd, "btnListAdd");
            this.btnListAdd.Name = "btnListAdd";
            this.tipToTray.SetToolTip(this.btnListAdd, resources.GetString("btnListAdd.ToolTip"));
            this.btnListAdd.UseVisualStyleBackColor = true;
            this.btnListAdd.Click += new System.EventHandler(this.btnListAdd_Click);
            //
            // pnlMain
            //
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Controls.Add(this.pnlList);
            this.pnlMain.Controls.Add(this.splMain);
            this.pnlMain.Controls.Add(this.pnlView);
            this.pnlMain.Name = "pnlMain";
            this.tipToTray.SetToolTip(this.pnlMain, resources.GetString("pnlMain.ToolTip"));
            //
            // pnlList
            //
            resources.ApplyResources(this.pnlList, "pnlList");
            this.pnlList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlList.Controls.Add(this.lvwList);
            this.pnlList.Controls.Add(this.pnlTag);
            this.pnlList.Name = "pnlList";
            this.tipToTray.SetToolTip(this.pnlList, resources.GetString("pnlList.ToolTip"));
            //
            // lvwList
            //
            resources.ApplyResources(this.lvwList, "lvwList");
            this.lvwList.BackColor = System.Drawing.Color.White;
            this.lvwList.HideSelection = false;
            this.lvwList.LargeImageList = this.imlThumbnail;
            this.lvwList.MultiSelect = false;
            this.lvwList.Name = "lvwList";
            this.tipToTray.SetToolTip(this.lvwList, resources.GetString("lvwList.ToolTip"));
            this.lvwList.UseCompatibleStateImageBehavior = false;
            this.lvwList.SelectedIndexChanged += new System.EventHandler(this.lvwList_SelectedIndexChanged);
            this.lvwList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvwList_MouseDoubleClick);
            this.lvwList.MouseLeave += new System.EventHandler(this.lvwList_MouseLeave);
            this.lvwList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvwList_MouseMove);
            this.lvwList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvwList_MouseUp);
            //
            // imlThumbnail
            //
            this.imlThumbnail.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imlThumbnail, "imlThumbnail");
            this.imlThumbnail.TransparentColor = System.Drawing.Color.Transparent;
            //
            // pnlTag
            //
            resources.ApplyResources(this.pnlTag, "pnlTag");
            this.pnlTag.Controls.Add(this.btnTagsTag);
            this.pnlTag.Controls.Add(this.tbxTag);
            this.pnlTag.Controls.Add(this.lblTag);
            this.pnlTag.Name = "pnlTag";
            this.tipToTray.SetToolTip(this.pnlTag, resources.GetString("pnlTag.ToolTip"));
            //
            // btnTagsTag
            //
            resources.ApplyResources(this.btnTagsTag, "btnTagsTag");
            this.btnTagsTag.Name = "btnTagsTag";
            this.tipToTray.SetToolTip(this.btnTagsTag, resources.GetString("btnTagsTag.ToolTip"));
            this.btnTagsTag.UseVisualStyleBackColor = true;
            this.btnTagsTag.Click += new System.EventHandler(this.btnTagsTag_Click);
            //
            // tbxTag
            //
            resources.ApplyResources(this.tbxTag, "tbxTag");
            this.tbxTag.Name = "tbxTag";
            this.tipToTray.SetToolTip(this.tbxTag, resources.GetString("tbxTag.ToolTip"));
            this.tbxTag.TextChanged += new System.EventHandler(this.tbxTag_TextChanged);
            this.tbxTag.Enter += new System.EventHandler(this.tbxTag_Enter);
            this.tbxTag.Leave += new System.EventHandler(this.tbxTag_Leave);
            //
            // lblTag
            //
            resources.ApplyResources(this.lblTag, "lblTag");
            this.lblTag.Name = "lblTag";
            this.tipToTray.SetToolTip(this.lblTag, resources.GetString("lblTag.ToolTip"));
            //
            // splMain
            //
            resources.ApplyResources(this.splMain, "splMain");
            this.splMain.Name = "splMain";
            this.splMain.TabStop = false;
            this.tipToTray.SetToolTip(this.splMain, resources.GetString("splMain.ToolTip"));
            //
            // pnlView
            //
            resources.ApplyResources(this.pnlView, "pnlView");
            this.pnlView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlView.Controls.Add(this.pnlMainView);
            this.pnlView.Controls.Add(this.pnlPathAndDetail);
            this.pnlView.Name = "pnlView";
            this.tipToTray.SetToolTip(this.pnlView, resources.GetString("pnlView.ToolTip"));
            //
            // pnlMainView
            //
            resources.ApplyResources(this.pnlMainView, "pnlMainView");
            this.pnlMainView.Controls.Add(this.pbxMain);
            this.pnlMainView.Name = "pnlMainView";
            this.tipToTray.SetToolTip(this.pnlMainView, resources.GetString("pnlMainView.ToolTip"));
            //
            // pbxMain
            //
            resources.ApplyResources(this.pbxMain, "pbxMain");
            this.pbxMain.BackColor = System.Drawing.Color.White;
            this.pbxMain.Name = "pbxMain";
            this.pbxMain.TabStop = false;
            this.tipToTray.SetToolTip(this.pbxMain, resources.GetString("pbxMain.ToolTip"));
            this.pbxMain.SizeChanged += new System.EventHandler(this.pbxMain_SizeChanged);
            this.pbxMain.DragDrop += new System.Windows.Forms.DragEventHandler(this.pbxMain_DragDrop);
            this.pbxMain.DragEnter += new System.Windows.Forms.DragEventHandler(this.pbxMain_DragEnter);
            this.pbxMain.DragOver += new System.Windows.Forms.DragEventHandler(this.pbxMain_DragOver);
            this.pbxMain.DragLeave += new System.EventHandler(this.pbxMain_DragLeave);
            this.pbxMain.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pbxMain_MouseDoubleClick);
            this.pbxMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxMain_MouseDown);
            //
            // pnlPathAndDetail
            //
            resources.ApplyResources(this.pnlPathAndDetail, "pnlPathAndDetail");
            this.pnlPathAndDetail.Controls.Add(this.btnSelectFile);
            this.pnlPathAndDetail.Controls.Add(this.tbxPath);
            this.pnlPathAndDetail.Controls.Add(this.gbxDetail);
            this.pnlPathAndDetail.Name = "pnlPathAndDetail";
            this.tipToTray.SetToolTip(this.pnlPathAndDetail, resources.GetString("pnlPathAndDetail.ToolTip"));
            //
            // btnSelectFile
            //
            resources.ApplyResources(this.btnSelectFile, "btnSelectFile");
            this.btnSelectFile.Name = "btnSelectFile";
            this.tipToTray.SetToolTip(this.btnSelectFile, resources.GetString("btnSelectFile.ToolTip"));
            this.btnSelectFile.UseVisualStyleBackColor = true;
            this.btnSelectFile.Click += new System.EventHandler(this.btnSelectFile_Click);
            //
            // tbxPath
            //
            resources.ApplyResources(this.tbxPath, "tbxPath");
            this.tbxPath.Name = "tbxPath";
            this.tbxPath.ReadOnly = true;
            this.tipToTray.SetToolTip(this.tbxPath, resources.GetString("tbxPath.ToolTip"));
            //
            // gbxDetail
            //
            resources.ApplyResources(this.gbxDetail, "gbxDetail");
            this.gbxDetail.Controls.Add(this.cbxOneImage);
            this.gbxDetail.Controls.Add(this.pbxBackColor);
            this.gbxDetail.Controls.Add(this.lblBackColor);
            this.gbxDetail.Controls.Add(this.cbxPosition);
            this.gbxDetail.Controls.Add(this.lblDetailPosition);
            this.gbxDetail.Name = "gbxDetail";
            this.gbxDetail.TabStop = false;
            this.tipToTray.SetToolTip(this.gbxDetail, resources.GetString("gbxDetail.ToolTip"));
            //
            // cbxOneImage
            //
            resources.ApplyResources(this.cbxOneImage, "cbxOneImage");
            this.cbxOneImage.Name = "cbxOneImage";
            this.tipToTray.SetToolTip(this.cbxOneImage, resources.GetString("cbxOneImage.ToolTip"));
            this.cbxOneImage.UseVisualStyleBackColor = true;
            this.cbxOneImage.CheckedChanged += new System.EventHandler(this.cbxOneImage_CheckedChanged);
            //
            // pbxBackColor
            //
            resources.ApplyResources(this.pbxBackColor, "pbxBackColor");
            this.pbxBackColor.BackColor = System.Drawing.Color.White;
            this.pbxBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbxBackColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxBackColor.Name = "pbxBackColor";
            this.pbxBackColor.TabStop = false;
            this.tipToTray.SetToolTip(this.pbxBackColor, resources.GetString("pbxBackColor.ToolTip"));
            this.pbxBackColor.Click += new System.EventHandler(this.pbxBackColor_Click);
            //
            // lblBackColor
            //
            resources.ApplyResources(this.lblBackColor, "lblBackColor");
            this.lblBackColor.Name = "lblBackColor";
            this.tipToTray.SetToolTip(this.lblBackColor, resources.GetString("lblBackColor.ToolTip"));
            //
            // cbxPosition
            //
            resources.ApplyResources(this.cbxPosition, "cbxPosition");
            this.cbxPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPosition.FormattingEnabled = true;
            this.cbxPosition.Items.AddRange(new object[] {
            resources.GetString("cbxPosition.Items"),
            resources.GetString("cbxPosition.Items1"),
            resources.GetString("cbxPosition.Items2"),
            resources.GetString("cbxPosition.Items3"),
            resources.GetString("cbxPosition.Items4"),
            resources.GetString("cbxPosition.Items5"),
            resources.GetString("cbxPosition.Items6"),
            resources.GetString("cbxPosition.Items7"),
            resources.GetString("cbxPosition.Items8"),
            resources.GetString("cbxPosition.Items9"),
            resources.GetString("cbxPosition.Items10"),
            resources.GetString("cbxPosition.Items11"),
            resources.GetString("cbxPosition.Items12"),
            resources.GetString("cbxPosition.Items13"),
            resources.GetString("cbxPosition.Items14"),
            resources.GetString("cbxPosition.Items15"),
            resources.GetString("cbxPosition.Items16"),
            resources.GetString("cbxPosition.Items17"),
            resources.GetString("cbxPosition.Items18"),
            resources.GetString("cbxPosition.Items19")});
            this.cbxPosition.Name = "cbxPosition";
            this.tipToTray.SetToolTip(this.cbxPosition, resources.GetString("cbxPosition.ToolTip"));
            this.cbxPosition.SelectedIndexChanged += new System.EventHandler(this.cbxPosition_SelectedIndexChanged);
            //
            // lblDetailPosition
            //
            resources.ApplyResources(this.lblDetailPosition, "lblDetailPosition");
            this.lblDetailPosition.Name = "lblDetailPosition";
            this.tipToTray.SetToolTip(this.lblDetailPosition, resources.GetString("lblDetailPosition.ToolTip"));
            //
            // btnOK
            //
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.tipToTray.SetToolTip(this.btnOK, resources.GetString("btnOK.ToolTip"));
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.tipToTray.SetToolTip(this.btnCancel, resources.GetString("btnCancel.ToolTip"));
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // btnApplication
            //
            resources.ApplyResources(this.btnApplication, "btnApplication");
            this.btnApplication.Name = "btnApplication";
            this.tipToTray.SetToolTip(this.btnApplication, resources.GetString("btnApplication.ToolTip"));
            this.btnApplication.UseVisualStyleBackColor = true;
            this.btnApplication.Click += new System.EventHandler(this.btnApplication_Click);
            //
            // pbxToTray
            //
            resources.ApplyResources(this.pbxToTray, "pbxToTray");
            this.pbxToTray.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxToTray.Name = "pbxToTray";
            this.pbxToTray.TabStop = false;
            this.tipToTray.SetToolTip(this.pbxToTray, resources.GetString("pbxToTray.ToolTip"));
            this.pbxToTray.Click += new System.EventHandler(this.pbxToTray_Click);
            //
            // btnOption
            //
            resources.ApplyResources(this.btnOption, "btnOption");
            this.btnOption.Name = "btnOption";
            this.tipToTray.SetToolTip(this.btnOption, resources.GetString("btnOption.ToolTip"));
            this.btnOption.UseVisualStyleBackColor = true;
            this.btnOption.Click += new System.EventHandler(this.btnOption_Click);
            //
            // notifyIcon
            //
            resources.ApplyResources(this.notifyIcon, "notifyIcon");
            this.notifyIcon.Click += new System.EventHandler(this.notifyIcon_Click);
            //
            // contextMenuView
            //
            resources.ApplyResources(this.contextMenuView, "contextMenuView");
            this.contextMenuView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.参照ToolStripMenuItem,
            this.消去ToolStripMenuItem,
            this.toolStripMenuItem1,
            this.このモニタを非表示ToolStripMenuItem});
            this.contextMenuView.Name = "contextMenuView";
            this.tipToTray.SetToolTip(this.contextMenuView, resources.GetString("contextMenuView.ToolTip"));
            //
            // 参照ToolStripMenuItem
            //
            resources.ApplyResources(this.参照ToolStripMenuItem, "参照ToolStripMenuItem");
            this.参照ToolStripMenuItem.Name = "参照ToolStripMenuItem";
            this.参照ToolStripMenuItem.Click += new System.EventHandler(this.参照ToolStripMenuItem_Click);
            //
            // 消去ToolStripMenuItem
            //
            resources.ApplyResources(this.消去ToolStripMenuItem, "消去ToolStripMenuItem");
            this.消去ToolStripMenuItem.Name = "消去ToolStripMenuItem";
            this.消去ToolStripMenuItem.Click += new System.EventHandler(this.消去ToolStripMenuItem_Click);
            //
            // toolStripMenuItem1
            //
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            //
            // このモニタを非表示ToolStripMenuItem
            //
            resources.ApplyResources(this.このモニタを非表示ToolStripMenuItem, "このモニタを非表示ToolStripMenuItem");
            this.このモニタを非表示ToolStripMenuItem.Name = "このモニタを非表示ToolStripMenuItem";
            this.このモニタを非表示ToolStripMenuItem.Click += new System.EventHandler(this.このモニタを非表示ToolStripMenuItem_Click);
            //
            // contextMenuViewBackground
            //
            resources.ApplyResources(this.contextMenuViewBackground, "contextMenuViewBackground");
            this.contextMenuViewBackground.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.非表示にしたモニターを表示ToolStripMenuItem});
            this.contextMenuViewBackground.Name = "contextMenuView";
            this.tipToTray.SetToolTip(this.contextMenuViewBackground, resources.GetString("contextMenuViewBackground.ToolTip"));
            //
            // 非表示にしたモニターを表示ToolStripMenuItem
            //
            resources.ApplyResources(this.非表示にしたモニターを表示ToolStripMenuItem, "非表示にしたモニターを表示ToolStripMenuItem");
            this.非表示にしたモニターを表示ToolStripMenuItem.Name = "非表示にしたモニターを表示ToolStripMenuItem";
            this.非表示にしたモニターを表示ToolStripMenuItem.Click += new System.EventHandler(this.非表示にしたモニターを表示ToolStripMenuItem_Click);
            //
            // openFileDialog1
            //
            this.openFileDialog1.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            //
            // Form1
            //
            resources.ApplyResources(this, "$this");
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnOption);
            this.Controls.Add(this.pbxToTray);
            this.Controls.Add(this.btnApplication);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.pnlBack);
            this.Name = "Form1";
            this.ShowInTaskbar = false;
            this.tipToTray.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.pnlBack.ResumeLayout(false);
            this.pnlBack.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.pnlList.ResumeLayout(false);
            this.pnlTag.ResumeLayout(false);
            this.pnlTag.PerformLayout();
            this.pnlView.ResumeLayout(false);
            this.pnlMainView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxMain)).EndInit();
            this.pnlPathAndDetail.ResumeLayout(false);
            this.pnlPathAndDetail.PerformLayout();
            this.gbxDetail.ResumeLayout(false);
            this.gbxDetail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxBackColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxToTray)).EndInit();
            this.contextMenuView.ResumeLayout(false);
            this.contextMenuViewBackground.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlBack;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApplication;
        private System.Windows.Forms.Button btnListDelete;
        private System.Windows.Forms.Button btnListChange;
        private System.Windows.Forms.TextBox tbxListTag;
        private System.Windows.Forms.Button btnListAdd;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlList;
        private System.Windows.Forms.Splitter splMain;
        private System.Windows.Forms.Panel pnlView;
        private System.Windows.Forms.Panel pnlTag;
        private System.Windows.Forms.TextBox tbxTag;
        private System.Windows.Forms.Label lblTag;
        private System.Windows.Forms.ListView lvwList;
        private System.Windows.Forms.Label lblListTag;
        private System.Windows.Forms.Label lblListName;
        private System.Windows.Forms.Label lblList;
        private System.Windows.Forms.TextBox tbxListName;
        private System.Windows.Forms.PictureBox pbxToTray;
        private System.Windows.Forms.Button btnOption;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip contextMenuView;
        private System.Windows.Forms.ToolStripMenuItem 参照ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 消去ToolStripMenuItem;
        private System.Windows.Forms.ImageList imlThumbnail;
        private System.Windows.Forms.ToolTip tipToTray;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Panel pnlMainView;
        private System.Windows.Forms.PictureBox pbxMain;
        private System.Windows.Forms.Panel pnlPathAndDetail;
        private System.Windows.Forms.GroupBox gbxDetail;
        private System.Windows.Forms.CheckBox cbxOneImage;
        private System.Windows.Forms.PictureBox pbxBackColor;
        private System.Windows.Forms.Label lblBackColor;
        private System.Windows.Forms.ComboBox cbxPosition;
        private System.Windows.Forms.Label lblDetailPosition;
        private System.Windows.Forms.Button btnSelectFile;
        private System.Windows.Forms.TextBox tbxPath;
        private System.Windows.Forms.Button btnTagsListTag;
        private System.Windows.Forms.Button btnTagsTag;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem このモニタを非表示ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuViewBackground;
        private System.Windows.Forms.ToolStripMenuItem 非表示にしたモニターを表示ToolStripMenuItem;
    }
}
