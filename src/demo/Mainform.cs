/*
 * Hosts the demo's main window: a category tree on one side, the chosen sample's diagram control
 * in the middle and a property grid beside it, all driven by File, Edit, View and Help menus.
 * Choosing a tree leaf builds that sample's panel and points the addflow field at its control, so
 * every menu handler, printing and the property grid act on whichever sample is shown. File
 * commands read and write the diagram as XML through Serial, guard unsaved changes with OkToTrash
 * and keep the current path in strFileName, which also feeds the window caption. Edit commands use
 * the control's TaskManager so paste and z-order changes are recorded as single actions, and copy
 * and paste pass diagrams through the clipboard under one custom format name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Drawing.Imaging;
using Norritia.Flow;
using Norritia.XMLFlow;
using Norritia.PrnFlow;

namespace demo
{
public class Mainform : System.Windows.Forms.Form
{
	/// <summary>
	/// Owns the main menu, so Dispose frees the menu through it.
	/// </summary>
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Splitter splitter1;
    private System.Windows.Forms.MainMenu MainMenu1;
    private System.Windows.Forms.MenuItem MenuItemFile;
    private System.Windows.Forms.MenuItem MenuItemFileNew;
    private System.Windows.Forms.MenuItem MenuItemFileOpen;
    private System.Windows.Forms.MenuItem MenuItemFileSave;
    private System.Windows.Forms.MenuItem MenuItemFileSaveAs;
    private System.Windows.Forms.MenuItem MenuItem1;
    private System.Windows.Forms.MenuItem MenuFileSaveAsImage;
    private System.Windows.Forms.MenuItem MenuItemFileSeparator2;
    private System.Windows.Forms.MenuItem MenuItemFilePageSetup;
    private System.Windows.Forms.MenuItem MenuItemFilePrintPreview;
    private System.Windows.Forms.MenuItem MenuItemFilePrint;
    private System.Windows.Forms.MenuItem MenuItemFileSeparator;
    private System.Windows.Forms.MenuItem MenuItemFileExit;
    private System.Windows.Forms.MenuItem MenuItemEdit;
    private System.Windows.Forms.MenuItem MenuItemEditUndo;
    private System.Windows.Forms.MenuItem MenuItemEditRedo;
    private System.Windows.Forms.MenuItem MenuItemEditSeparator3;
    private System.Windows.Forms.MenuItem MenuItemEditCut;
    private System.Windows.Forms.MenuItem MenuItemEditCopy;
    private System.Windows.Forms.MenuItem MenuItemEditPaste;
    private System.Windows.Forms.MenuItem MenuItemEditDelete;
    private System.Windows.Forms.MenuItem MenuItemEditSeparator1;
    private System.Windows.Forms.MenuItem MenuItemEditExportAsMetafile;
    private System.Windows.Forms.MenuItem MenuItemEditSeparator4;
    private System.Windows.Forms.MenuItem MenuItemEditSelectAll;
    private System.Windows.Forms.MenuItem MenuItemEditSeparator2;
    private System.Windows.Forms.MenuItem MenuItemEditNodeMode;
    private System.Windows.Forms.MenuItem MenuItemEditSelectMode;
    private System.Windows.Forms.MenuItem MenuItemEditPanMode;
    private System.Windows.Forms.MenuItem MenuItemEditSeparator5;
    private System.Windows.Forms.MenuItem MenuItemEditZOrder;
    private System.Windows.Forms.MenuItem MenuItemEditZOrderBack;
    private System.Windows.Forms.MenuItem MenuItemEditZOrderFront;
    private System.Windows.Forms.MenuItem MenuItemView;
    private System.Windows.Forms.MenuItem MenuItemPropertiesWindow;
    private System.Windows.Forms.MenuItem MenuItemHelp;
    private System.Windows.Forms.MenuItem MenuItemHelpAbout;

    /// <summary>
    /// The control of the sample on show: null until the first tree selection and replaced by
    /// DisplayAddFlow whenever a leaf is chosen, so handlers read it afresh on each call.
    /// </summary>
    private AddFlow addflow;
    /// <summary>
    /// The same instance serves Page Setup, Preview and Print.
    /// </summary>
    private PrnFlow prnflow = new PrnFlow();
    /// <summary>
    /// Window title captured at Load, before MakeCaption appends the file name to it.
    /// </summary>
    private string strProgName;
    /// <summary>
    /// Path of the opened or last saved diagram; empty means untitled, and Save then falls back to
    /// the Save As dialog.
    /// </summary>
    private string strFileName ;
    /// <summary>
    /// Outer splitter: the tree in Panel1, splitContainer1 in Panel2.
    /// </summary>
    private SplitContainer splitContainer2;
    private TreeView treeView1;
    /// <summary>
    /// Inner splitter: Panel1 holds the current sample panel, Panel2 the label and property grid;
    /// collapsing Panel2 hides the properties window.
    /// </summary>
    private SplitContainer splitContainer1;
    private PropertyGrid propertyGrid1;
    private Label label1;
    private MenuItem MenuItemEditCaptionMode;
    private MenuItem MenuItemEditZoomMode;
    /// <summary>
    /// Page size reported by the print helper after Page Setup; Empty until then.
    /// </summary>
    private SizeF pagesize = SizeF.Empty;

		/// <summary>
		/// Only builds the controls; addflow stays null until Load selects a sample.
		/// </summary>
		public Mainform()
		{
			InitializeComponent();
		}

    /// <summary>
    /// Selecting the tree node raises AfterSelect, which builds the sample and sets addflow, so
    /// that has to happen before the property grid is pointed at addflow.
    /// </summary>
    private void Form1_Load(object sender, System.EventArgs e)
    {  
         splitContainer2.Dock = DockStyle.Fill ;
         splitContainer1.Dock = DockStyle.Fill;
         treeView1.Dock = DockStyle.Fill;
         FillTreeView(treeView1);
         // Searches all levels because the sample leaves sit under category headers.
         TreeNode[] nodes = treeView1.Nodes.Find("State Diagram", true);
         if (nodes.Length > 0)
            treeView1.SelectedNode = nodes[0] ;
         propertyGrid1.SelectedObject = addflow;
         propertyGrid1.CommandsVisibleIfAvailable = true;
         label1.TextAlign = ContentAlignment.MiddleCenter;
         label1.Text = "AddFlow control";
         label1.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         // Read before MakeCaption, which overwrites Text with the title plus file name.
         strProgName = Text;
         strFileName = "";
         MakeCaption();
    }

    private void MenuItemFileNew_Click(object sender, System.EventArgs e)
    {
         // If the user cancels the save prompt, the diagram and file name are left alone.
         if (!OkToTrash(addflow))
            return;
         addflow.Clear();
         // The name is reset so the next Save asks for a path and the caption reads Untitled.
         strFileName = "";
         MakeCaption();
    }

    private void MenuItemFileOpen_Click(object sender, System.EventArgs e)
    {
         // As for New, the user can save or cancel before the file replaces the diagram.
         if (!OkToTrash(addflow))
            return;
         OpenFileDialog dlg = new OpenFileDialog();
         dlg.InitialDirectory = Application.StartupPath;
         dlg.Filter= "AddFlow Diagrams(*.xml)|*.xml|All Files(*.*)|*.*";
         dlg.FileName = "*.xml";
         // Cancelling here leaves the diagram as it was, even after OkToTrash has passed.
         if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
             LoadFile(addflow, dlg.FileName);
    }

    private void MenuItemFileSave_Click(object sender, System.EventArgs e)
    {
        // An empty name means the diagram has never been saved, so a path is asked for.
        if (strFileName.Length == 0) 
           SaveFileDlg(addflow);            
        else
           SaveFile(addflow);
    }

    private void MenuItemFileSaveAs_Click(object sender, System.EventArgs e)
    {
        SaveFileDlg(addflow);
    }

    private void MenuFileSaveAsImage_Click(object sender, System.EventArgs e)
    {
        SaveFileDialog dlg = new SaveFileDialog();
        dlg.Title = "Export as Image";
        dlg.DefaultExt = ".wmf" ;
        dlg.AddExtension = true;
        dlg.Filter = "Bitmap format(*.bmp)|*.bmp|Enhanced Windows metafile format (*.emf)|*.emf|Exchangeable Image File (*exif)|*.exif|Graphics Interchange Format (*.gif)|*.gif|Windows icon format (*.ico)|*.ico|Joint Photographic Experts Group format(*.jpeg)|*.jpeg|W3C Portable Network Graphics format (*.png)|*.png|Tag Image File Format (*.tiff)|*.tiff|Windows metafile format (*.wmf)|*.wmf";
        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            // The whole diagram is rendered once, whatever format is chosen afterwards.
            Metafile metafile = addflow.ExportMetafile(false, true, true);
            ImageFormat format = ImageFormat.Bmp ;
            // FilterIndex is 1-based and follows the order of the Filter string; choosing the
            // seventh entry, PNG, gives 7 and ImageFormat.Png, and Bmp covers any index outside 1
            // to 9.
            switch(dlg.FilterIndex)
            {
               case 1: format = ImageFormat.Bmp; break;
               case 2: format = ImageFormat.Emf; break;
               case 3: format = ImageFormat.Exif; break;
               case 4: format = ImageFormat.Gif; break;
               case 5: format = ImageFormat.Icon; break;
               case 6: format = ImageFormat.Jpeg; break;
               case 7: format = ImageFormat.Png; break;
               case 8: format = ImageFormat.Tiff; break;
               case 9: format = ImageFormat.Wmf; break;
            }
            // The metafile is drawn into a bitmap of its size and the bitmap is what gets saved;
            // using disposes it even if Save throws.
            using (Bitmap bitmap = new Bitmap(metafile))
                bitmap.Save(dlg.FileName, format);
            // Freed only after the bitmap made from it is finished.
            metafile.Dispose();
        }
    }
    
    private void MenuItemFilePageSetup_Click(object sender, System.EventArgs e)
    {
         prnflow.PageSetup();
         // The size is fetched again after the dialog, and the control is repainted so the new
         // page settings show.
         pagesize = prnflow.GetPageSize(addflow);
         addflow.Invalidate();
    }

    private void MenuItemFilePrintPreview_Click(object sender, System.EventArgs e)
    {
        prnflow.Preview(addflow);
    }

    private void MenuItemFilePrint_Click(object sender, System.EventArgs e)
    {
        prnflow.Print(addflow);
    }

    private void MenuItemFileExit_Click(object sender, System.EventArgs e)
    {
         Close();
    }


    private void MenuItemEdit_Popup(object sender, System.EventArgs e)
    {
		 MenuItem ItemList ;

		 // Computed once and reused for several items below.
		 bool    AreItems    = addflow.Items.Count>0; 
		 bool    AreSelItems = addflow.SelectedItems.Count>0;

		 // Menu is the form's MainMenu1, whose second entry is Edit; the indexes below follow the
		 // AddRange order in InitializeComponent: 0 Undo, 1 Redo, 3 Cut, 4 Copy, 5 Paste, 6
		 // Delete, 10 Select All. Inserting an item into that list shifts them.
		 ItemList = Menu.MenuItems[1] ;

		 ItemList.MenuItems[0].Enabled = addflow.TaskManager.CanUndo ;
		 ItemList.MenuItems[1].Enabled = addflow.TaskManager.CanRedo ;
		 // Labels are rewritten only while enabled, so a disabled item keeps its last text, for
		 // example "Undo move".
		 if (ItemList.MenuItems[1].Enabled)
             ItemList.MenuItems[1].Text = "Redo " + ActionName(addflow.TaskManager.RedoCode);
		 if (ItemList.MenuItems[0].Enabled)
             ItemList.MenuItems[0].Text = "Undo " + ActionName(addflow.TaskManager.UndoCode);

		 // Cut and Copy need a selection, as does Delete at index 6.
		 ItemList.MenuItems[3].Enabled = AreSelItems;
		 ItemList.MenuItems[4].Enabled = AreSelItems;
         // Paste is enabled only when the clipboard holds the custom format written by Copy. The
         // format name must match in Copy, Paste and here.
         // Mono answers null while the clipboard is empty.
         IDataObject clip = System.Windows.Forms.Clipboard.GetDataObject();
         ItemList.MenuItems[5].Enabled = clip != null && clip.GetDataPresent("AddFlow.XMLFormat");
 		 ItemList.MenuItems[6].Enabled = AreSelItems;
		
		 // Select All needs at least one item in the diagram.
		 ItemList.MenuItems[10].Enabled = AreItems;
         
         // These are reached through fields rather than indexes; the two ZOrder items live in the
         // submenu.
         MenuItemEditZOrderBack.Enabled = AreSelItems;
         MenuItemEditZOrderFront.Enabled = AreSelItems;
         MenuItemEditExportAsMetafile.Enabled  = AreSelItems;
    }

    /// <summary>
    /// Sets the Edit items' state before one of their shortcuts is handled, as Windows does by
    /// raising Popup first; Mono's MainMenu does not.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
         // Only direct Edit items are scanned; each whose Shortcut equals the pressed keys, such
         // as Ctrl+V for Paste, refreshes the whole menu before base processing runs the shortcut.
         // Shortcut values are Keys combinations, so the cast compares them directly.
         foreach (MenuItem item in MenuItemEdit.MenuItems)
             if ((Keys)item.Shortcut == keyData)
                 MenuItemEdit_Popup(MenuItemEdit, EventArgs.Empty);
         return base.ProcessCmdKey(ref msg, keyData);
    }

    private void MenuItemEditUndo_Click(object sender, System.EventArgs e)
    {
        // Reverts the last recorded action, such as a whole paste bracketed by BeginAction and
        // EndAction.
        addflow.TaskManager.Undo();
    }


    private void MenuItemEditRedo_Click(object sender, System.EventArgs e)
    {
        addflow.TaskManager.Redo();
    }

    private void MenuItemEditCopy_Click(object sender, System.EventArgs e)
    {  
         // Serializes into memory and puts the stream on the clipboard under the format that Paste
         // and the Edit popup look for.
         MemoryStream strm = new MemoryStream();
         XmlTextWriter XMLWriter = new XmlTextWriter(strm, null);
         global::Norritia.XMLFlow.Serial.FlowToXML(XMLWriter, addflow, true);

         DataObject dataObj = new DataObject();
         dataObj.SetData("AddFlow.XMLFormat", strm);
         // Passing true asks the clipboard to keep the data after the application exits.
         System.Windows.Forms.Clipboard.SetDataObject(dataObj, true);
    }

    private void MenuItemEditPaste_Click(object sender, System.EventArgs e)
    {
        IDataObject dao = Clipboard.GetDataObject();
        if (dao != null && dao.GetDataPresent("AddFlow.XMLFormat") )
        {
          // Emptied first so that the offset loop below moves only what is selected once XMLToFlow
          // returns, not items selected before the paste.
          addflow.SelectedItems.Clear();
          MemoryStream ms = (MemoryStream) dao.GetData("AddFlow.XMLFormat");
          // Mono hands back the copied stream itself, left where the last reading ended.
          ms.Position = 0;
          XmlTextReader reader = new XmlTextReader(ms);
          // With no resolver, no external resources are fetched while the XML is read.
          reader.XmlResolver = null;
          // The load and the offsets are recorded between BeginAction and EndAction under the
          // paste code, which ActionName shows as "paste".
          addflow.TaskManager.BeginAction((int)global::Norritia.Flow.Action.cmPaste);
          Serial.XMLToFlow(reader, addflow, true, false);
          float dx , dy ;
          // Each item is shifted by one grid cell so the copy does not land exactly on the
          // original; with a 10 by 10 grid a node at (50, 40) moves to (60, 50).
          SizeF sz = addflow.GridSize ;
          dx = sz.Width; dy = sz.Height ;
          foreach(Item item in addflow.SelectedItems)
          {
                if (item is Node)
                {
                    Node nd = (Node)item;
                    nd.Location = new PointF(nd.Location.X + dx, nd.Location.Y + dy); 
                }
                else if (item is Caption)
                {
                    Caption cap = (Caption)item;
                    // Captions attached to an owner keep their stored location; only free captions
                    // are shifted.
                    if (cap.Owner == null)
                        cap.Location = new PointF(cap.Location.X + dx, cap.Location.Y + dy); 
                }
                else if (item is Link)
                {
                   Link lnk = (Link)item;
                   PointF pos ;
                   // Interior points always move, while each end moves only when its Adjust flag
                   // is set. A two-point link skips the loop, so its ends move only through those
                   // flags.
                   if (lnk.IsAdjustOrg)
                   {
                     pos = lnk.Points[0];
                     lnk.SetPoint(new PointF(pos.X + dx, pos.Y + dy), 0);
                   }
                   for(int i = 1; i < lnk.Points.Count-1; i++)
                   {
                     pos = lnk.Points[i];
                     lnk.SetPoint(new PointF(pos.X + dx, pos.Y + dy), i);
                   }
                   if (lnk.IsAdjustDst)
                   {
                     pos = lnk.Points[lnk.Points.Count-1];
                     lnk.SetPoint(new PointF(pos.X + dx, pos.Y + dy), lnk.Points.Count-1);
                   }
                }
          }
          addflow.TaskManager.EndAction();
        }


    }

    private void MenuItemEditCut_Click(object sender, System.EventArgs e)
    {
        // Copy runs first while the selection still exists; Delete then removes it.
        MenuItemEditCopy_Click(sender, e);
         MenuItemEditDelete_Click(sender, e);
    }

    private void MenuItemEditSelectAll_Click(object sender, System.EventArgs e)
    {
        // Selection events are switched off during the bulk change, and the grid and label are
        // refreshed once afterwards.
        addflow.IsSelectionChangeEventFired = false;
        addflow.SelectAll();
        addflow.IsSelectionChangeEventFired = true;
        SelectionChangeHandle(addflow);
    }

    private void MenuItemEditDelete_Click(object sender, System.EventArgs e)
    {
        // As in Select All, one refresh after the delete stands in for per-item events.
        addflow.IsSelectionChangeEventFired = false;
        addflow.DeleteSel();
        addflow.IsSelectionChangeEventFired = true;
        SelectionChangeHandle(addflow);
    }

    private void MenuItemEditSelectMode_Click(object sender, System.EventArgs e)
    {
       // Each of the five mode handlers sets MouseAction, checks its own item and unchecks the
       // other four, so exactly one mode shows as checked.
       addflow.MouseAction = global::Norritia.Flow.MouseAction.maSelect ;
       MenuItemEditNodeMode.Checked = false;
       MenuItemEditCaptionMode.Checked = false;
       MenuItemEditSelectMode.Checked = true;
       MenuItemEditPanMode.Checked = false;
       MenuItemEditZoomMode.Checked = false;
    }

    private void MenuItemEditPanMode_Click(object sender, System.EventArgs e)
    {
       addflow.MouseAction = global::Norritia.Flow.MouseAction.maPan ;
       MenuItemEditNodeMode.Checked = false;
       MenuItemEditCaptionMode.Checked = false;
       MenuItemEditSelectMode.Checked = false;
       MenuItemEditZoomMode.Checked = false;
       MenuItemEditPanMode.Checked = true;
    }

    private void MenuItemEditZoomMode_Click(object sender, System.EventArgs e)
    {
       addflow.MouseAction = global::Norritia.Flow.MouseAction.maZoom ;
       MenuItemEditNodeMode.Checked = false;
       MenuItemEditCaptionMode.Checked = false;
       MenuItemEditSelectMode.Checked = false;
       MenuItemEditPanMode.Checked = false;
       MenuItemEditZoomMode.Checked = true;
    }

    private void MenuItemEditNodeMode_Click(object sender, System.EventArgs e)
    {
       addflow.MouseAction = global::Norritia.Flow.MouseAction.maNode ;
       MenuItemEditNodeMode.Checked = true;
       MenuItemEditCaptionMode.Checked = false;
       MenuItemEditSelectMode.Checked = false;
       MenuItemEditPanMode.Checked = false;
       MenuItemEditZoomMode.Checked = false;
    }

    private void MenuItemEditCaptionMode_Click(object sender, System.EventArgs e)
    {
       addflow.MouseAction = global::Norritia.Flow.MouseAction.maCaption;
       MenuItemEditNodeMode.Checked = false;
       MenuItemEditCaptionMode.Checked = true;
       MenuItemEditSelectMode.Checked = false;
       MenuItemEditPanMode.Checked = false;
       MenuItemEditZoomMode.Checked = false;
    }


    private void MenuItemEditExportAsMetafile_Click(object sender, System.EventArgs e)
    {
       Metafile metafile = addflow.ExportMetafile(true, true, false);
       // The helper needs this window's handle to put the enhanced metafile on the clipboard.
       ClipboardMetafileHelper.PutEnhMetafileOnClipboard(this.Handle, metafile);
    }

    private void MenuItemEditZOrderBack_Click(object sender, System.EventArgs e)
    {
        // Each selected item's ZOrder is set to 0 inside one recorded action, which the Undo item
        // names "ZOrder Back".
        addflow.TaskManager.BeginAction((int)global::Norritia.Flow.Action.cmZOrderSendToBack);
        foreach(Item item in addflow.SelectedItems)
        {
            item.ZOrder = 0;
        }
        addflow.TaskManager.EndAction(); 

    }

    private void MenuItemEditZOrderFront_Click(object sender, System.EventArgs e)
    {
       addflow.TaskManager.BeginAction((int)global::Norritia.Flow.Action.cmZOrderBringToFront);
       foreach(Item item in addflow.SelectedItems)
       {
            // Count - 1 is the top position; with 8 items, each selected one is set to 7.
            item.ZOrder = addflow.Items.Count - 1;
       }
       addflow.TaskManager.EndAction();
    }

    private void MenuItemPropertiesWindow_Click(object sender, System.EventArgs e)
    {
         splitContainer1.Panel2Collapsed = !splitContainer1.Panel2Collapsed;
         // The check mark mirrors the panel's state after the flip, so the two stay in step.
         MenuItemPropertiesWindow.Checked = !splitContainer1.Panel2Collapsed;
    }

    private void MenuItemHelpAbout_Click(object sender, System.EventArgs e)
    {
         MessageBox.Show("AddFlow for WinForms 2015 Demo\r\nCopyright © 2003-2015 Norritia Technologies");
    }

    private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
    {
         // Level 0 nodes are the category headers and load nothing; a leaf's Name, set equal to
         // its text in FillTreeView, is the key DisplayAddFlow switches on.
         if (e.Node.Level > 0 )
            DisplayAddFlow(e.Node.Name);
    }

    private void addflow_SelectionChange(object sender, SelectionChangeArgs e)
    {
        // Uses the sender rather than the field, so it refreshes for whichever control raised the
        // event.
        SelectionChangeHandle(sender as AddFlow);
    }

    /// <summary>
    /// Each leaf is added with the same string as key and text; adding a sample here also needs a
    /// case with that exact string in DisplayAddFlow.
    /// </summary>
    void FillTreeView(TreeView treeview)
    {
         TreeNode node1 = treeview.Nodes.Add("Examples");
         node1.Nodes.Add("State diagram", "State diagram");
         node1.Nodes.Add("Flowchart", "Flowchart");
         node1.Nodes.Add("Workflow", "Workflow");
         node1.Nodes.Add("Genealogy", "Genealogy");
         node1.Nodes.Add("Social network", "Social network");
         node1.Nodes.Add("Network", "Network");
         node1.Nodes.Add("Cause/Effect", "Cause/Effect");
         node1 = treeView1.Nodes.Add("Tutorial");
         node1.Nodes.Add("Our first program", "Our first program");
         node1.Nodes.Add("Node and Link properties", "Node and Link properties");
         node1.Nodes.Add("Default properties", "Default properties");
         node1.Nodes.Add("Stretching links", "Stretching links");
         node1.Nodes.Add("Node text", "Node text");
         node1.Nodes.Add("Node image", "Node image");
         node1.Nodes.Add("Node shapes", "Node shapes");
         node1.Nodes.Add("Node custom shape", "Node custom shape");
         node1.Nodes.Add("Node pins", "Node pins");
         node1.Nodes.Add("Link arrows", "Link arrows");
         node1.Nodes.Add("Link line styles", "Link line styles");
         node1.Nodes.Add("OwnerDraw", "OwnerDraw");
         node1.Nodes.Add("Captions", "Captions");
         node1.Nodes.Add("Graph navigation", "Graph navigation");
         node1.Nodes.Add("Derive Node", "Derive Node");
         node1.Nodes.Add("PropertyBag", "PropertyBag");
         node1.Nodes.Add("Drag & Drop", "Drag & Drop");
         node1 = treeView1.Nodes.Add("Advanced");
         node1.Nodes.Add("Graph algorithms", "Graph algorithms");
         node1.Nodes.Add("Route link", "Route link");
         node1.Nodes.Add("Rigid links", "Rigid links");
         node1.Nodes.Add("Stress", "Stress");
         node1 = treeView1.Nodes.Add("Layout (Professional Edition)");
         node1.Nodes.Add("Hierarchic", "Hierarchic");
         node1.Nodes.Add("Force directed", "Force directed");
         node1.Nodes.Add("Orthogonal", "Orthogonal");
         node1.Nodes.Add("Tree", "Tree");
         node1.Nodes.Add("Series Parallel", "Series Parallel"); 

    }
 
    /// <summary>
    /// Replaces the middle pane with the sample named by the tree key and points addflow at that
    /// sample's control. After this, the menus, printing and the property grid all work on the new
    /// diagram. A name with no case leaves the pane empty and addflow on the freed control.
    /// </summary>
    void DisplayAddFlow(string name)
    {
          // One typed local per sample class; only the one matching the case is assigned.
          StateDiagramPanel pan1;
          FlowchartPanel pan2;
          WorkflowPanel pan3;
          GenealogyPanel pan4;
          SocialNetworkPanel pan5;
          NetworkPanel pan6;
          CauseEffectPanel pan7 ;
          FirstPanel pan8;
          PropertiesPanel pan9;
          DefaultPropertiesPanel pan10;
          StretchingLinksPanel pan11;
          NodeTextPanel pan12;
          NodeImagePanel pan13;
          ShapesPanel pan14;
          CustomShapePanel pan15;
          PinsPanel pan16;
          ArrowsPanel pan17;
          LineStylesPanel pan18;
          CaptionsPanel pan19;
          OwnerDrawPanel pan20;
          NavigsPanel pan21;
          DragDropPanel pan22;
          DeriveNodePanel pan23;
          PropertyBagPanel pan24;
          GraphAlgoPanel pan25;
          RouteLinkPanel pan26;
          RigidLinkPanel pan27;
          StressPanel pan28;
          HierarchicPanel pan29;
          ForceDirectedPanel pan30;
          OrthogonalPanel pan31 ; 
          TreePanel pan32;
          SeriesParallelPanel pan33;

          // The sample shown so far is freed with its controls; disposing a control takes it out
          // of the pane.
          while (splitContainer1.Panel1.Controls.Count > 0)
             splitContainer1.Panel1.Controls[0].Dispose();
          splitContainer1.Panel1.Controls.Clear();

          // Every case runs the same steps in this order: create the panel, add it to Panel1, copy
          // its AddFlow into the field, then hand it this form through Form.
          switch(name)
          {
             case "State diagram" :
                  pan1 = new StateDiagramPanel();
                  splitContainer1.Panel1.Controls.Add(pan1);
                  addflow = pan1.AddFlow;
                  pan1.Form = this;
                  break;
              case "Flowchart" :
                  pan2 = new FlowchartPanel();
                  splitContainer1.Panel1.Controls.Add(pan2);
                  addflow = pan2.AddFlow;
                  pan2.Form = this;
                  break;
              case "Workflow" :
                  pan3 = new WorkflowPanel();
                  splitContainer1.Panel1.Controls.Add(pan3);
                  addflow = pan3.AddFlow;
                  pan3.Form = this;
                  break;
              case "Genealogy" :
                  pan4 = new GenealogyPanel();
                  splitContainer1.Panel1.Controls.Add(pan4);
                  addflow = pan4.AddFlow;
                  pan4.Form = this;
                  break;
              case "Social network" :
                  pan5 = new SocialNetworkPanel();
                  splitContainer1.Panel1.Controls.Add(pan5);
                  addflow = pan5.AddFlow;
                  pan5.Form = this;
                  break;
              case "Network" :
                  pan6 = new NetworkPanel();
                  splitContainer1.Panel1.Controls.Add(pan6);
                  addflow = pan6.AddFlow;
                  pan6.Form = this;
                  break;
              case "Cause/Effect" :
                  pan7 = new CauseEffectPanel();
                  splitContainer1.Panel1.Controls.Add(pan7);
                  addflow = pan7.AddFlow;
                  pan7.Form = this;
                  break;
              case "Our first program" :
                  pan8 = new FirstPanel();
                  splitContainer1.Panel1.Controls.Add(pan8);
                  addflow = pan8.AddFlow;
                  pan8.Form = this;
                  break;
              case "Node and Link properties" :
                  pan9 = new PropertiesPanel();
                  splitContainer1.Panel1.Controls.Add(pan9);
                  addflow = pan9.AddFlow;
                  pan9.Form = this;
                  break;
              case "Default properties" :
                  pan10 = new DefaultPropertiesPanel();
                  splitContainer1.Panel1.Controls.Add(pan10);
                  addflow = pan10.AddFlow;
                  pan10.Form = this;
                  break;
              case "Stretching links" :
                  pan11 = new StretchingLinksPanel();
                  splitContainer1.Panel1.Controls.Add(pan11);
                  addflow = pan11.AddFlow;
                  pan11.Form = this;
                  break;
              case "Node text" :
                  pan12 = new NodeTextPanel();
                  splitContainer1.Panel1.Controls.Add(pan12);
                  addflow = pan12.AddFlow;
                  pan12.Form = this;
                  break;
              case "Node image" :
                  pan13 = new NodeImagePanel();
                  splitContainer1.Panel1.Controls.Add(pan13);
                  addflow = pan13.AddFlow;
                  pan13.Form = this;
                  break;
              case "Node shapes" :
                  pan14 = new ShapesPanel();
                  splitContainer1.Panel1.Controls.Add(pan14);
                  addflow = pan14.AddFlow;
                  pan14.Form = this;
                  break;
              case "Node custom shape" :
                  pan15 = new CustomShapePanel();
                  splitContainer1.Panel1.Controls.Add(pan15);
                  addflow = pan15.AddFlow;
                  pan15.Form = this;
                  break;
              case "Node pins" :
                  pan16 = new PinsPanel();
                  splitContainer1.Panel1.Controls.Add(pan16);
                  addflow = pan16.AddFlow;
                  pan16.Form = this;
                  break;
              case "Link arrows" :
                  pan17 = new ArrowsPanel();
                  splitContainer1.Panel1.Controls.Add(pan17);
                  addflow = pan17.AddFlow;
                  pan17.Form = this;
                  break;
              case "Link line styles" :
                  pan18 = new LineStylesPanel();
                  splitContainer1.Panel1.Controls.Add(pan18);
                  addflow = pan18.AddFlow;
                  pan18.Form = this;
                  break;
              case "Captions" :
                  pan19 = new CaptionsPanel();
                  splitContainer1.Panel1.Controls.Add(pan19);
                  addflow = pan19.AddFlow;
                  pan19.Form = this;
                  break;
              case "OwnerDraw" :
                  pan20 = new OwnerDrawPanel();
                  splitContainer1.Panel1.Controls.Add(pan20);
                  addflow = pan20.AddFlow;
                  pan20.Form = this;
                  break;
              case "Graph navigation" :
                  pan21 = new NavigsPanel();
                  splitContainer1.Panel1.Controls.Add(pan21);
                  addflow = pan21.AddFlow;
                  pan21.Form = this;
                  break;
              case "Drag & Drop" :
                  pan22 = new DragDropPanel();
                  splitContainer1.Panel1.Controls.Add(pan22);
                  addflow = pan22.AddFlow;
                  pan22.Form = this;
                  break;
              case "Derive Node" :
                  pan23 = new DeriveNodePanel();
                  splitContainer1.Panel1.Controls.Add(pan23);
                  addflow = pan23.AddFlow;
                  pan23.Form = this;
                  break;
              case "PropertyBag" :
                  pan24 = new PropertyBagPanel();
                  splitContainer1.Panel1.Controls.Add(pan24);
                  addflow = pan24.AddFlow;
                  pan24.Form = this;
                  break;
              case "Graph algorithms" :
                  pan25 = new GraphAlgoPanel();
                  splitContainer1.Panel1.Controls.Add(pan25);
                  addflow = pan25.AddFlow;
                  pan25.Form = this;
                  break;
              case "Route link" :
                  pan26 = new RouteLinkPanel();
                  splitContainer1.Panel1.Controls.Add(pan26);
                  addflow = pan26.AddFlow;
                  pan26.Form = this;
                  break;
              case "Rigid links" :
                  pan27 = new RigidLinkPanel();
                  splitContainer1.Panel1.Controls.Add(pan27);
                  addflow = pan27.AddFlow;
                  pan27.Form = this;
                  break;
              case "Stress" :
                  pan28 = new StressPanel();
                  splitContainer1.Panel1.Controls.Add(pan28);
                  addflow = pan28.AddFlow;
                  pan28.Form = this;
                  break;
              case "Hierarchic" :
                  pan29 = new HierarchicPanel();
                  splitContainer1.Panel1.Controls.Add(pan29);
                  addflow = pan29.AddFlow;
                  pan29.Form = this;
                  break;
              case "Force directed" :
                  pan30 = new ForceDirectedPanel();
                  splitContainer1.Panel1.Controls.Add(pan30);
                  addflow = pan30.AddFlow;
                  pan30.Form = this;
                  break;
              case "Orthogonal" :
                  pan31 = new OrthogonalPanel();
                  splitContainer1.Panel1.Controls.Add(pan31);
                  addflow = pan31.AddFlow;
                  pan31.Form = this;
                  break;
              case "Tree" :
                  pan32 = new TreePanel();
                  splitContainer1.Panel1.Controls.Add(pan32);
                  addflow = pan32.AddFlow;
                  pan32.Form = this;
                  break;
              case "Series Parallel" :
                  pan33 = new SeriesParallelPanel();
                  splitContainer1.Panel1.Controls.Add(pan33);
                  addflow = pan33.AddFlow;
                  pan33.Form = this;
                  break;
          }
          // Resets the label and property grid for the control now in the field, which shows the
          // control itself when nothing is selected.
          SelectionChangeHandle(addflow);
     }

    /// <summary>
    /// Clears before reading so the file replaces the diagram instead of adding to it; Paste calls
    /// the longer XMLToFlow overload with extra flags.
    /// </summary>
    void LoadFile(AddFlow addflow, string fileName)
    {
       addflow.Clear();
       using (FileStream file = new FileStream(fileName, FileMode.Open))
       {
          XmlTextReader reader = new XmlTextReader(file);
          // As in Paste, no external resources are fetched while reading.
          reader.XmlResolver = null;
          Serial.XMLToFlow(reader, addflow);
          file.Close();
       }
       // The name and caption change only after reading returns; if opening or parsing throws,
       // they keep their old values.
       strFileName = fileName;
       MakeCaption();
    }

    /// <summary>
    /// Writes to strFileName, so callers set it first; FileMode.Create overwrites any existing
    /// file.
    /// </summary>
    void SaveFile(AddFlow addflow)
    {
       FileStream file = new FileStream( strFileName, FileMode.Create);
       XmlTextWriter writer = new  XmlTextWriter(file, null);
       global::Norritia.XMLFlow.Serial.FlowToXML(writer, addflow);
       file.Close();
       // After a save IsChanged is false, so OkToTrash lets New or Open proceed without a prompt.
       addflow.ResetChangedFlag();
    }

    /// <summary>
    /// Returns true only when a file was written. Cancel returns false, which lets OkToTrash abort
    /// New and Open.
    /// </summary>
    bool SaveFileDlg(AddFlow addflow)
    {
      SaveFileDialog dlg = new SaveFileDialog();
      // Same length rule as FileTitle: a name of one character or less counts as none, and the
      // dialog opens on a *.xml pattern instead.
      if (strFileName.Length > 1)
         dlg.FileName = strFileName;
      else
         dlg.FileName = "*.xml";
      dlg.Filter = "AddFlow Diagrams(*.xml)|*.xml|All Files(*.*)|*.*";
      dlg.InitialDirectory = Application.StartupPath;
      if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
         // Stored before SaveFile, which writes to strFileName.
         strFileName = dlg.FileName;
         SaveFile(addflow);
         MakeCaption();
         return true;
      }
      return false;
    }
    
    /// <summary>
    /// Internal, so other classes in this assembly can call it. With an empty selection the grid
    /// edits the control itself; otherwise only the first selected item is shown, so with a link
    /// and then a node selected the grid shows the link.
    /// </summary>
    internal void SelectionChangeHandle(AddFlow addflow)
    {
         if (addflow.SelectedItems.Count == 0)
         {
            propertyGrid1.SelectedObject = addflow;
            label1.Text = "AddFlow control";
            return;
         }
         Item item = addflow.SelectedItems[0] ;
         // An item of none of the three types changes nothing, and the grid keeps its previous
         // object.
         if (item != null)
         {
            if (item is Node)
            {
               Node node = (Node)item;
               propertyGrid1.SelectedObject = node; 
               label1.Text = "Selected Node";
            } 
            else if (item is Caption)
            {
               Caption caption = (Caption)item;
               propertyGrid1.SelectedObject = caption;  
               label1.Text = "Selected Caption";
            }
            else if (item is Link)
            {
               Link link = (Link)item;
               propertyGrid1.SelectedObject = link; 
               label1.Text = "Selected Link"; 
            }
         }
    }
    
    private void MakeCaption() 
    {
       // Gives, for example, "AddFlow demo - chart.xml", or "AddFlow demo - Untitled" before any
       // save.
       this.Text = strProgName + " - " + FileTitle() ;
    }
  
    private string FileTitle()
    {
      // A name of one character or less counts as untitled; otherwise the directory part is
      // dropped.
      if ((strFileName != null) && (strFileName.Length > 1))
         return Path.GetFileName(strFileName) ;
      return "Untitled";
    }

    /// <summary>
    /// Returns true when the caller may discard the diagram: it is unchanged, the user chose No, or
    /// chose Yes and the save went through. Cancel, closing the box or cancelling the save dialog
    /// gives false.
    /// </summary>
    private bool OkToTrash(AddFlow addflow)
    {
       DialogResult res ;
       if (!addflow.IsChanged) 
           return true;

       res = MessageBox.Show("The diagram in the " + FileTitle() +  " file has changed.\r\n\r\nDo you want to save the changes?", 
                              strProgName, System.Windows.Forms.MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) ;
       switch(res)
       {
          case DialogResult.Yes :
               return SaveFileDlg(addflow);
          case DialogResult.No  :
                return true;
          default :
                return false;
       }
    }

    /// <summary>
    /// Text for the Undo and Redo items; an unlisted code yields an empty string, so the item reads
    /// "Undo " with nothing after it.
    /// </summary>
    private string ActionName(global::Norritia.Flow.Action code)
    {
       switch(code)
       {
          case global::Norritia.Flow.Action.cmOrgLink:              return "link origin change";
          case global::Norritia.Flow.Action.cmDelete:               return "delete selection";
          case global::Norritia.Flow.Action.cmCreateLink:           return "link creation";
          case global::Norritia.Flow.Action.cmDestLink:             return "link destination change"; 
          case global::Norritia.Flow.Action.cmCreateNode:           return "node creation";
          case global::Norritia.Flow.Action.cmStretchLink:          return "link stretch";
          case global::Norritia.Flow.Action.cmLayout:               return "node layout change";
          case global::Norritia.Flow.Action.cmPaste:                return "paste";
          case global::Norritia.Flow.Action.cmZOrderSendToBack:     return "ZOrder Back";
          case global::Norritia.Flow.Action.cmZOrderBringToFront:   return "ZOrder Front";
          case global::Norritia.Flow.Action.cmCreateCaption:        return "caption creation";
          case global::Norritia.Flow.Action.cmMove:                 return "move";
          case global::Norritia.Flow.Action.cmResize:               return "resize";
          case global::Norritia.Flow.Action.cmModify:               return "change";
          default                         : return "" ;
       }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls and menus; the order given to each AddRange sets the item indexes that
    /// MenuItemEdit_Popup reads by position.
    /// </summary>
    private void InitializeComponent()
    {
    this.components = new System.ComponentModel.Container();
		this.splitter1 = new System.Windows.Forms.Splitter();
    this.MainMenu1 = new System.Windows.Forms.MainMenu(this.components);
    this.MenuItemFile = new System.Windows.Forms.MenuItem();
    this.MenuItemFileNew = new System.Windows.Forms.MenuItem();
    this.MenuItemFileOpen = new System.Windows.Forms.MenuItem();
    this.MenuItemFileSave = new System.Windows.Forms.MenuItem();
    this.MenuItemFileSaveAs = new System.Windows.Forms.MenuItem();
    this.MenuItem1 = new System.Windows.Forms.MenuItem();
    this.MenuFileSaveAsImage = new System.Windows.Forms.MenuItem();
    this.MenuItemFileSeparator2 = new System.Windows.Forms.MenuItem();
    this.MenuItemFilePageSetup = new System.Windows.Forms.MenuItem();
    this.MenuItemFilePrintPreview = new System.Windows.Forms.MenuItem();
    this.MenuItemFilePrint = new System.Windows.Forms.MenuItem();
    this.MenuItemFileSeparator = new System.Windows.Forms.MenuItem();
    this.MenuItemFileExit = new System.Windows.Forms.MenuItem();
    this.MenuItemEdit = new System.Windows.Forms.MenuItem();
    this.MenuItemEditUndo = new System.Windows.Forms.MenuItem();
    this.MenuItemEditRedo = new System.Windows.Forms.MenuItem();
    this.MenuItemEditSeparator3 = new System.Windows.Forms.MenuItem();
    this.MenuItemEditCut = new System.Windows.Forms.MenuItem();
    this.MenuItemEditCopy = new System.Windows.Forms.MenuItem();
    this.MenuItemEditPaste = new System.Windows.Forms.MenuItem();
    this.MenuItemEditDelete = new System.Windows.Forms.MenuItem();
    this.MenuItemEditSeparator1 = new System.Windows.Forms.MenuItem();
    this.MenuItemEditExportAsMetafile = new System.Windows.Forms.MenuItem();
    this.MenuItemEditSeparator4 = new System.Windows.Forms.MenuItem();
    this.MenuItemEditSelectAll = new System.Windows.Forms.MenuItem();
    this.MenuItemEditSeparator2 = new System.Windows.Forms.MenuItem();
    this.MenuItemEditNodeMode = new System.Windows.Forms.MenuItem();
    this.MenuItemEditCaptionMode = new System.Windows.Forms.MenuItem();
    this.MenuItemEditSelectMode = new System.Windows.Forms.MenuItem();
    this.MenuItemEditPanMode = new System.Windows.Forms.MenuItem();
    this.MenuItemEditZoomMode = new System.Windows.Forms.MenuItem();
    this.MenuItemEditSeparator5 = new System.Windows.Forms.MenuItem();
    this.MenuItemEditZOrder = new System.Windows.Forms.MenuItem();
    this.MenuItemEditZOrderBack = new System.Windows.Forms.MenuItem();
    this.MenuItemEditZOrderFront = new System.Windows.Forms.MenuItem();
    this.MenuItemView = new System.Windows.Forms.MenuItem();
    this.MenuItemPropertiesWindow = new System.Windows.Forms.MenuItem();
    this.MenuItemHelp = new System.Windows.Forms.MenuItem();
    this.MenuItemHelpAbout = new System.Windows.Forms.MenuItem();
    this.splitContainer2 = new System.Windows.Forms.SplitContainer();
    this.treeView1 = new System.Windows.Forms.TreeView();
    this.splitContainer1 = new System.Windows.Forms.SplitContainer();
    this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
    this.label1 = new System.Windows.Forms.Label();
    ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
    this.splitContainer2.Panel1.SuspendLayout();
    this.splitContainer2.Panel2.SuspendLayout();
    this.splitContainer2.SuspendLayout();
    ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
    this.splitContainer1.Panel2.SuspendLayout();
    this.splitContainer1.SuspendLayout();
        this.SuspendLayout();
        this.splitter1.Location = new System.Drawing.Point(0, 0);
        this.splitter1.Name = "splitter1";
        this.splitter1.Size = new System.Drawing.Size(3, 640);
        this.splitter1.TabIndex = 1;
        this.splitter1.TabStop = false;
        this.MainMenu1.MenuItems.AddRange(
                new System.Windows.Forms.MenuItem[] {
                    this.MenuItemFile,
                    this.MenuItemEdit,
                    this.MenuItemView,
                    this.MenuItemHelp});
        this.MenuItemFile.Index = 0;
        this.MenuItemFile.MenuItems.AddRange(
                new System.Windows.Forms.MenuItem[] {
                    this.MenuItemFileNew,
                    this.MenuItemFileOpen,
                    this.MenuItemFileSave,
                    this.MenuItemFileSaveAs,
                    this.MenuItem1,
                    this.MenuFileSaveAsImage,
                    this.MenuItemFileSeparator2,
                    this.MenuItemFilePageSetup,
                    this.MenuItemFilePrintPreview,
                    this.MenuItemFilePrint,
                    this.MenuItemFileSeparator,
                    this.MenuItemFileExit});
        this.MenuItemFile.Text = "&File";
        this.MenuItemFileNew.Index = 0;
        this.MenuItemFileNew.Text = "&New";
        this.MenuItemFileNew.Click += new System.EventHandler(this.MenuItemFileNew_Click);
                this.MenuItemFileOpen.Index = 1;
                this.MenuItemFileOpen.Text = "&Open...";
                this.MenuItemFileOpen.Click += new System.EventHandler(this.MenuItemFileOpen_Click);
               this.MenuItemFileSave.Index = 2;
        this.MenuItemFileSave.Text = "&Save";
        this.MenuItemFileSave.Click += new System.EventHandler(this.MenuItemFileSave_Click);
        this.MenuItemFileSaveAs.Index = 3;
        this.MenuItemFileSaveAs.Text = "Save &As...";
        this.MenuItemFileSaveAs.Click += new System.EventHandler(this.MenuItemFileSaveAs_Click);
        this.MenuItem1.Index = 4;
        this.MenuItem1.Text = "-";
        this.MenuFileSaveAsImage.Index = 5;
        this.MenuFileSaveAsImage.Text = "Save As &Image...";
        this.MenuFileSaveAsImage.Click += new System.EventHandler(this.MenuFileSaveAsImage_Click);
        this.MenuItemFileSeparator2.Index = 6;
        this.MenuItemFileSeparator2.Text = "-";
        this.MenuItemFilePageSetup.Index = 7;
        this.MenuItemFilePageSetup.Text = "Page Set&up...";
        this.MenuItemFilePageSetup.Click += new System.EventHandler(this.MenuItemFilePageSetup_Click);
        this.MenuItemFilePrintPreview.Index = 8;
        this.MenuItemFilePrintPreview.Text = "Print Preview...";
        this.MenuItemFilePrintPreview.Click += new System.EventHandler(this.MenuItemFilePrintPreview_Click);
        this.MenuItemFilePrint.Index = 9;
        this.MenuItemFilePrint.Text = "&Print...";
        this.MenuItemFilePrint.Click += new System.EventHandler(this.MenuItemFilePrint_Click);
        this.MenuItemFileSeparator.Index = 10;
        this.MenuItemFileSeparator.Text = "-";
        this.MenuItemFileExit.Index = 11;
        this.MenuItemFileExit.Text = "E&xit";
        this.MenuItemFileExit.Click += new System.EventHandler(this.MenuItemFileExit_Click);
        this.MenuItemEdit.Index = 1;
        this.MenuItemEdit.MenuItems.AddRange(
                new System.Windows.Forms.MenuItem[] {
                    this.MenuItemEditUndo,
                    this.MenuItemEditRedo,
                    this.MenuItemEditSeparator3,
                    this.MenuItemEditCut,
                    this.MenuItemEditCopy,
                    this.MenuItemEditPaste,
                    this.MenuItemEditDelete,
                    this.MenuItemEditSeparator1,
                    this.MenuItemEditExportAsMetafile,
                    this.MenuItemEditSeparator4,
                    this.MenuItemEditSelectAll,
                    this.MenuItemEditSeparator2,
                    this.MenuItemEditNodeMode,
                    this.MenuItemEditCaptionMode,
                    this.MenuItemEditSelectMode,
                    this.MenuItemEditPanMode,
                    this.MenuItemEditZoomMode,
                    this.MenuItemEditSeparator5,
                    this.MenuItemEditZOrder});
        this.MenuItemEdit.Text = "&Edit";
        this.MenuItemEdit.Popup += new System.EventHandler(this.MenuItemEdit_Popup);
        this.MenuItemEditUndo.Index = 0;
        this.MenuItemEditUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
        this.MenuItemEditUndo.Text = "&Undo";
        this.MenuItemEditUndo.Click += new System.EventHandler(this.MenuItemEditUndo_Click);
                this.MenuItemEditRedo.Index = 1;
                this.MenuItemEditRedo.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
                this.MenuItemEditRedo.Text = "&Redo";
                this.MenuItemEditRedo.Click += new System.EventHandler(this.MenuItemEditRedo_Click);
               this.MenuItemEditSeparator3.Index = 2;
        this.MenuItemEditSeparator3.Text = "-";
        this.MenuItemEditCut.Index = 3;
        this.MenuItemEditCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
        this.MenuItemEditCut.Text = "Cu&t";
        this.MenuItemEditCut.Click += new System.EventHandler(this.MenuItemEditCut_Click);
                this.MenuItemEditCopy.Index = 4;
                this.MenuItemEditCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
                this.MenuItemEditCopy.Text = "&Copy";
                this.MenuItemEditCopy.Click += new System.EventHandler(this.MenuItemEditCopy_Click);
               this.MenuItemEditPaste.Index = 5;
        this.MenuItemEditPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
        this.MenuItemEditPaste.Text = "&Paste";
        this.MenuItemEditPaste.Click += new System.EventHandler(this.MenuItemEditPaste_Click);
        this.MenuItemEditDelete.Index = 6;
        this.MenuItemEditDelete.Shortcut = System.Windows.Forms.Shortcut.Del;
        this.MenuItemEditDelete.Text = "&Delete";
        this.MenuItemEditDelete.Click += new System.EventHandler(this.MenuItemEditDelete_Click);
        this.MenuItemEditSeparator1.Index = 7;
        this.MenuItemEditSeparator1.Text = "-";
        this.MenuItemEditExportAsMetafile.Index = 8;
        this.MenuItemEditExportAsMetafile.Text = "E&xport as metafile";
        this.MenuItemEditExportAsMetafile.Click += new System.EventHandler(this.MenuItemEditExportAsMetafile_Click);
        this.MenuItemEditSeparator4.Index = 9;
        this.MenuItemEditSeparator4.Text = "-";
        this.MenuItemEditSelectAll.Index = 10;
        this.MenuItemEditSelectAll.Text = "Select &All";
        this.MenuItemEditSelectAll.Click += new System.EventHandler(this.MenuItemEditSelectAll_Click);
        this.MenuItemEditSeparator2.Index = 11;
        this.MenuItemEditSeparator2.Text = "-";
        this.MenuItemEditNodeMode.Index = 12;
        this.MenuItemEditNodeMode.Text = "&Node mode";
        this.MenuItemEditNodeMode.Click += new System.EventHandler(this.MenuItemEditNodeMode_Click);
                this.MenuItemEditCaptionMode.Index = 13;
                this.MenuItemEditCaptionMode.Text = "&Caption mode";
                this.MenuItemEditCaptionMode.Click += new System.EventHandler(this.MenuItemEditCaptionMode_Click);
                this.MenuItemEditSelectMode.Index = 14;
                this.MenuItemEditSelectMode.Text = "&Select mode";
                this.MenuItemEditSelectMode.Click += new System.EventHandler(this.MenuItemEditSelectMode_Click);
                this.MenuItemEditPanMode.Index = 15;
                this.MenuItemEditPanMode.Text = "&Pan mode";
                this.MenuItemEditPanMode.Click += new System.EventHandler(this.MenuItemEditPanMode_Click);
                this.MenuItemEditZoomMode.Index = 16;
                this.MenuItemEditZoomMode.Text = "Z&oom mode";
                this.MenuItemEditZoomMode.Click += new System.EventHandler(this.MenuItemEditZoomMode_Click);
                this.MenuItemEditSeparator5.Index = 17;
                this.MenuItemEditSeparator5.Text = "-";
                this.MenuItemEditZOrder.Index = 18;
                this.MenuItemEditZOrder.MenuItems.AddRange(
                    new System.Windows.Forms.MenuItem[] {
                        this.MenuItemEditZOrderBack,
                        this.MenuItemEditZOrderFront});
                this.MenuItemEditZOrder.Text = "&ZOrder";
                this.MenuItemEditZOrderBack.Index = 0;
                this.MenuItemEditZOrderBack.Text = "&Back";
                this.MenuItemEditZOrderBack.Click += new System.EventHandler(this.MenuItemEditZOrderBack_Click);
                this.MenuItemEditZOrderFront.Index = 1;
                this.MenuItemEditZOrderFront.Text = "&Front";
                this.MenuItemEditZOrderFront.Click += new System.EventHandler(this.MenuItemEditZOrderFront_Click);
                this.MenuItemView.Index = 2;
                this.MenuItemView.MenuItems.AddRange(
                new System.Windows.Forms.MenuItem[] {
                    this.MenuItemPropertiesWindow});
                this.MenuItemView.Text = "&View";
                this.MenuItemPropertiesWindow.Index = 0;
                this.MenuItemPropertiesWindow.Checked = true;
                this.MenuItemPropertiesWindow.Text = "Properties window";
                this.MenuItemPropertiesWindow.Click += new System.EventHandler(this.MenuItemPropertiesWindow_Click);
                this.MenuItemHelp.Index = 3;
                this.MenuItemHelp.MenuItems.AddRange(
                new System.Windows.Forms.MenuItem[] {
                    this.MenuItemHelpAbout});
                this.MenuItemHelp.Text = "&?";
                this.MenuItemHelpAbout.Index = 0;
                this.MenuItemHelpAbout.Text = "&About...";
                this.MenuItemHelpAbout.Click += new System.EventHandler(this.MenuItemHelpAbout_Click);
                 this.splitContainer2.Location = new System.Drawing.Point(5, 5);
                 this.splitContainer2.Name = "splitContainer2";
                 // 
                 // splitContainer2.Panel1
                 // 
                 this.splitContainer2.Panel1.Controls.Add(this.treeView1);
                 // 
                 // splitContainer2.Panel2
                 // 
                 this.splitContainer2.Panel2.Controls.Add(this.splitContainer1);
                 this.splitContainer2.Size = new System.Drawing.Size(1000, 410);
                 this.splitContainer2.SplitterDistance = 162;
                 this.splitContainer2.TabIndex = 19;
                 this.treeView1.Location = new System.Drawing.Point(12, 13);
                 this.treeView1.Name = "treeView1";
                 this.treeView1.Size = new System.Drawing.Size(121, 271);
                 this.treeView1.TabIndex = 0;
                 this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
                 this.splitContainer1.Location = new System.Drawing.Point(5, 5);
                 this.splitContainer1.Name = "splitContainer1";
                 // 
                 // splitContainer1.Panel2
                 // 
                 this.splitContainer1.Panel2.Controls.Add(this.propertyGrid1);
                 this.splitContainer1.Panel2.Controls.Add(this.label1);
                 this.splitContainer1.Size = new System.Drawing.Size(750, 400);
                 this.splitContainer1.SplitterDistance = 564;
                 this.splitContainer1.TabIndex = 19;
                 this.splitContainer1.Text = "SplitContainer1";
                 this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
                 this.propertyGrid1.Location = new System.Drawing.Point(0, 34);
                 this.propertyGrid1.Name = "propertyGrid1";
                 this.propertyGrid1.Size = new System.Drawing.Size(182, 366);
                 this.propertyGrid1.TabIndex = 1;
                 this.label1.Dock = System.Windows.Forms.DockStyle.Top;
                 this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                 this.label1.Location = new System.Drawing.Point(0, 0);
                 this.label1.Name = "label1";
                 this.label1.Size = new System.Drawing.Size(182, 34);
                 this.label1.TabIndex = 0;
                 this.label1.Text = "Label1";
                 this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                 this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                 this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                 this.ClientSize = new System.Drawing.Size(1284, 640);
                 this.Controls.Add(this.splitContainer2);
                 this.Controls.Add(this.splitter1);
                 this.Menu = this.MainMenu1;
                 this.Name = "Mainform";
                 this.Text = "AddFlow demo";
                 this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                 this.Load += new System.EventHandler(this.Form1_Load);
                 this.splitContainer2.Panel1.ResumeLayout(false);
                 this.splitContainer2.Panel2.ResumeLayout(false);
                 ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
                 this.splitContainer2.ResumeLayout(false);
                 this.splitContainer1.Panel2.ResumeLayout(false);
                 ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
                 this.splitContainer1.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
}
