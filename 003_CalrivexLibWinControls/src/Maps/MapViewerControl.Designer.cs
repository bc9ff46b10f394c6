namespace Calrivex.Lib.WinControls.Maps
{
    using WinControls;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Lib;
    using Maps;

    public partial class MapViewerControl : UserControl, Calrivex.i18n.ITranslatable
    {
        private SplitContainer splitContainer1;
        private MapLegend mapLegend1;
        private Panel ConfigPanel;
        private Label CloseConfigButton;
        private Label label1;
        private PictureBox ShowBubblesButton;
        private PictureBox ShowMiniGraphButton;
        private PictureBox ShowTableButton;
        private PictureBox ViewConfigButton;
        private PictureBox CenterOnMarker;
        private SplitContainer splitContainer3;
        private GMap.NET.WindowsForms.GMapControl MapControl;
        private Label CollapseRight;
        private Panel LayersPanel;

        private Button AddToNewLayer;
        private Button AddToExistingLayer;
        private Label labelLayers;
        private CheckedListBox LayersList;
        private Label CollapseBottom;
        private Panel BottomPanel;
        private Label NotFound;
        private Panel TablePanel;
        private Panel panelPoligons;
        private ListView lvPolis;
        private Button button1;
        private Button btnRemoveTile;
        private Button btnRemovePolygon;
        private Button button2;
        private CheckedListBox checkedListBox1;
        private Label labelPoligons;
        private Panel panelLayers;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapViewerControl));
            this.splitContainer1 = new SplitContainer();
            this.splitContainer3 = new SplitContainer();
            this.NotFound = new Label();
            this.MapControl = new GMap.NET.WindowsForms.GMapControl();
            this.BottomPanel = new Panel();
            this.TablePanel = new Panel();
            this.CollapseBottom = new Label();
            this.ConfigPanel = new Panel();
            this.CenterOnMarker = new PictureBox();
            this.ViewConfigButton = new PictureBox();
            this.ShowBubblesButton = new PictureBox();
            this.ShowMiniGraphButton = new PictureBox();
            this.ShowTableButton = new PictureBox();
            this.CloseConfigButton = new Label();
            this.label1 = new Label();
            this.mapLegend1 = new Maps.MapLegend();
            this.LayersPanel = new Panel();
            this.panelLayers = new System.Windows.Forms.Panel();
            this.AddToNewLayer = new System.Windows.Forms.Button();
            this.AddToExistingLayer = new System.Windows.Forms.Button();
            this.labelLayers = new System.Windows.Forms.Label();
            this.LayersList = new System.Windows.Forms.CheckedListBox();
            this.panelPoligons = new System.Windows.Forms.Panel();
            this.lvPolis = new System.Windows.Forms.ListView();
            this.button1 = new System.Windows.Forms.Button();
            this.btnRemoveTile = new System.Windows.Forms.Button();
            this.btnRemovePolygon = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.labelPoligons = new System.Windows.Forms.Label();
            this.CollapseRight = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.BottomPanel.SuspendLayout();
            this.ConfigPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CenterOnMarker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ViewConfigButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShowBubblesButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShowMiniGraphButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShowTableButton)).BeginInit();
            this.LayersPanel.SuspendLayout();
            this.panelLayers.SuspendLayout();
            this.panelPoligons.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer3);
            this.splitContainer1.Panel1.Controls.Add(this.ConfigPanel);
            this.splitContainer1.Panel1.Controls.Add(this.mapLegend1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.LayersPanel);
            this.splitContainer1.Panel2.Controls.Add(this.CollapseRight);
            this.splitContainer1.Panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer1_Panel2_Paint);
            this.splitContainer1.Size = new System.Drawing.Size(1920, 1000);
            this.splitContainer1.SplitterDistance = 1491;
            this.splitContainer1.TabIndex = 4;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.NotFound);
            this.splitContainer3.Panel1.Controls.Add(this.MapControl);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.BottomPanel);
            this.splitContainer3.Panel2.Controls.Add(this.CollapseBottom);
            this.splitContainer3.Size = new System.Drawing.Size(1491, 1000);
            this.splitContainer3.SplitterDistance = 466;
            this.splitContainer3.TabIndex = 6;
            // 
            // NotFound
            // 
            this.NotFound.BackColor = System.Drawing.Color.YellowGreen;
            this.NotFound.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.NotFound.Location = new System.Drawing.Point(3, 4);
            this.NotFound.Name = "NotFound";
            this.NotFound.Size = new System.Drawing.Size(347, 32);
            this.NotFound.TabIndex = 3;
            this.NotFound.Text = "Some items where not found. Click here to manualy find them.";
            this.NotFound.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.NotFound.Click += new System.EventHandler(this.NotFound_Click);
            // 
            // MapControl
            // 
            this.MapControl.BackColor = System.Drawing.Color.Maroon;
            this.MapControl.Bearing = 0F;
            this.MapControl.CanDragMap = true;
            this.MapControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MapControl.EmptyTileColor = System.Drawing.Color.Navy;
            this.MapControl.GrayScaleMode = false;
            this.MapControl.HelperLineOption = GMap.NET.WindowsForms.HelperLineOptions.DontShow;
            this.MapControl.LevelsKeepInMemmory = 5;
            this.MapControl.Location = new System.Drawing.Point(0, 0);
            this.MapControl.MarkersEnabled = true;
            this.MapControl.MaxZoom = 2;
            this.MapControl.MinZoom = 2;
            this.MapControl.MouseWheelZoomEnabled = true;
            this.MapControl.MouseWheelZoomType = GMap.NET.MouseWheelZoomType.MousePositionAndCenter;
            this.MapControl.Name = "MapControl";
            this.MapControl.NegativeMode = false;
            this.MapControl.PolygonsEnabled = true;
            this.MapControl.RetryLoadTile = 0;
            this.MapControl.RoutesEnabled = true;
            this.MapControl.ScaleMode = GMap.NET.WindowsForms.ScaleModes.Integer;
            this.MapControl.SelectedAreaFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(65)))), ((int)(((byte)(105)))), ((int)(((byte)(225)))));
            this.MapControl.ShowTileGridLines = false;
            this.MapControl.Size = new System.Drawing.Size(1491, 466);
            this.MapControl.TabIndex = 2;
            this.MapControl.Zoom = 0D;
            this.MapControl.OnPositionChanged += new GMap.NET.PositionChanged(this.MapControl_OnPositionChanged);
            // 
            // BottomPanel
            // 
            this.BottomPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BottomPanel.Controls.Add(this.TablePanel);
            this.BottomPanel.Location = new System.Drawing.Point(6, 19);
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Size = new System.Drawing.Size(1482, 508);
            this.BottomPanel.TabIndex = 9;
            // 
            // TablePanel
            // 
            this.TablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TablePanel.Location = new System.Drawing.Point(0, 0);
            this.TablePanel.Name = "TablePanel";
            this.TablePanel.Size = new System.Drawing.Size(1482, 508);
            this.TablePanel.TabIndex = 0;
            // 
            // CollapseBottom
            // 
            this.CollapseBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CollapseBottom.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.CollapseBottom.Location = new System.Drawing.Point(3, 3);
            this.CollapseBottom.Name = "CollapseBottom";
            this.CollapseBottom.Size = new System.Drawing.Size(1488, 13);
            this.CollapseBottom.TabIndex = 8;
            this.CollapseBottom.Text = "^";
            this.CollapseBottom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.CollapseBottom.Click += new System.EventHandler(this.CollapseBottom_Click);
            // 
            // ConfigPanel
            // 
            this.ConfigPanel.BackColor = System.Drawing.Color.White;
            this.ConfigPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ConfigPanel.Controls.Add(this.CenterOnMarker);
            this.ConfigPanel.Controls.Add(this.ViewConfigButton);
            this.ConfigPanel.Controls.Add(this.ShowBubblesButton);
            this.ConfigPanel.Controls.Add(this.ShowMiniGraphButton);
            this.ConfigPanel.Controls.Add(this.ShowTableButton);
            this.ConfigPanel.Controls.Add(this.CloseConfigButton);
            this.ConfigPanel.Controls.Add(this.label1);
            this.ConfigPanel.Location = new System.Drawing.Point(44, 125);
            this.ConfigPanel.Name = "ConfigPanel";
            this.ConfigPanel.Size = new System.Drawing.Size(112, 43);
            this.ConfigPanel.TabIndex = 5;
            // 
            // CenterOnMarker
            // 
            this.CenterOnMarker.Image = global::Calrivex.Lib.WinControls.Properties.Resources.focus_icon;
            this.CenterOnMarker.Location = new System.Drawing.Point(3, 20);
            this.CenterOnMarker.Name = "CenterOnMarker";
            this.CenterOnMarker.Size = new System.Drawing.Size(16, 16);
            this.CenterOnMarker.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.CenterOnMarker.TabIndex = 6;
            this.CenterOnMarker.TabStop = false;
            this.CenterOnMarker.Click += new System.EventHandler(this.CenterOnMarker_Click);
            this.CenterOnMarker.MouseEnter += new System.EventHandler(this.CenterAll_MouseEnter);
            this.CenterOnMarker.MouseLeave += new System.EventHandler(this.CenterAll_MouseLeave);
            // 
            // ViewConfigButton
            // 
            this.ViewConfigButton.Image = ((System.Drawing.Image)(resources.GetObject("ViewConfigButton.Image")));
            this.ViewConfigButton.Location = new System.Drawing.Point(91, 20);
            this.ViewConfigButton.Name = "ViewConfigButton";
            this.ViewConfigButton.Size = new System.Drawing.Size(16, 16);
            this.ViewConfigButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.ViewConfigButton.TabIndex = 5;
            this.ViewConfigButton.TabStop = false;
            this.ViewConfigButton.MouseEnter += new System.EventHandler(this.CenterAll_MouseEnter);
            this.ViewConfigButton.MouseLeave += new System.EventHandler(this.CenterAll_MouseLeave);
            // 
            // ShowBubblesButton
            // 
            this.ShowBubblesButton.BackColor = System.Drawing.Color.White;
            this.ShowBubblesButton.Image = ((System.Drawing.Image)(resources.GetObject("ShowBubblesButton.Image")));
            this.ShowBubblesButton.Location = new System.Drawing.Point(69, 20);
            this.ShowBubblesButton.Name = "ShowBubblesButton";
            this.ShowBubblesButton.Size = new System.Drawing.Size(16, 16);
            this.ShowBubblesButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.ShowBubblesButton.TabIndex = 4;
            this.ShowBubblesButton.TabStop = false;
            this.ShowBubblesButton.MouseEnter += new System.EventHandler(this.CenterAll_MouseEnter);
            this.ShowBubblesButton.MouseLeave += new System.EventHandler(this.CenterAll_MouseLeave);
            // 
            // ShowMiniGraphButton
            // 
            this.ShowMiniGraphButton.BackColor = System.Drawing.Color.White;
            this.ShowMiniGraphButton.ErrorImage = ((System.Drawing.Image)(resources.GetObject("ShowMiniGraphButton.ErrorImage")));
            this.ShowMiniGraphButton.Image = ((System.Drawing.Image)(resources.GetObject("ShowMiniGraphButton.Image")));
            this.ShowMiniGraphButton.Location = new System.Drawing.Point(47, 19);
            this.ShowMiniGraphButton.Name = "ShowMiniGraphButton";
            this.ShowMiniGraphButton.Size = new System.Drawing.Size(16, 16);
            this.ShowMiniGraphButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.ShowMiniGraphButton.TabIndex = 3;
            this.ShowMiniGraphButton.TabStop = false;
            this.ShowMiniGraphButton.Click += new System.EventHandler(this.ShowMiniGraphButton_Click);
            this.ShowMiniGraphButton.MouseEnter += new System.EventHandler(this.CenterAll_MouseEnter);
            this.ShowMiniGraphButton.MouseLeave += new System.EventHandler(this.CenterAll_MouseLeave);
            // 
            // ShowTableButton
            // 
            this.ShowTableButton.BackColor = System.Drawing.Color.White;
            this.ShowTableButton.Image = ((System.Drawing.Image)(resources.GetObject("ShowTableButton.Image")));
            this.ShowTableButton.Location = new System.Drawing.Point(25, 20);
            this.ShowTableButton.Name = "ShowTableButton";
            this.ShowTableButton.Size = new System.Drawing.Size(16, 16);
            this.ShowTableButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.ShowTableButton.TabIndex = 2;
            this.ShowTableButton.TabStop = false;
            this.ShowTableButton.Click += new System.EventHandler(this.ShowTableButton_Click);
            this.ShowTableButton.MouseEnter += new System.EventHandler(this.CenterAll_MouseEnter);
            this.ShowTableButton.MouseLeave += new System.EventHandler(this.CenterAll_MouseLeave);
            // 
            // CloseConfigButton
            // 
            this.CloseConfigButton.BackColor = SystemColors.GradientActiveCaption;
            this.CloseConfigButton.Location = new System.Drawing.Point(94, -1);
            this.CloseConfigButton.Margin = new System.Windows.Forms.Padding(0);
            this.CloseConfigButton.Name = "CloseConfigButton";
            this.CloseConfigButton.Size = new System.Drawing.Size(16, 17);
            this.CloseConfigButton.TabIndex = 1;
            this.CloseConfigButton.Text = "X";
            this.CloseConfigButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.CloseConfigButton.Click += new System.EventHandler(this.CloseConfigButton_Click);
            this.CloseConfigButton.MouseEnter += new System.EventHandler(this.Close_MouseEnter);
            this.CloseConfigButton.MouseLeave += new System.EventHandler(this.Close_MouseLeave);
            // 
            // label1
            // 
            this.label1.BackColor = SystemColors.GradientActiveCaption;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "View";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mapLegend1
            // 
            this.mapLegend1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mapLegend1.AutoSize = true;
            this.mapLegend1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mapLegend1.BackColor = SystemColors.ActiveCaption;
            this.mapLegend1.Location = new System.Drawing.Point(1488, 997);
            this.mapLegend1.Name = "mapLegend1";
            this.mapLegend1.Size = new System.Drawing.Size(0, 0);
            this.mapLegend1.TabIndex = 3;
            // 
            // LayersPanel
            // 
            this.LayersPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LayersPanel.BackColor = System.Drawing.Color.White;
            this.LayersPanel.Controls.Add(this.panelLayers);
            this.LayersPanel.Controls.Add(this.panelPoligons);
            this.LayersPanel.Location = new System.Drawing.Point(22, 4);
            this.LayersPanel.Name = "LayersPanel";
            this.LayersPanel.Size = new System.Drawing.Size(400, 993);
            this.LayersPanel.TabIndex = 13;
            // 
            // panelLayers
            // 
            this.panelLayers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelLayers.Controls.Add(this.AddToNewLayer);
            this.panelLayers.Controls.Add(this.AddToExistingLayer);
            this.panelLayers.Controls.Add(this.labelLayers);
            this.panelLayers.Controls.Add(this.LayersList);
            this.panelLayers.Location = new System.Drawing.Point(0, 0);
            this.panelLayers.Name = "panelLayers";
            this.panelLayers.Size = new System.Drawing.Size(400, 794);
            this.panelLayers.TabIndex = 17;
            // 
            // AddToNewLayer
            // 
            this.AddToNewLayer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AddToNewLayer.BackColor = System.Drawing.Color.White;
            this.AddToNewLayer.FlatAppearance.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.AddToNewLayer.FlatAppearance.BorderSize = 2;
            this.AddToNewLayer.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Cyan;
            this.AddToNewLayer.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.AddToNewLayer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AddToNewLayer.ForeColor = System.Drawing.Color.Black;
            this.AddToNewLayer.Location = new System.Drawing.Point(3, 727);
            this.AddToNewLayer.Name = "AddToNewLayer";
            this.AddToNewLayer.Size = new System.Drawing.Size(394, 30);
            this.AddToNewLayer.TabIndex = 14;
            this.AddToNewLayer.Text = "Add to new layer";
            this.AddToNewLayer.UseVisualStyleBackColor = false;
            this.AddToNewLayer.Click += new System.EventHandler(this.AddToNewLayer_Click);
            // 
            // AddToExistingLayer
            // 
            this.AddToExistingLayer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AddToExistingLayer.BackColor = System.Drawing.Color.White;
            this.AddToExistingLayer.FlatAppearance.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.AddToExistingLayer.FlatAppearance.BorderSize = 2;
            this.AddToExistingLayer.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Cyan;
            this.AddToExistingLayer.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.AddToExistingLayer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AddToExistingLayer.ForeColor = System.Drawing.Color.Black;
            this.AddToExistingLayer.Location = new System.Drawing.Point(3, 763);
            this.AddToExistingLayer.Name = "AddToExistingLayer";
            this.AddToExistingLayer.Size = new System.Drawing.Size(394, 28);
            this.AddToExistingLayer.TabIndex = 15;
            this.AddToExistingLayer.Text = "Add to selected layer";
            this.AddToExistingLayer.UseVisualStyleBackColor = false;
            this.AddToExistingLayer.Click += new System.EventHandler(this.AddToExistingLayer_Click);
            // 
            // labelLayers
            // 
            this.labelLayers.BackColor = System.Drawing.Color.CornflowerBlue;
            this.labelLayers.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelLayers.ForeColor = System.Drawing.Color.White;
            this.labelLayers.Location = new System.Drawing.Point(0, 0);
            this.labelLayers.Name = "labelLayers";
            this.labelLayers.Size = new System.Drawing.Size(400, 30);
            this.labelLayers.TabIndex = 13;
            this.labelLayers.Text = "Layers";
            this.labelLayers.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelLayers.Click += new System.EventHandler(this.labelLayers_Click);
            // 
            // LayersList
            // 
            this.LayersList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LayersList.FormattingEnabled = true;
            this.LayersList.Location = new System.Drawing.Point(3, 33);
            this.LayersList.Name = "LayersList";
            this.LayersList.Size = new System.Drawing.Size(394, 679);
            this.LayersList.TabIndex = 12;
            this.LayersList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.LayersList_ItemCheck);
            this.LayersList.SelectedIndexChanged += new System.EventHandler(this.LayersList_SelectedIndexChanged);
            // 
            // panelPoligons
            // 
            this.panelPoligons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPoligons.BackColor = System.Drawing.Color.White;
            this.panelPoligons.Controls.Add(this.lvPolis);
            this.panelPoligons.Controls.Add(this.button1);
            this.panelPoligons.Controls.Add(this.btnRemoveTile);
            this.panelPoligons.Controls.Add(this.btnRemovePolygon);
            this.panelPoligons.Controls.Add(this.button2);
            this.panelPoligons.Controls.Add(this.checkedListBox1);
            this.panelPoligons.Controls.Add(this.labelPoligons);
            this.panelPoligons.Location = new System.Drawing.Point(0, 800);
            this.panelPoligons.Name = "panelPoligons";
            this.panelPoligons.Size = new System.Drawing.Size(400, 193);
            this.panelPoligons.TabIndex = 16;
            // 
            // lvPolis
            // 
            this.lvPolis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvPolis.CheckBoxes = true;
            this.lvPolis.FullRowSelect = true;
            this.lvPolis.HideSelection = false;
            this.lvPolis.Location = new System.Drawing.Point(3, 33);
            this.lvPolis.Name = "lvPolis";
            this.lvPolis.ShowGroups = false;
            this.lvPolis.Size = new System.Drawing.Size(390, 75);
            this.lvPolis.TabIndex = 20;
            this.lvPolis.UseCompatibleStateImageBehavior = false;
            this.lvPolis.View = System.Windows.Forms.View.List;
            this.lvPolis.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvPolis_ItemChecked);
            this.lvPolis.SelectedIndexChanged += new System.EventHandler(this.lvPolis_SelectedIndexChanged);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackColor = System.Drawing.Color.White;
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(0, 628);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(316, 0);
            this.button1.TabIndex = 19;
            this.button1.Text = "Remove polygon";
            this.button1.UseVisualStyleBackColor = false;
            // 
            // btnRemoveTile
            // 
            this.btnRemoveTile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveTile.BackColor = System.Drawing.Color.CornflowerBlue;
            this.btnRemoveTile.FlatAppearance.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnRemoveTile.FlatAppearance.BorderSize = 2;
            this.btnRemoveTile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemoveTile.ForeColor = System.Drawing.Color.White;
            this.btnRemoveTile.Location = new System.Drawing.Point(5, 160);
            this.btnRemoveTile.Name = "btnRemoveTile";
            this.btnRemoveTile.Size = new System.Drawing.Size(392, 30);
            this.btnRemoveTile.TabIndex = 19;
            this.btnRemoveTile.Text = "Remove tile";
            this.btnRemoveTile.UseVisualStyleBackColor = false;
            this.btnRemoveTile.Click += new System.EventHandler(this.btnRemoveTile_Click);
            // 
            // btnRemovePolygon
            // 
            this.btnRemovePolygon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemovePolygon.BackColor = System.Drawing.Color.White;
            this.btnRemovePolygon.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnRemovePolygon.FlatAppearance.BorderSize = 2;
            this.btnRemovePolygon.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
            this.btnRemovePolygon.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btnRemovePolygon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemovePolygon.ForeColor = System.Drawing.Color.Black;
            this.btnRemovePolygon.Location = new System.Drawing.Point(5, 124);
            this.btnRemovePolygon.Name = "btnRemovePolygon";
            this.btnRemovePolygon.Size = new System.Drawing.Size(392, 30);
            this.btnRemovePolygon.TabIndex = 18;
            this.btnRemovePolygon.Text = "Remove polygon";
            this.btnRemovePolygon.UseVisualStyleBackColor = false;
            this.btnRemovePolygon.Click += new System.EventHandler(this.btnRemovePolygon_Click_1);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.BackColor = System.Drawing.Color.White;
            this.button2.ForeColor = System.Drawing.Color.Black;
            this.button2.Location = new System.Drawing.Point(0, 583);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(316, 0);
            this.button2.TabIndex = 18;
            this.button2.Text = "Remove polygon";
            this.button2.UseVisualStyleBackColor = false;
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new System.Drawing.Point(3, 817);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(395, 4);
            this.checkedListBox1.TabIndex = 17;
            this.checkedListBox1.Visible = false;
            // 
            // labelPoligons
            // 
            this.labelPoligons.BackColor = System.Drawing.Color.CornflowerBlue;
            this.labelPoligons.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelPoligons.ForeColor = System.Drawing.Color.White;
            this.labelPoligons.Location = new System.Drawing.Point(0, 0);
            this.labelPoligons.Name = "labelPoligons";
            this.labelPoligons.Size = new System.Drawing.Size(400, 30);
            this.labelPoligons.TabIndex = 13;
            this.labelPoligons.Text = "Layers";
            this.labelPoligons.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPoligons.Click += new System.EventHandler(this.labelPoligons_Click);
            // 
            // CollapseRight
            // 
            this.CollapseRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.CollapseRight.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.CollapseRight.Location = new System.Drawing.Point(3, 4);
            this.CollapseRight.Name = "CollapseRight";
            this.CollapseRight.Size = new System.Drawing.Size(13, 993);
            this.CollapseRight.TabIndex = 12;
            this.CollapseRight.Text = ">";
            this.CollapseRight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CollapseRight.Click += new System.EventHandler(this.CollapseRight_Click);
            // 
            // MapViewerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "MapViewerControl";
            this.Size = new System.Drawing.Size(1920, 1000);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.BottomPanel.ResumeLayout(false);
            this.ConfigPanel.ResumeLayout(false);
            this.ConfigPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CenterOnMarker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ViewConfigButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShowBubblesButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShowMiniGraphButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShowTableButton)).EndInit();
            this.LayersPanel.ResumeLayout(false);
            this.panelLayers.ResumeLayout(false);
            this.panelPoligons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        static int alpha = 255;

        static bool fs(string t) => !string.IsNullOrEmpty(t);

        /// <summary>bool fu(GMap.NET.WindowsForms.GMapOverlay x)</summary>
        bool fu(GMap.NET.WindowsForms.GMapOverlay x) => x.Id == ((Maps.LayerInfo)LayersList.SelectedItem).Name;

        /// <summary>int offset</summary>
        static int offset = 2;
    }
}
