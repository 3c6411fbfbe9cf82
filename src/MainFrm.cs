/*
 * Main window of the slide show: it keeps a running order of program items in a tree, hosts one
 * tab per slide browser, shows the presentation's preview control and an options panel for the
 * selected item. Items reach the tree by drag and drop, from a browser or from within the tree
 * itself. Every tree node carries its program item in Tag, and saving, deleting, selecting and
 * double-clicking all read the item back through Tag. File commands write the top-level items to
 * an XML ProgramList element and rebuild the tree from one. New and Open both go through OnNew,
 * which offers to save when the changed flag is set. Blackout, slide changes, preview and the
 * temporary transition are passed to the app's presentation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace EvraLix.FlipShow
{
	public class MainFrm : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components;
        private Akadia.ToggleButton.ToggleButton mPreviewBtn;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItemExit;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItemAbout;
        private System.Windows.Forms.TreeView mProgramItemListCtrl;
        private System.Windows.Forms.TabControl mSlideBrowserTabCtrl;
        private Program mCurProgram = new Program();
        private EvraLix.FlipShow.FlipShow mApp;
        private System.Windows.Forms.ToolBar mToolBar;
        private System.Windows.Forms.ToolBarButton mBlackoutBtn;
        private System.Windows.Forms.ToolBarButton mNewBtn;
        private System.Windows.Forms.ToolBarButton mSaveBtn;
        private System.Windows.Forms.ToolBarButton mSaveAsBtn;
        private System.Windows.Forms.ToolBarButton mOpenBtn;
        private System.Windows.Forms.ImageList mToolbarImageList;
        private System.Windows.Forms.MenuItem mOpenMenuItem;
        private System.Windows.Forms.MenuItem mSaveMenuItem;
        private System.Windows.Forms.MenuItem mSaveAsMenuItem;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem mNewMenuItem;
        /// <summary>
        /// Set by the constructor from the app's module list; construction throws if no module is a
        /// SongModule.
        /// </summary>
        private SongModule mSongModule = null;
        /// <summary>
        /// Null means Save must ask for a name. OnSave, OnSaveAs and a fully read Open set it, and
        /// New clears it.
        /// </summary>
        private string mProgramFilename = null;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem mConfigurationMenuItem;
        private ConfigurationFrm mConfigurationForm = null;
        /// <summary>
        /// Compared in the double-click handler: double-clicking the node held here does not change
        /// the slide.
        /// </summary>
        private System.Windows.Forms.TreeNode mSelProgramItemNode = null;
        /// <summary>
        /// Set by each completed drop and each delete, and cleared by New, Save and Save As. New
        /// and Open ask to save while it is true.
        /// </summary>
        private bool mPresentationHasChanged = false;
        private System.Windows.Forms.ComboBox mTempTransitionCtrl;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Created at field initialisation so that InitializeComponent can place it. It holds the
        /// options control of the selected item.
        /// </summary>
        Panel mItemOptionsPanel = new Panel();
        /// <summary>
        /// Not created by this form: InitializeComponent takes it from the presentation and adds it
        /// to the window.
        /// </summary>
        System.Windows.Forms.Control mPreviewControl;

		/// <summary>
		/// mApp must be set before InitializeComponent runs, because that method reads
		/// mApp.Presentation.PreviewControl.
		/// </summary>
		public MainFrm(EvraLix.FlipShow.FlipShow vApp )
		{
			mApp = vApp;
            
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
            // Built once here and reused by every Configuration menu click.
            mConfigurationForm = new ConfigurationFrm(vApp);

            // The output starts blacked out before any item is chosen.
            vApp.Presentation.BlackoutQuick();

            // "None" stands for no temporary transition. The other entries are names from
            // Util.TransitionList, which the selection handler passes back to
            // Util.CreateTransition.
            this.mTempTransitionCtrl.Items.Add("None");
            foreach (TransitionInfo transition_info in Util.TransitionList)
            {
                this.mTempTransitionCtrl.Items.Add(transition_info.Name);
            }
            // Selecting "None" raises SelectedIndexChanged, so TempTransition starts out null.
            this.mTempTransitionCtrl.SelectedItem = "None";
            // Every slide change sets the combo back to "None". A temporary transition therefore
            // lasts only until the next slide change.
            this.mApp.Presentation.ChangeSlideEvent += new EventHandler(Presentation_ChangeSlideEvent);

            this.mProgramItemListCtrl.DragEnter += new DragEventHandler(this.mProgramItemListCtrl_DragEnter);
            this.mProgramItemListCtrl.DragDrop += new DragEventHandler(this.mProgramItemListCtrl_DragDrop);
            this.mProgramItemListCtrl.ItemDrag += new ItemDragEventHandler(this.mProgramItemListCtrl_ItemDrag);

            // If more than one module is a SongModule, the last one in the list is kept.
            foreach (IModule module in mApp.Modules)
            {
                if (module is SongModule)
                {
                    mSongModule = module as SongModule;
                }
            }
            if (mSongModule == null)
            {
                throw new System.ApplicationException("Song Module Not Found!");
            }
            
            foreach (SlideBrowser browser in mApp.SlideBrowsers)
            {
                TabPage tab_page = new TabPage(browser.Title);
                // Each browser control is sized to the tab control and anchored on all four sides,
                // so it grows and shrinks with the window.
                browser.Control.Size = this.mSlideBrowserTabCtrl.Size;
                browser.Control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
                tab_page.Controls.Add(browser.Control);
                this.mSlideBrowserTabCtrl.TabPages.Add(tab_page);
            }
        }

        /// <summary>
        /// Closing is refused. Unchecking the preview button turns preview off through
        /// mPreviewBtn_CheckChanged.
        /// </summary>
        private void PreviewFrm_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            this.mPreviewBtn.Checked = false;
        }

        /// <summary>
        /// Dragging a node puts a clone of it on the clipboard data. When the drop succeeds, the
        /// original node is removed, so a drag inside the tree acts as a move.
        /// </summary>
        private void mProgramItemListCtrl_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Stanza nodes cannot be dragged.
            if ((e.Item as TreeNode).Tag is StanzaProgramItem)
            {
                return;
            }
            // DoDragDrop does not return until the drop is done, and the original node is still in
            // the tree while the drop handler inserts. The clone is what gets inserted.
            TreeNodeHolder node_holder =
                new TreeNodeHolder((e.Item as TreeNode).Clone() as TreeNode);
            // DragEnter only ever sets Copy or None, so any result other than None means the drop
            // was accepted.
            if (this.DoDragDrop(node_holder, DragDropEffects.Copy | DragDropEffects.Move) != DragDropEffects.None)
            {
                TreeNode node = e.Item as TreeNode;
                // A playlist entry also lives in its parent's model, so it is removed there as
                // well as from the tree.
                if (node.Tag is PlaylistItemProgramItem)
                {
                    ICanAddChildren parent_item = node.Parent.Tag as ICanAddChildren;
                    parent_item.RemoveChild(node.Tag as IHasSlide);
                }
                this.mProgramItemListCtrl.Nodes.Remove(node);
            }
        }

        /// <summary>
        /// Accepts program items from browsers and nodes wrapped in TreeNodeHolder. Everything else
        /// is refused.
        /// </summary>
        private void mProgramItemListCtrl_DragEnter(object sender, DragEventArgs e)
        {
            foreach (string format in e.Data.GetFormats())
            {
                // Type.GetType returns null for a format name that is not a loadable type name,
                // such as a file or text dragged from another program.
                Type t = Type.GetType(format);
                if (t != null && (t.IsSubclassOf(typeof(ChildProgramItem)) ||
                    t.IsSubclassOf(typeof(ParentProgramItem))))
                {
                    // Copy is reported even for moves inside the tree. The ItemDrag handler
                    // removes the original node for any result other than None.
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
            }
            if (e.Data.GetDataPresent(typeof(ParentProgramItem)) ||
                e.Data.GetDataPresent(typeof(TreeNodeHolder)))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void mProgramItemListCtrl_DragDrop(object sender, DragEventArgs e)
        {
            // GetData(Type) looks up a format by the type's full name. A subclass of
            // ParentProgramItem is not found this way, so the loop below tests every format by
            // type.
            ProgramItem item = (ProgramItem)e.Data.GetData(typeof(ParentProgramItem));
            if (item == null)
            {
                foreach (string format in e.Data.GetFormats())
                {
                    Type t = Type.GetType(format);
                    if (t != null && (t.IsSubclassOf(typeof(ChildProgramItem)) ||
                    t.IsSubclassOf(typeof(ParentProgramItem))))
                    {
                        item = (ProgramItem)e.Data.GetData(format);
                        break;
                    }
                }
            }
            TreeNode new_node = null;
            // No program item was found, so the data must be a node dragged from this tree.
            if (item == null)
            {
                TreeNodeHolder node_holder =
                    (TreeNodeHolder)e.Data.GetData(typeof(TreeNodeHolder));
                if (node_holder == null)
                {
                    return;
                }
                // The clone's Tag still refers to the same program item as the dragged node.
                new_node = node_holder.Node;
                item = node_holder.Node.Tag as ProgramItem;
            }
            else
            {
                // A new item gets a fresh node, and its title changes are followed from now on.
                new_node = this.CreateNode(item);
            }
            Point loc = new Point(e.X, e.Y);
            // e.X and e.Y are screen coordinates, but GetNodeAt needs client coordinates.
            loc = this.mProgramItemListCtrl.PointToClient(loc);
            TreeNode node = this.mProgramItemListCtrl.GetNodeAt(loc);
            int index = 0;
            if (node == null)
            {
                // A drop below the last node, or on empty space, appends at the top level.
                index = this.mProgramItemListCtrl.Nodes.Count;
            }
            else
            {
                
                // Climbs from the node under the cursor until the node's parent can accept this
                // item. Only slide items can go into a container. Example: a slide item dropped on
                // a playlist child stays at that child, while an item without a slide climbs to
                // the playlist's top-level node.
                while ((node.Parent != null) && ((!(node.Parent.Tag is ICanAddChildren)) || (!(item is IHasSlide))))
                {
                    node = node.Parent;
                }
                // A drop on a container appends to it: the index is its current child count. The
                // count is read through ParentProgramItem.
                if (node.Tag is ICanAddChildren)
                {
                    ParentProgramItem parent_item = node.Tag as ParentProgramItem;
                    index = parent_item.Children.Count;
                }
                else
                {
                    // Decides before or after by the node's vertical midpoint. Example: Top 40 and
                    // Height 16 give 48. A drop at Y 45 inserts at node.Index, and a drop at Y 50
                    // inserts at node.Index + 1.
                    int index_pos = node.Bounds.Top + (node.Bounds.Height / 2);
                    if (loc.Y < index_pos)
                    {
                        index = node.Index;
                    }
                    else
                    {
                        index = node.Index + 1;
                    }
                }
            }
            bool added = false;
            if (item is IHasSlide)
            {
                IHasSlide hasSlideItem = item as IHasSlide;
                // The slide is created before placement is known, so an item that ends up at the
                // top level also has one.
                hasSlideItem.CreateSlide();
                if (node != null)
                {
                    ICanAddChildren parent_item = null;
                    if (node.Tag is ICanAddChildren)
                    {
                        // Nodes.Add appends, which matches the index set to the child count above.
                        node.Nodes.Add(new_node);
                        parent_item = node.Tag as ICanAddChildren;
                    }
                    else if ((node.Parent != null) &&
                             (node.Parent.Tag is ICanAddChildren))
                    {
                        node.Parent.Nodes.Insert(index, new_node);
                        parent_item = node.Parent.Tag as ICanAddChildren;
                    }
                    if (parent_item != null)
                    {
                        // The node's Tag becomes whatever AddChild returns, not the dropped item
                        // itself.
                        new_node.Tag = parent_item.AddChild(index, item as IHasSlide);
                        added = true;
                    }
                }
            }
            // Any drop not taken into a container is inserted among the top-level nodes at the
            // index computed above.
            if (!added)
            {
                // A playlist entry dragged out of its container is unwrapped to its underlying
                // program item before it becomes a top-level node.
                if (new_node.Tag is PlaylistItemProgramItem)
                {
                    new_node.Tag = (new_node.Tag as PlaylistItemProgramItem).Item.ProgItem;
                }
                this.mProgramItemListCtrl.Nodes.Insert(index, new_node);
            }
            this.mPresentationHasChanged = true;
        }

        /// <summary>
        /// Only the top item's TitleChanged is followed. Child nodes get their titles once, when
        /// the node is built.
        /// </summary>
        private TreeNode CreateNode(ProgramItem vItem)
        {
            vItem.TitleChanged += new EventHandler(this.ProgramItem_TitleChanged);
            TreeNode node = new TreeNode(vItem.Title);
            node.Tag = vItem;
            if (vItem is ParentProgramItem)
            {
                ParentProgramItem item = vItem as ParentProgramItem;
                foreach (ChildProgramItem child_item in item.Children)
                {
                    TreeNode child_node = new TreeNode(child_item.Title);
                    child_node.Tag = child_item;
                    node.Nodes.Add(child_node);
                }
            }
            return node;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainFrm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mNewMenuItem = new System.Windows.Forms.MenuItem();
			this.mOpenMenuItem = new System.Windows.Forms.MenuItem();
			this.mSaveMenuItem = new System.Windows.Forms.MenuItem();
			this.mSaveAsMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mConfigurationMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.mProgramItemListCtrl = new EvraLix.FlipShow.ProgramItemTreeView();
			this.mSlideBrowserTabCtrl = new System.Windows.Forms.TabControl();
			this.mToolBar = new System.Windows.Forms.ToolBar();
			this.mNewBtn = new System.Windows.Forms.ToolBarButton();
			this.mOpenBtn = new System.Windows.Forms.ToolBarButton();
			this.mSaveBtn = new System.Windows.Forms.ToolBarButton();
			this.mSaveAsBtn = new System.Windows.Forms.ToolBarButton();
			this.mBlackoutBtn = new System.Windows.Forms.ToolBarButton();
			this.mToolbarImageList = new System.Windows.Forms.ImageList(this.components);
			this.mTempTransitionCtrl = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.mPreviewBtn = new Akadia.ToggleButton.ToggleButton();
			this.SuspendLayout();

			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItem1,
																					   this.menuItem3,
																					   this.menuItem2});
			//
			// menuItem1
			//
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mNewMenuItem,
																					   this.mOpenMenuItem,
																					   this.mSaveMenuItem,
																					   this.mSaveAsMenuItem,
																					   this.menuItem4,
																					   this.menuItemExit});
			this.menuItem1.Text = "&File";
			//
			// mNewMenuItem
			//
			this.mNewMenuItem.Index = 0;
			this.mNewMenuItem.Text = "&New";
			this.mNewMenuItem.Click += new System.EventHandler(this.mNewMenuItem_Click);
			//
			// mOpenMenuItem
			//
			this.mOpenMenuItem.Index = 1;
			this.mOpenMenuItem.Text = "&Open...";
			this.mOpenMenuItem.Click += new System.EventHandler(this.mOpenMenuItem_Click);
			//
			// mSaveMenuItem
			//
			this.mSaveMenuItem.Index = 2;
			this.mSaveMenuItem.Text = "&Save";
			this.mSaveMenuItem.Click += new System.EventHandler(this.mSaveMenuItem_Click);
			//
			// mSaveAsMenuItem
			//
			this.mSaveAsMenuItem.Index = 3;
			this.mSaveAsMenuItem.Text = "S&ave As...";
			this.mSaveAsMenuItem.Click += new System.EventHandler(this.mSaveAsMenuItem_Click);
			//
			// menuItem4
			//
			this.menuItem4.Index = 4;
			this.menuItem4.Text = "-";
			//
			// menuItemExit
			//
			this.menuItemExit.Index = 5;
			this.menuItemExit.Text = "E&xit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			//
			// menuItem3
			//
			this.menuItem3.Index = 1;
			this.menuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mConfigurationMenuItem});
			this.menuItem3.Text = "&Edit";
			//
			// mConfigurationMenuItem
			//
			this.mConfigurationMenuItem.Index = 0;
			this.mConfigurationMenuItem.Text = "&Configuration";
			this.mConfigurationMenuItem.Click += new System.EventHandler(this.mConfigurationMenuItem_Click);
			//
			// menuItem2
			//
			this.menuItem2.Index = 2;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItemAbout});
			this.menuItem2.Text = "&Help";
			//
			// menuItemAbout
			//
			this.menuItemAbout.Index = 0;
			this.menuItemAbout.Text = "&About";
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			//
			// mProgramItemListCtrl
			//
			this.mProgramItemListCtrl.AllowDrop = true;
			this.mProgramItemListCtrl.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
			this.mProgramItemListCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.mProgramItemListCtrl.ImageIndex = -1;
			this.mProgramItemListCtrl.Location = new System.Drawing.Point(400, 80);
			this.mProgramItemListCtrl.Name = "mProgramItemListCtrl";
			this.mProgramItemListCtrl.SelectedImageIndex = -1;
			this.mProgramItemListCtrl.Size = new System.Drawing.Size(390, 200);
			this.mProgramItemListCtrl.TabIndex = 6;
			this.mProgramItemListCtrl.KeyDown += new System.Windows.Forms.KeyEventHandler(mProgramItemListCtrl_KeyDown);
			this.mProgramItemListCtrl.DoubleClick += new EventHandler(this.mProgramItemListCtrl_DoubleClick);
			this.mProgramItemListCtrl.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mProgramItemListCtrl_AfterSelect);
			//
			// mItemOptionsPanel
			//
			this.mItemOptionsPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
			this.mItemOptionsPanel.Location = new System.Drawing.Point(400, 480);
			this.mItemOptionsPanel.Name = "mItemOptionsPanel";
			this.mItemOptionsPanel.Size = new System.Drawing.Size (390, 100);
			this.mItemOptionsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			//
			// mSlideBrowserTabCtrl
			//
			this.mSlideBrowserTabCtrl.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom;
			this.mSlideBrowserTabCtrl.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.mSlideBrowserTabCtrl.Location = new System.Drawing.Point(0, 80);
			this.mSlideBrowserTabCtrl.Name = "mSlideBrowserTabCtrl";
			this.mSlideBrowserTabCtrl.SelectedIndex = 0;
			this.mSlideBrowserTabCtrl.Size = new System.Drawing.Size(390, 340);
			this.mSlideBrowserTabCtrl.TabIndex = 8;
            //
            // Preview Control
            //
            this.mPreviewControl = this.mApp.Presentation.PreviewControl;
            this.mPreviewControl.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            this.mPreviewControl.Location = new System.Drawing.Point(40, 430);
            this.mPreviewControl.Name = "mPreviewControl";
            this.mPreviewControl.Size = new Size(200,150);
			//
			// mToolBar
			//
			this.mToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.mToolBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.mToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.mNewBtn,
																						this.mOpenBtn,
																						this.mSaveBtn,
																						this.mSaveAsBtn,
																						this.mBlackoutBtn});
			this.mToolBar.DropDownArrows = true;
			this.mToolBar.ImageList = this.mToolbarImageList;
			this.mToolBar.Location = new System.Drawing.Point(0, 0);
			this.mToolBar.Name = "mToolBar";
			this.mToolBar.ShowToolTips = true;
			this.mToolBar.Size = new System.Drawing.Size(912, 29);
			this.mToolBar.TabIndex = 9;
			this.mToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.mToolBar_ButtonClick);
			//
			// mNewBtn
			//
			this.mNewBtn.ImageIndex = 3;
			this.mNewBtn.ToolTipText = "New";
			//
			// mOpenBtn
			//
			this.mOpenBtn.ImageIndex = 0;
			this.mOpenBtn.ToolTipText = "Open...";
			//
			// mSaveBtn
			//
			this.mSaveBtn.ImageIndex = 1;
			this.mSaveBtn.ToolTipText = "Save...";
			//
			// mSaveAsBtn
			//
			this.mSaveAsBtn.ImageIndex = 2;
			this.mSaveAsBtn.ToolTipText = "Save As...";
			//
			// mBlackoutBtn
			//
			this.mBlackoutBtn.ImageIndex = 4;
			this.mBlackoutBtn.ToolTipText = "Blackout";
			//
			// mToolbarImageList
			//
			this.mToolbarImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.mToolbarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mToolbarImageList.ImageStream")));
			this.mToolbarImageList.TransparentColor = System.Drawing.Color.Silver;
			//
			// mTempTransitionCtrl
			//
			this.mTempTransitionCtrl.Anchor = AnchorStyles.Right | AnchorStyles.Top;
			this.mTempTransitionCtrl.Location = new System.Drawing.Point(678, 33);
			this.mTempTransitionCtrl.Name = "mTempTransitionCtrl";
			this.mTempTransitionCtrl.Size = new System.Drawing.Size(112, 21);
			this.mTempTransitionCtrl.TabIndex = 10;
			this.mTempTransitionCtrl.SelectedIndexChanged += new System.EventHandler(this.mTempTransitionCtrl_SelectedIndexChanged);
			//
			// label1
			//
			this.label1.Anchor = AnchorStyles.Right | AnchorStyles.Top;
			this.label1.Location = new System.Drawing.Point(582, 36);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(89, 15);
			this.label1.TabIndex = 11;
			this.label1.Text = "Temp Transition:";
			//
			// mPreviewBtn
			//
			this.mPreviewBtn.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			this.mPreviewBtn.Location = new System.Drawing.Point(8, 36);
			this.mPreviewBtn.Size = new Size(55,23);
			this.mPreviewBtn.Name = "mPreviewBtn";
			this.mPreviewBtn.Text = "Preview";
			this.mPreviewBtn.CheckedText = "Preview";
			this.mPreviewBtn.UncheckedText = "Preview";
			this.mPreviewBtn.Checked = false;
			this.mPreviewBtn.CheckedChanged += new System.EventHandler(this.mPreviewBtn_CheckChanged);
			//
			// MainFrm
			//
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.mPreviewBtn);
			this.Controls.Add(this.mTempTransitionCtrl);
			this.Controls.Add(this.mToolBar);
			this.Controls.Add(this.mSlideBrowserTabCtrl);
			this.Controls.Add(this.mProgramItemListCtrl);
			this.Controls.Add(this.mPreviewControl);
			this.Controls.Add(this.mItemOptionsPanel);
			this.Menu = this.mainMenu1;
			this.Name = "MainFrm";
			this.Text = "FlipShow";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);
		}
		#endregion

        #region GUI Code

        /// <summary>
        /// Renames the first node, searched depth first, whose Tag is the item that raised the
        /// event. Nothing happens if no node holds it.
        /// </summary>
        private void ProgramItem_TitleChanged(object sender, EventArgs e)
        {
            ProgramItem item = sender as ProgramItem;
            TreeNode node = this.GetNode(this.mProgramItemListCtrl.Nodes, item);
            if (node != null)
            {
                node.Text = item.Title;
            }
        }

        /// <summary>
        /// Depth-first search comparing Tag by reference. Returns the first match, or null when no
        /// node holds the item.
        /// </summary>
        private TreeNode GetNode(TreeNodeCollection vCollection, ProgramItem vItem)
        {
            foreach (TreeNode node in vCollection)
            {
                if (node.Tag == vItem)
                {
                    return node;
                }
                TreeNode ret_node = GetNode(node.Nodes, vItem);
                if (ret_node != null)
                {
                    return ret_node;
                }
            }
            return null;
        }

        private void mPreviewBtn_CheckChanged(object sender, System.EventArgs e)
        {
            this.mApp.Presentation.PreviewEnabled = this.mPreviewBtn.Checked;
            // When preview is turned off, the preview control is invalidated so that it repaints.
            if (!mPreviewBtn.Checked)
            {
                mPreviewControl.Invalidate();
            }
        }

        private void menuItemExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void menuItemAbout_Click(object sender, System.EventArgs e)
        {
            AboutFrm frm = new AboutFrm();
            frm.ShowDialog(this);
        }

        /// <summary>
        /// The toolbar buttons call the same methods as the File menu, so both paths behave alike.
        /// </summary>
        private void mToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button == this.mNewBtn)
            {
                this.OnNew();
            }
            else if (e.Button == this.mOpenBtn)
            {
                this.OnOpen();
            }
            else if (e.Button == this.mSaveBtn)
            {
                this.OnSave();
            }
            else if (e.Button == this.mSaveAsBtn)
            {
                this.OnSaveAs();
            }
            else if (e.Button == this.mBlackoutBtn)
            {
                // The tree selection is cleared before the output goes black.
                this.mProgramItemListCtrl.SelectedNode = null;
                this.mApp.Presentation.Blackout();
            }
        }

        /// <summary>
        /// With a null name, a save dialog is shown and its chosen file is used; cancelling returns
        /// null. Otherwise the given file is created or overwritten. Returns the name written to,
        /// and OnSave stores it.
        /// </summary>
        private string Save(string vFileName)
        {
            Stream outs = null;
            string file_name = null;
            if (vFileName == null)
            {
                SaveFileDialog fileDlg = new SaveFileDialog();
                fileDlg.Filter = "FlipShow Program Files (*.prgrm)|*.prgrm|All files (*.*)|*.*";
                fileDlg.FilterIndex = 0;
                fileDlg.RestoreDirectory = true;
                if (fileDlg.ShowDialog() == DialogResult.OK)
                {
                    if ((outs = fileDlg.OpenFile()) == null)
                    {
                        MessageBox.Show("Error saving program");
                        return null;
                    }
                    file_name = fileDlg.FileName;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                outs = new FileStream(vFileName, FileMode.Create);
                if (outs == null)
                {
                    MessageBox.Show("Error saving program");
                    return null;
                }
                file_name = vFileName;
            }
            // With a null encoding, XmlTextWriter writes UTF-8 and adds no encoding declaration.
            XmlTextWriter writer = new XmlTextWriter(outs, null);
            writer.Formatting = Formatting.Indented;
            // Only top-level nodes are walked. Each item's Write receives the same writer inside
            // the single ProgramList element.
            writer.WriteStartElement("ProgramList");
            foreach (TreeNode node in this.mProgramItemListCtrl.Nodes)
            {
                ProgramItem item = node.Tag as ProgramItem;
                item.Write(writer);
            }
            writer.WriteEndElement();
            writer.Close();
            outs.Close();
            return string.Copy(file_name);
        }

        private void mNewMenuItem_Click(object sender, EventArgs e)
        {
            this.OnNew();
        }

        private void OnNew()
        {
            // Asks only when something changed. The tree is cleared whatever the answer is.
            if (this.mPresentationHasChanged)
            {
                DialogResult result = MessageBox.Show("The current program has unsaved changes, " +
                    "would you like to save your changes?", "FlipShow",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    // If the save dialog here is cancelled, the clear below still goes ahead.
                    this.OnSave();
                }
            }
            this.mProgramItemListCtrl.Nodes.Clear();
            this.mProgramFilename = null;
            // Blacks out the output, since the slides it could be showing belong to the cleared
            // order.
            this.mApp.Presentation.Blackout();
            this.mPresentationHasChanged = false;
        }

        private void OnOpen()
        {
            OpenFileDialog fileDlg = new OpenFileDialog();
            fileDlg.Filter = "FlipShow Program Files (*.prgrm)|*.prgrm|All files (*.*)|*.*";
            fileDlg.FilterIndex = 0;
            fileDlg.RestoreDirectory = true;
            if (fileDlg.ShowDialog() == DialogResult.OK)
            {
                Stream input = null;
                if ((input = fileDlg.OpenFile()) != null)
                {
                    XmlTextReader xml_reader = new XmlTextReader(input);
                    // A null XmlResolver stops the reader from fetching any external resource
                    // named in the file.
                    xml_reader.XmlResolver = null;
                    XmlDocument doc = new XmlDocument();
                    try
                    {
                        doc.Load(xml_reader);
                    }
                    catch (XmlException)
                    {
                        // A file that is not well-formed leaves the running order as it was.
                        MessageBox.Show("Error loading program.");
                        return;
                    }
                    finally
                    {
                        input.Close();
                    }
                    // Save writes no XML declaration, so a file it wrote has the ProgramList
                    // element as its first child.
                    XmlNode program_node = doc.ChildNodes[0];
                    // Offers to save the order being replaced, as New does.
                    this.OnNew();
                    bool loaded = true;
                    foreach (XmlNode item_node in program_node.ChildNodes)
                    {
                        // Each child element is rebuilt with a null parent. A null result stops
                        // the load, and the items already added stay in the tree.
                        ProgramItem item = ProgramItem.LoadElement(item_node, null);
                        if (item == null)
                        {
                            MessageBox.Show("Error loading program.");
                            loaded = false;
                            break;
                        }
                        this.mProgramItemListCtrl.Nodes.Add(this.CreateNode(item));
                    }
                    // A file read only in part keeps no name, so Save asks for one instead of
                    // writing the shorter order over it.
                    this.mProgramFilename = loaded ? fileDlg.FileName : null;
                }
                // Blacks out after any confirmed dialog, whether or not the file could be read.
                this.mApp.Presentation.Blackout();
            }
        }

        private void OnSave()
        {
            // With no name yet, this goes through the dialog. If that is cancelled, Save returns
            // null, the name stays null and the changed flag is still cleared.
            this.mProgramFilename = this.Save(this.mProgramFilename);
            this.mPresentationHasChanged = false;
        }

        private void OnSaveAs()
        {
            // Always asks for a name. If the dialog is cancelled, the previous name is kept.
            string filename = this.Save(null);
            if (filename != null)
            {
                this.mProgramFilename = filename;
            }
            this.mPresentationHasChanged = false;
        }

        private void mOpenMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnOpen();
        }

        private void mSaveMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnSave();
        }

        private void mSaveAsMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnSaveAs();
        }

        private void mConfigurationMenuItem_Click(object sender, System.EventArgs e)
        {
            this.mConfigurationForm.ShowDialog(this);
        }

        private void mProgramItemListCtrl_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Delete key with a node selected does anything.
            if (e.KeyCode == Keys.Delete && mProgramItemListCtrl.SelectedNode != null)
            {
                TreeNode selected_node = this.mProgramItemListCtrl.SelectedNode;
                // A playlist entry is removed from its parent's model and from the tree. Other
                // entries in the same container stay.
                if (selected_node.Tag is PlaylistItemProgramItem)
                {
                    ICanAddChildren parent_item = selected_node.Parent.Tag as ICanAddChildren;
                    parent_item.RemoveChild(selected_node.Tag as IHasSlide);
                    selected_node.Remove();
                    this.mPresentationHasChanged = true;
                }
                else
                {
                    // Any other node is deleted as its whole top-level entry. Example: pressing
                    // Delete on a child of a parent that is not a playlist removes the parent and
                    // all its children.
                    while (selected_node.Parent != null)
                    {
                        selected_node = selected_node.Parent;
                    }
                    // A top-level child item is disposed itself. For a parent, each of its
                    // children is disposed.
                    if (selected_node.Tag is ChildProgramItem)
                    {
                        (selected_node.Tag as ChildProgramItem).Dispose();
                    }
                    else if (selected_node.Tag is ParentProgramItem)
                    {
                        foreach (ChildProgramItem item in (selected_node.Tag as ParentProgramItem).Children)
                        {
                            item.Dispose();
                        }
                    }
                    // The selection is cleared before the node is removed from the tree.
                    this.mProgramItemListCtrl.SelectedNode = null;
                    this.mProgramItemListCtrl.Nodes.Remove(selected_node);
                    this.mPresentationHasChanged = true;
                }
            }
        }

        private void mTempTransitionCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            string transition_name = this.mTempTransitionCtrl.SelectedItem as string;
            // "None" clears the temporary transition. Any other name builds a new transition for
            // the presentation.
            if (transition_name == "None")
            {
                this.mApp.Presentation.TempTransition = null;
            }
            else
            {
                this.mApp.Presentation.TempTransition = Util.CreateTransition(transition_name, this.mApp.Presentation);
            }
        }

        private void Presentation_ChangeSlideEvent(object sender, EventArgs e)
        {
            this.mTempTransitionCtrl.SelectedItem = "None";
        }

        /// <summary>
        /// Shows the slide of the double-clicked item. Nodes whose Tag has no slide are ignored.
        /// </summary>
        private void mProgramItemListCtrl_DoubleClick(object sender, EventArgs e)
        {
            TreeNode node = mProgramItemListCtrl.SelectedNode;
            if (node != null && mSelProgramItemNode != node)
            {
                object tag = node.Tag;
                if (tag is IHasSlide)
                {
                    IHasSlide item = tag as IHasSlide;
                    this.mApp.Presentation.ChangeSlide(item.Slide);
                }
            }
        }

        /// <summary>
        /// Wraps a dragged node so the drag data carries its own type. This lets DragEnter and
        /// DragDrop tell a node moved inside the tree apart from an item coming from a browser.
        /// </summary>
        public class TreeNodeHolder
        {
            private TreeNode mNode;

            public TreeNodeHolder(TreeNode vNode)
            {
                mNode = vNode;
            }
            public TreeNode Node
            {
                get
                {
                    return mNode;
                }
            }
        }
        #endregion

        /// <summary>
        /// Shows the options of the newly selected item. The panel is emptied first, so it never
        /// holds more than one options control; an item whose OptionsControl is null leaves it
        /// empty.
        /// </summary>
        private void mProgramItemListCtrl_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            mItemOptionsPanel.Controls.Clear();
            if (mProgramItemListCtrl.SelectedNode.Tag != null)
            {
                ProgramItem item = mProgramItemListCtrl.SelectedNode.Tag as ProgramItem;
                System.Windows.Forms.Control ctrl = item.OptionsControl;
                if (ctrl != null)
                {
                    // Anchored on all four sides so that the options control resizes with the
                    // panel.
                    ctrl.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
                    mItemOptionsPanel.Controls.Add(ctrl);
                }
            }
        }
	}
}
