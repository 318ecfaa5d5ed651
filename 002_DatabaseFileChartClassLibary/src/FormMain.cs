/*
 * Shows how stored files are spread out as a 3D pie chart, grouped by scope, category, owning user
 * or a minimum size. A menu click hands a DoWork method to RunBackgroundWorker, which runs it on
 * one shared BackgroundWorker. That method reads GetAllFiles, folds the entries into a
 * PieDictionary of PieEntry totals, and returns the menu text together with the sorted list.
 * RunWorkerCompleted then rebuilds the chart items on the UI thread and relabels the drop-down,
 * while the track bars, toolbar toggles and slice clicks change only how the chart is drawn.
 */
namespace DatabaseFileChartClassLibary {
    using Nexus.Windows.Forms;
    using SWConfigDataClientLib;
    using SWConfigDataClientLib.Proxies;
    using SWConfigDataClientLib.Proxies.Files;
    using SWConfigDataClientLib.Proxies.Users;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Main window that owns the chart, its controls and the single worker that computes chart
    /// data.
    /// </summary>
    internal class FormMain : Form {
        /// <summary>
        /// Taken from the LibManager in the constructor and read by the DoWork methods on the
        /// worker thread.
        /// </summary>
        private FilesFacade filesFacade;
        private UserEnum userEnum;
        private IContainer components;
        private ToolStrip toolStripMain;
        private TrackBar trackBarInclination;
        private TrackBar trackBarRotation;
        private ToolStripDropDownButton toolStripDropDownButtonSelection;
        private ToolStripMenuItem filesByScopeToolStripMenuItem;
        private ToolStripMenuItem filesByCategoryToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem filesByUserToolStripMenuItem;
        private ToolStripMenuItem filesBySizeToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem allFilesToolStripMenuItem;
        private ToolStripMenuItem mediumFilesToolStripMenuItem;
        private ToolStripMenuItem largeFilesToolStripMenuItem;
        private ToolStripMenuItem hugeFilesToolStripMenuItem;
        private PieChart pieChart;
        private ToolStripButton toolStripButtonTextHide;
        private ToolStripButton toolStripButtonGridHide;
        /// <summary>
        /// Created once and reused for every chart; its RunWorkerCompleted handler is attached only
        /// once, in the constructor.
        /// </summary>
        private BackgroundWorker backgroundWorkerCreateChart = new BackgroundWorker();
        /// <summary>
        /// Remembers which DoWork handler is attached, so RunBackgroundWorker can detach it and
        /// leave exactly one handler on the worker.
        /// </summary>
        private DoWorkEventHandler currentWorkEventHandler;

        public FormMain(LibManager libManager) {
            this.InitializeComponent();
            this.userEnum = libManager.GetUserEnum();
            this.filesFacade = libManager.GetFilesFacade();
            this.Text = string.Format(Properties.Resources.StringTitle, libManager.WSBaseUrl);
            this.pieChart.ItemStyle.SurfaceAlphaTransparency = 0.4f;
            this.pieChart.ItemStyle.EdgeBrightnessFactor = 0.5f;
            // Called directly with a null EventArgs to build the first background bitmap before
            // any Resize event fires.
            this.PieChart_Resize(this.pieChart, null);
            // Chart angles are in radians and the track bars are in degrees; the int cast
            // truncates, so 0.5 rad (28.6°) becomes 28. TrackBar.Value throws if the result is
            // outside 1..89 for inclination or 0..360 for rotation.
            this.trackBarInclination.Value = (int) ((this.pieChart.Inclination * 180f) / 3.1415926535897931);
            this.trackBarRotation.Value = (int) ((this.pieChart.Rotation * 180f) / 3.1415926535897931);
            this.backgroundWorkerCreateChart.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.RunWorkerCompleted);
        }

        private void AllFilesToolStripMenuItem_Click(object sender, EventArgs e) {
            // The menu text travels as the worker argument and comes back as the result key, which
            // later labels the drop-down.
            this.RunBackgroundWorker(new DoWorkEventHandler(this.DoWorkAllFiles), (sender as ToolStripMenuItem).Text);
        }

        private void DoWorkAllFiles(object sender, DoWorkEventArgs e) {
            // A threshold of 0 keeps every file, because sizes are compared with >=.
            this.DoWorkFiles(sender, e, 0);
        }

        /// <summary>
        /// Builds one slice per file whose size is at least fileSize. Files are keyed by FileID, so
        /// if the same ID appears twice, Add throws, and BackgroundWorker reports that exception
        /// through e.Error.
        /// </summary>
        private void DoWorkFiles(object sender, DoWorkEventArgs e, uint fileSize) {
            PieDictionary<Guid> dictionary = new PieDictionary<Guid>();
            foreach (FileListEntry entry in this.filesFacade.GetAllFiles()) {
                if (entry.OriginalFileSize >= fileSize) {
                    PieEntry entry2 = new PieEntry {
                        Name = entry.Name,
                        FileCount = 1UL,
                        FileSize = (ulong) entry.OriginalFileSize
                    };
                    dictionary.Add(entry.FileID, entry2);
                }
            }
            // The result pairs the chart name with the slices; RunWorkerCompleted casts it back to
            // exactly this KeyValuePair type.
            e.Result = new KeyValuePair<string, List<PieEntry>>(e.Argument as string, dictionary.ToSortedList());
        }

        private void DoWorkFilesByCategory(object sender, DoWorkEventArgs e) {
            PieDictionary<string> dictionary = new PieDictionary<string>();
            foreach (FileListEntry entry in this.filesFacade.GetAllFiles()) {
                // Files with a null or empty category are grouped under one shared resource label.
                string key = string.IsNullOrEmpty(entry.Category) ? Properties.Resources.StringEmptyCategory : entry.Category;
                // Update only works on an existing key, so the first file of a category creates
                // the entry with a count of 1.
                if (dictionary.ContainsKey(key)) {
                    dictionary.Update(key, (ulong) entry.OriginalFileSize);
                } else {
                    PieEntry entry2 = new PieEntry {
                        Name = key,
                        FileCount = 1UL,
                        FileSize = (ulong) entry.OriginalFileSize
                    };
                    dictionary.Add(key, entry2);
                }
            }
            e.Result = new KeyValuePair<string, List<PieEntry>>(e.Argument as string, dictionary.ToSortedList());
        }

        private void DoWorkFilesByScope(object sender, DoWorkEventArgs e) {
            // All five scopes are added up front with fixed colours and zero totals. ToSortedList
            // drops any scope whose size or count stays 0, so scopes with no files never show up
            // in the chart.
            PieDictionary<FileScope> dictionary = new PieDictionary<FileScope> {
                { 
                    FileScope.User,
                    new PieEntry {
                        Name = Properties.Resources.StringUser,
                        PieColor = Color.SteelBlue
                    }
                },
                { 
                    FileScope.UserDefault,
                    new PieEntry {
                        Name = Properties.Resources.StringUserDefault,
                        PieColor = Color.LightSteelBlue
                    }
                },
                { 
                    FileScope.Global,
                    new PieEntry {
                        Name = Properties.Resources.StringGlobal,
                        PieColor = Color.SkyBlue
                    }
                },
                { 
                    FileScope.SystemDefault,
                    new PieEntry {
                        Name = Properties.Resources.StringSystemDefault,
                        PieColor = Color.DarkBlue
                    }
                },
                { 
                    FileScope.Unknown,
                    new PieEntry {
                        Name = Properties.Resources.StringOther,
                        PieColor = Color.DarkGray
                    }
                }
            };
            foreach (FileListEntry entry in this.filesFacade.GetAllFiles()) {
                // A scope value that is not one of the five keys is counted as Unknown, so Update
                // always finds its key.
                FileScope key = dictionary.ContainsKey(entry.Scope) ? entry.Scope : FileScope.Unknown;
                dictionary.Update(key, (ulong) entry.OriginalFileSize);
            }
            e.Result = new KeyValuePair<string, List<PieEntry>>(e.Argument as string, dictionary.ToSortedList());
        }

        private void DoWorkFilesByUser(object sender, DoWorkEventArgs e) {
            PieDictionary<int> dictionary = new PieDictionary<int>();
            // Lookup table from user ID to display text, used only when a user's first file is
            // met.
            ValueList values = this.userEnum.getValueLists(ValueLists.Users)["UserID"];
            foreach (FileListEntry entry in this.filesFacade.GetAllFiles()) {
                // Files without a user ID are left out of this chart entirely.
                if (!entry.IsUserIDNull) {
                    if (dictionary.ContainsKey(entry.UserID)) {
                        dictionary.Update(entry.UserID, (ulong) entry.OriginalFileSize);
                    } else {
                        PieEntry entry2 = new PieEntry {
                            Name = values.getItemByID(entry.UserID).Text,
                            FileCount = 1UL,
                            FileSize = (ulong) entry.OriginalFileSize
                        };
                        dictionary.Add(entry.UserID, entry2);
                    }
                }
            }
            e.Result = new KeyValuePair<string, List<PieEntry>>(e.Argument as string, dictionary.ToSortedList());
        }

        private void DoWorkHugeFiles(object sender, DoWorkEventArgs e) {
            // 0x800000 is 8 × 1024 × 1024 = 8388608 bytes.
            this.DoWorkFiles(sender, e, 0x800000);
        }

        private void DoWorkLargeFiles(object sender, DoWorkEventArgs e) {
            // 0x100000 is 1024 × 1024 = 1048576 bytes.
            this.DoWorkFiles(sender, e, 0x100000);
        }

        private void DoWorkMediumFiles(object sender, DoWorkEventArgs e) {
            // 0x7d000 is 512000 bytes, which is 500 × 1024.
            this.DoWorkFiles(sender, e, 0x7d000);
        }

        private void FilesByCategoryToolStripMenuItem_Click(object sender, EventArgs e) {
            this.RunBackgroundWorker(new DoWorkEventHandler(this.DoWorkFilesByCategory), (sender as ToolStripMenuItem).Text);
        }

        private void FilesByScopeToolStripMenuItem_Click(object sender, EventArgs e) {
            this.RunBackgroundWorker(new DoWorkEventHandler(this.DoWorkFilesByScope), (sender as ToolStripMenuItem).Text);
        }

        private void FilesByUserToolStripMenuItem_Click(object sender, EventArgs e) {
            this.RunBackgroundWorker(new DoWorkEventHandler(this.DoWorkFilesByUser), (sender as ToolStripMenuItem).Text);
        }

        private void FormMain_Load(object sender, EventArgs e) {
            this.Activate();
            // Item 0 of the drop-down is the scope entry, so the first chart shown groups files by
            // scope; reordering the menu changes this.
            this.toolStripDropDownButtonSelection.DropDownItems[0].PerformClick();
        }

        private void HugeFilesToolStripMenuItem_Click(object sender, EventArgs e) {
            this.RunBackgroundWorker(new DoWorkEventHandler(this.DoWorkHugeFiles), (sender as ToolStripMenuItem).Text);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 2×2 table: the chart panel in cell (0,0), the vertical inclination bar to its
        /// right in a 30-pixel column, and the rotation bar below it in a 30-pixel row. The
        /// rotation range is 0..360 and the inclination range is 1..89.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMain));
            TableLayoutPanel panel = new TableLayoutPanel();
            Panel panel2 = new Panel();
            this.trackBarRotation = new TrackBar();
            this.trackBarInclination = new TrackBar();
            this.pieChart = new PieChart();
            this.toolStripMain = new ToolStrip();
            this.toolStripDropDownButtonSelection = new ToolStripDropDownButton();
            this.filesByScopeToolStripMenuItem = new ToolStripMenuItem();
            this.filesByCategoryToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.filesByUserToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.filesBySizeToolStripMenuItem = new ToolStripMenuItem();
            this.allFilesToolStripMenuItem = new ToolStripMenuItem();
            this.mediumFilesToolStripMenuItem = new ToolStripMenuItem();
            this.largeFilesToolStripMenuItem = new ToolStripMenuItem();
            this.hugeFilesToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripButtonTextHide = new ToolStripButton();
            this.toolStripButtonGridHide = new ToolStripButton();
            panel.SuspendLayout();
            this.trackBarRotation.BeginInit();
            this.trackBarInclination.BeginInit();
            panel2.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            base.SuspendLayout();
            panel.Anchor = AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom | AnchorStyles.Left;
            panel.ColumnCount = 2;
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30f));
            panel.Controls.Add(this.trackBarRotation, 0, 1);
            panel.Controls.Add(this.trackBarInclination, 1, 0);
            panel.Controls.Add(panel2, 0, 0);
            panel.Location = new Point(7, 0x22);
            panel.Margin = new Padding(0);
            panel.Name = "tableLayoutPanel";
            panel.RowCount = 2;
            panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            panel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            panel.Size = new Size(0x1a1, 0x19a);
            panel.TabIndex = 5;
            this.trackBarRotation.Dock = DockStyle.Fill;
            this.trackBarRotation.Location = new Point(5, 380);
            this.trackBarRotation.Margin = new Padding(5, 0, 5, 0);
            this.trackBarRotation.Maximum = 360;
            this.trackBarRotation.Name = "trackBarRotation";
            this.trackBarRotation.Size = new Size(0x179, 30);
            this.trackBarRotation.TabIndex = 4;
            this.trackBarRotation.TickFrequency = 90;
            this.trackBarRotation.TickStyle = TickStyle.TopLeft;
            this.trackBarRotation.Scroll += new EventHandler(this.trackBarRotate_Scroll);
            this.trackBarInclination.Dock = DockStyle.Fill;
            this.trackBarInclination.Location = new Point(0x183, 5);
            this.trackBarInclination.Margin = new Padding(0, 5, 0, 5);
            this.trackBarInclination.Maximum = 0x59;
            this.trackBarInclination.Minimum = 1;
            this.trackBarInclination.Name = "trackBarInclination";
            this.trackBarInclination.Orientation = Orientation.Vertical;
            this.trackBarInclination.Size = new Size(30, 370);
            this.trackBarInclination.TabIndex = 3;
            this.trackBarInclination.TickFrequency = 0x17;
            this.trackBarInclination.TickStyle = TickStyle.TopLeft;
            this.trackBarInclination.Value = 1;
            this.trackBarInclination.Scroll += new EventHandler(this.trackBarPitch_Scroll);
            panel2.BackColor = SystemColors.Window;
            panel2.BorderStyle = BorderStyle.Fixed3D;
            panel2.Controls.Add(this.pieChart);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(3, 3);
            panel2.Name = "boarderPieChartPanel";
            panel2.Size = new Size(0x17d, 0x176);
            panel2.TabIndex = 5;
            this.pieChart.AutoSizePie = true;
            this.pieChart.BackColor = Color.White;
            this.pieChart.BackgroundImageLayout = ImageLayout.Stretch;
            this.pieChart.Dock = DockStyle.Fill;
            this.pieChart.Location = new Point(0, 0);
            this.pieChart.Name = "pieChart";
            this.pieChart.Padding = new Padding(8);
            this.pieChart.Radius = 200f;
            this.pieChart.Size = new Size(0x179, 370);
            this.pieChart.TabIndex = 4;
            this.pieChart.Text = "pieChart";
            this.pieChart.Thickness = 40f;
            this.pieChart.ItemClicked += new PieChartItemEventHandler(this.PieChart_ItemClicked);
            this.pieChart.Resize += new EventHandler(this.PieChart_Resize);
            this.toolStripMain.Items.AddRange(new ToolStripItem[] { this.toolStripDropDownButtonSelection, this.toolStripButtonTextHide, this.toolStripButtonGridHide });
            this.toolStripMain.Location = new Point(0, 0);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Size = new Size(0x1b0, 0x19);
            this.toolStripMain.TabIndex = 1;
            this.toolStripMain.Text = "toolStripMain";
            this.toolStripDropDownButtonSelection.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonSelection.DropDownItems.AddRange(new ToolStripItem[] { this.filesByScopeToolStripMenuItem, this.filesByCategoryToolStripMenuItem, this.toolStripSeparator1, this.filesByUserToolStripMenuItem, this.toolStripSeparator2, this.filesBySizeToolStripMenuItem });
            this.toolStripDropDownButtonSelection.Name = "toolStripDropDownButtonSelection";
            this.toolStripDropDownButtonSelection.Size = new Size(0x2b, 0x16);
            this.toolStripDropDownButtonSelection.Text = "Files";
            this.filesByScopeToolStripMenuItem.Name = "filesByScopeToolStripMenuItem";
            this.filesByScopeToolStripMenuItem.Size = new Size(0xa4, 0x16);
            this.filesByScopeToolStripMenuItem.Text = "Files by &Scope";
            this.filesByScopeToolStripMenuItem.Click += new EventHandler(this.FilesByScopeToolStripMenuItem_Click);
            this.filesByCategoryToolStripMenuItem.Name = "filesByCategoryToolStripMenuItem";
            this.filesByCategoryToolStripMenuItem.Size = new Size(0xa4, 0x16);
            this.filesByCategoryToolStripMenuItem.Text = "Files by &Category";
            this.filesByCategoryToolStripMenuItem.Click += new EventHandler(this.FilesByCategoryToolStripMenuItem_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(0xa1, 6);
            this.filesByUserToolStripMenuItem.Name = "filesByUserToolStripMenuItem";
            this.filesByUserToolStripMenuItem.Size = new Size(0xa4, 0x16);
            this.filesByUserToolStripMenuItem.Text = "Files by &User";
            this.filesByUserToolStripMenuItem.Click += new EventHandler(this.FilesByUserToolStripMenuItem_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(0xa1, 6);
            this.filesBySizeToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.allFilesToolStripMenuItem, this.mediumFilesToolStripMenuItem, this.largeFilesToolStripMenuItem, this.hugeFilesToolStripMenuItem });
            this.filesBySizeToolStripMenuItem.Name = "filesBySizeToolStripMenuItem";
            this.filesBySizeToolStripMenuItem.Size = new Size(0xa4, 0x16);
            this.filesBySizeToolStripMenuItem.Text = "Files by &Size";
            this.allFilesToolStripMenuItem.Name = "allFilesToolStripMenuItem";
            this.allFilesToolStripMenuItem.Size = new Size(0xc9, 0x16);
            this.allFilesToolStripMenuItem.Text = "&All Files";
            this.allFilesToolStripMenuItem.Click += new EventHandler(this.AllFilesToolStripMenuItem_Click);
            this.mediumFilesToolStripMenuItem.Name = "mediumFilesToolStripMenuItem";
            this.mediumFilesToolStripMenuItem.Size = new Size(0xc9, 0x16);
            this.mediumFilesToolStripMenuItem.Text = "&Medium Files (> 500 kB)";
            this.mediumFilesToolStripMenuItem.Click += new EventHandler(this.MediumFilesToolStripMenuItem_Click);
            this.largeFilesToolStripMenuItem.Name = "largeFilesToolStripMenuItem";
            this.largeFilesToolStripMenuItem.Size = new Size(0xc9, 0x16);
            this.largeFilesToolStripMenuItem.Text = "&Large Files (> 1 MB)";
            this.largeFilesToolStripMenuItem.Click += new EventHandler(this.LargeFilesToolStripMenuItem_Click);
            this.hugeFilesToolStripMenuItem.Name = "hugeFilesToolStripMenuItem";
            this.hugeFilesToolStripMenuItem.Size = new Size(0xc9, 0x16);
            this.hugeFilesToolStripMenuItem.Text = "&Huge Files (> 8 MB)";
            this.hugeFilesToolStripMenuItem.Click += new EventHandler(this.HugeFilesToolStripMenuItem_Click);
            this.toolStripButtonTextHide.CheckOnClick = true;
            this.toolStripButtonTextHide.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonTextHide.Image = Properties.Resources.ToolStripButtonTextHide;
            this.toolStripButtonTextHide.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonTextHide.Name = "toolStripButtonTextHide";
            this.toolStripButtonTextHide.Size = new Size(0x17, 0x16);
            this.toolStripButtonTextHide.Text = "Pie Chart Label";
            this.toolStripButtonTextHide.CheckedChanged += new EventHandler(this.ToolStripButtonTextHide_CheckedChanged);
            this.toolStripButtonGridHide.CheckOnClick = true;
            this.toolStripButtonGridHide.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGridHide.Image = Properties.Resources.ToolStripButtonGridHide;
            this.toolStripButtonGridHide.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonGridHide.Name = "toolStripButtonGridHide";
            this.toolStripButtonGridHide.Size = new Size(0x17, 0x16);
            this.toolStripButtonGridHide.Text = "Pie Chart Grid";
            this.toolStripButtonGridHide.CheckedChanged += new EventHandler(this.ToolStripButtonGridHide_CheckedChanged);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1b0, 0x1c5);
            base.Controls.Add(panel);
            base.Controls.Add(this.toolStripMain);
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.MinimumSize = new Size(200, 200);
            base.Name = "FormMain";
            this.Text = "File Storage Pie Chart";
            base.Load += new EventHandler(this.FormMain_Load);
            panel.ResumeLayout(false);
            panel.PerformLayout();
            this.trackBarRotation.EndInit();
            this.trackBarInclination.EndInit();
            panel2.ResumeLayout(false);
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void LargeFilesToolStripMenuItem_Click(object sender, EventArgs e) {
            this.RunBackgroundWorker(new DoWorkEventHandler(this.DoWorkLargeFiles), (sender as ToolStripMenuItem).Text);
        }

        private void MediumFilesToolStripMenuItem_Click(object sender, EventArgs e) {
            this.RunBackgroundWorker(new DoWorkEventHandler(this.DoWorkMediumFiles), (sender as ToolStripMenuItem).Text);
        }

        private void PieChart_ItemClicked(object sender, PieChart.PieChartItemEventArgs e) {
            // Tag records each slice's next move. When it is null (never clicked) or true, the
            // slice is pushed out by 25, and otherwise pulled back. For example, the first click
            // moves the offset from 0 to 25, the second back to 0, and the third to 25 again.
            if ((e.Item.Tag == null) || ((bool) e.Item.Tag)) {
                e.Item.Offset += 25f;
                e.Item.Tag = false;
            } else {
                // Clamped so that an offset changed elsewhere never goes negative.
                e.Item.Offset = Math.Max(0f, e.Item.Offset - 25f);
                e.Item.Tag = true;
            }
        }

        private void PieChart_Resize(object sender, EventArgs e) {
            PieChart chart = sender as PieChart;
            // A minimized window leaves no client area, and a bitmap needs at least one pixel.
            if ((chart.ClientSize.Width == 0) || (chart.ClientSize.Height == 0)) {
                return;
            }
            // The background is drawn at the chart's current client size, so the gradient and grid
            // always fill it exactly. For example, a width of 377 gives a grid step of 377/20 = 18
            // pixels.
            Bitmap image = new Bitmap(chart.ClientSize.Width, chart.ClientSize.Height);
            using (Graphics graphics = Graphics.FromImage(image)) {
                // An angle of 90 degrees runs the gradient from white at the top to LightSteelBlue
                // at the bottom.
                using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, image.Width, image.Height), Color.White, Color.LightSteelBlue, 90f)) {
                    graphics.FillRectangle(brush, new Rectangle(0, 0, image.Width, image.Height));
                }
                if (this.toolStripButtonGridHide.Checked) {
                    using (Pen pen = new Pen(Color.LightSkyBlue, 1f)) {
                        // The step is Width/20, and at least one pixel when the width is below
                        // 20. This method is also called directly from the constructor and from
                        // the grid toggle.
                        for (int i = 0; i < image.Width; i += Math.Max(1, image.Width / 20)) {
                            graphics.DrawLine(pen, i, 0, i, image.Height);
                        }
                        for (int j = 0; j < image.Height; j += Math.Max(1, image.Height / 20)) {
                            graphics.DrawLine(pen, 0, j, image.Width, j);
                        }
                    }
                }
            }
            // The previous background is released once the new one is set.
            Image previous = this.pieChart.BackgroundImage;
            this.pieChart.BackgroundImage = image;
            if (previous != null) {
                previous.Dispose();
            }
            // The ring thickness follows the chart height through integer division: a height of
            // 370 gives 37.
            this.pieChart.Thickness = this.pieChart.Height / 10;
        }

        private void RunBackgroundWorker(DoWorkEventHandler workEventHandler, string nameOfChart) {
            // Requests made while a chart is still being computed are ignored rather than queued,
            // which also keeps DoWork handlers from being swapped during a run.
            if (!this.backgroundWorkerCreateChart.IsBusy) {
                this.toolStripDropDownButtonSelection.Text = Properties.Resources.StringLoading;
                this.pieChart.Items.Clear();
                // A single silver slice fills the pie as a placeholder until the result arrives.
                this.pieChart.Items.Add(new PieChartItem(1.0, Color.Silver));
                if (this.currentWorkEventHandler != null) {
                    // Without this removal, every earlier handler would still be subscribed and
                    // would run again on each start.
                    this.backgroundWorkerCreateChart.DoWork -= this.currentWorkEventHandler;
                }
                this.currentWorkEventHandler = workEventHandler;
                this.backgroundWorkerCreateChart.DoWork += workEventHandler;
                this.backgroundWorkerCreateChart.RunWorkerAsync(nameOfChart);
            }
        }

        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // A failed DoWork handler has no result: its error is shown, the placeholder slice is
            // cleared and the drop-down gets its first text back.
            if (e.Error != null) {
                this.pieChart.Items.Clear();
                this.toolStripDropDownButtonSelection.Text = "Files";
                MessageBox.Show(this, e.Error.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            KeyValuePair<string, List<PieEntry>> pair = (KeyValuePair<string, List<PieEntry>>) e.Result;
            this.pieChart.Items.Clear();
            foreach (PieEntry entry in pair.Value) {
                // Each slice is weighted by total bytes, and its tooltip text comes from
                // PieEntry.ToString.
                this.pieChart.Items.Add(new PieChartItem((double) entry.FileSize, entry.PieColor, entry.Name, entry.ToString()));
            }
            // Moves the mnemonic to the first letter: "Files by &Scope" becomes "&Files by Scope".
            this.toolStripDropDownButtonSelection.Text = "&" + pair.Key.Replace("&", "");
        }

        private void ToolStripButtonGridHide_CheckedChanged(object sender, EventArgs e) {
            // Rebuilds the background so the grid appears or disappears immediately.
            this.PieChart_Resize(this.pieChart, null);
        }

        private void ToolStripButtonTextHide_CheckedChanged(object sender, EventArgs e) {
            ToolStripButton button = sender as ToolStripButton;
            // When the button is checked, labels appear only under the mouse; when it is
            // unchecked, they are always drawn.
            this.pieChart.TextDisplayMode = button.Checked ? PieChart.TextDisplayTypes.Mouse : PieChart.TextDisplayTypes.Allways;
        }

        private void trackBarPitch_Scroll(object sender, EventArgs e) {
            TrackBar bar = sender as TrackBar;
            // Converts degrees back to radians for the chart, so 45 becomes about 0.785.
            this.pieChart.Inclination = (float) ((bar.Value * 3.1415926535897931) / 180.0);
        }

        private void trackBarRotate_Scroll(object sender, EventArgs e) {
            TrackBar bar = sender as TrackBar;
            this.pieChart.Rotation = (float) ((bar.Value * 3.1415926535897931) / 180.0);
        }

        /// <summary>
        /// Dictionary of slice totals keyed by whatever the chart groups on: a file ID, category,
        /// scope or user ID.
        /// </summary>
        private class PieDictionary<TKey> : Dictionary<TKey, FormMain.PieEntry> {
            /// <summary>
            /// Drops entries with zero size or zero count and sorts the rest by ascending FileSize.
            /// It then gives every entry that has no colour one derived from a counter that rises
            /// by 8 per uncoloured entry: the first gets counter 16, so RGB (32, 16, 96), and the
            /// next gets 24, so RGB (48, 24, 144). The moduli keep each channel below 256.
            /// </summary>
            public List<FormMain.PieEntry> ToSortedList() {
                List<FormMain.PieEntry> list = new List<FormMain.PieEntry>(base.Count);
                IOrderedEnumerable<KeyValuePair<TKey, FormMain.PieEntry>> enumerable = from d in this
                    where (d.Value.FileSize > 0UL) && (d.Value.FileCount != 0UL) orderby d.Value.FileSize select d;
                int num = 8;
                foreach (KeyValuePair<TKey, FormMain.PieEntry> pair in enumerable) {
                    if (pair.Value.PieColor == Color.Empty) {
                        num += 8;
                        int red = (2 * num) % 150;
                        int green = num % 200;
                        int blue = (6 * num) % 250;
                        // The colour is written into the shared entry object, so calling this
                        // method again keeps the colours already assigned.
                        pair.Value.PieColor = Color.FromArgb(red, green, blue);
                    }
                    list.Add(pair.Value);
                }
                return list;
            }

            /// <summary>
            /// Adds one file to an existing entry; the indexer throws KeyNotFoundException if the
            /// key was never added.
            /// </summary>
            public void Update(TKey key, ulong fileSize) {
                base[key].FileCount += 1UL;
                base[key].FileSize += fileSize;
            }
        }

        private class PieEntry {
            public ulong FileCount;
            public ulong FileSize;
            public string Name;
            public Color PieColor = Color.Empty;

            /// <summary>
            /// An entry with more than one file shows its count and total size; a single file shows
            /// just its size. Zero-count entries are filtered out before they reach the chart.
            /// </summary>
            public override string ToString() {
                if (this.FileCount > 1UL) {
                    return string.Format("{0}\n{1} {2}\n{3} {4}", new object[] { this.Name, Properties.Resources.StringFiles, this.FileCount, Properties.Resources.StringTotalFileSize, FileSizeAsString(this.FileSize) });
                }
                return string.Format("{0}\n{1} {2}", this.Name, Properties.Resources.StringFileSize, FileSizeAsString(this.FileSize));
            }

            /// <summary>
            /// Uses 1024-based units with two decimals. For example, 1572864 bytes is 1572864 /
            /// 1048576 = 1.50 followed by the MB text, and anything below 1024 is printed as a
            /// whole number of bytes.
            /// </summary>
            private static string FileSizeAsString(ulong size) {
                if (size >= 0x40000000L) {
                    return string.Format("{0:F2} {1}", ((double) size) / 1073741824.0, Properties.Resources.StringGB);
                }
                if (size >= 0x100000L) {
                    return string.Format("{0:F2} {1}", ((double) size) / 1048576.0, Properties.Resources.StringMB);
                }
                if (size >= 0x400L) {
                    return string.Format("{0:F2} {1}", ((double) size) / 1024.0, Properties.Resources.StringKB);
                }
                return string.Format("{0} {1}", size, Properties.Resources.StringByte);
            }
        }
    }
}
