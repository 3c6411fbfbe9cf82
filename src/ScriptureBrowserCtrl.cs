// /////////////////////////////////////////////////////////////////
//! @file	ScriptureBrowserCtrl.cs
//! @brief	Control for browsing scripture.
// /////////////////////////////////////////////////////////////////

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

//! @namespace EvraLix::FlipShow
namespace EvraLix.FlipShow
{
	/// <summary>
	/// Control for browsing scripture.
	/// </summary>
	public partial class ScriptureBrowserCtrl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Native entry point that makes the given module name the current translation for later
        /// lookups; the selection handler treats a false result as failure.
        /// </summary>
        [DllImport("SimpleSword.dll")]
        public static extern bool SS_SetTranslation(string vTranslation);

        /// <summary>
        /// Fills vString with the text for a verse reference such as "John 3:16", writing at most
        /// vMaxLen characters; GetVerse wraps it.
        /// </summary>
        [DllImport("SimpleSword.dll")]
        public static extern void SS_GetVerse(string vVerse, StringBuilder vString, int vMaxLen);

        private System.Windows.Forms.ComboBox mTranslationListCtrl;
        private System.Windows.Forms.TextBox mVerseTextCtrl;
        private System.Windows.Forms.ListBox mChapterListCtrl;
        private System.Windows.Forms.ListBox mBookListCtrl;
        private System.Windows.Forms.ListBox mVerseListCtrl;

        /// <summary>
        /// Owning application; its Presentation receives verses that are double-clicked or dragged
        /// from the verse list.
        /// </summary>
        private FlipShow mApp;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		public ScriptureBrowserCtrl(FlipShow vApp)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			mApp = vApp;

			// populate book list
			foreach(Book book in Canon.Books)
			{
				// Books appear in Canon order. Selecting index 0 below fires the book handler,
				// which fills chapters and verses while mSelTranslation is still null, so the
				// verse pane starts empty.
				mBookListCtrl.Items.Add(book);
			}
			mBookListCtrl.SelectedIndex = 0;

			mTranslationListCtrl.Items.Add(new Translation("KJV", "King James Version", "Public Domain", "-- King James Version -- "));
			mTranslationListCtrl.Items.Add(new Translation("ASV", "American Standard Version", "Public Domain", "-- American Standard Version -- "));
			mTranslationListCtrl.Items.Add(new Translation("BBE", "Bible in Basic English", "Public Domain", "-- Bible in Basic English -- "));
			mTranslationListCtrl.Items.Add(new Translation("GodsWord", "GOD'S WORD Translation", "GOD'S WORD ® is a copyrighted work of God's Word to the Nations.\nQuotations are used by permission.", "-- GOD'S WORD ® --"));
			mTranslationListCtrl.Items.Add(new Translation("WEB", "The World English Bible", "Public Domain", "-- The World English Bible -- "));
			mTranslationListCtrl.SelectedIndex = 0;
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.mVerseListCtrl = new System.Windows.Forms.ListBox();
			this.mBookListCtrl = new System.Windows.Forms.ListBox();
			this.mChapterListCtrl = new System.Windows.Forms.ListBox();
			this.mVerseTextCtrl = new System.Windows.Forms.TextBox();
			this.mTranslationListCtrl = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// mVerseListCtrl
			// 
			this.mVerseListCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.mVerseListCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.mVerseListCtrl.Location = new System.Drawing.Point(162, 40);
			this.mVerseListCtrl.Name = "mVerseListCtrl";
			this.mVerseListCtrl.Size = new System.Drawing.Size(48, 28);
			this.mVerseListCtrl.TabIndex = 5;
			this.mVerseListCtrl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mVerseListCtrl_MouseDown);
			this.mVerseListCtrl.DoubleClick += new System.EventHandler(this.mVerseListCtrl_DoubleClick);
			this.mVerseListCtrl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MVerseListCtrlMouseMove);
			this.mVerseListCtrl.SelectedIndexChanged += new System.EventHandler(this.mVerseListCtrl_SelectedIndexChanged);
			// 
			// mBookListCtrl
			// 
			this.mBookListCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.mBookListCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.mBookListCtrl.Location = new System.Drawing.Point(10, 40);
			this.mBookListCtrl.Name = "mBookListCtrl";
			this.mBookListCtrl.Size = new System.Drawing.Size(96, 28);
			this.mBookListCtrl.TabIndex = 3;
			this.mBookListCtrl.SelectedIndexChanged += new System.EventHandler(this.mBookListCtrl_SelectedIndexChanged);
			// 
			// mChapterListCtrl
			// 
			this.mChapterListCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.mChapterListCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.mChapterListCtrl.Location = new System.Drawing.Point(114, 40);
			this.mChapterListCtrl.Name = "mChapterListCtrl";
			this.mChapterListCtrl.Size = new System.Drawing.Size(40, 28);
			this.mChapterListCtrl.TabIndex = 4;
			this.mChapterListCtrl.SelectedIndexChanged += new System.EventHandler(this.mChapterListCtrl_SelectedIndexChanged);
			// 
			// mVerseTextCtrl
			// 
			this.mVerseTextCtrl.Location = new System.Drawing.Point(220, 40);
			this.mVerseTextCtrl.Multiline = true;
			this.mVerseTextCtrl.Name = "mVerseTextCtrl";
			this.mVerseTextCtrl.ReadOnly = true;
			this.mVerseTextCtrl.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.mVerseTextCtrl.Size = new System.Drawing.Size(152, 104);
			this.mVerseTextCtrl.TabIndex = 6;
			this.mVerseTextCtrl.Text = "";
			// 
			// mTranslationListCtrl
			// 
			this.mTranslationListCtrl.Location = new System.Drawing.Point(10, 8);
			this.mTranslationListCtrl.Name = "mTranslationListCtrl";
			this.mTranslationListCtrl.Size = new System.Drawing.Size(152, 21);
			this.mTranslationListCtrl.TabIndex = 2;
			this.mTranslationListCtrl.SelectedIndexChanged += new System.EventHandler(this.mTranslationListCtrl_SelectedIndexChanged);
			// 
			// ScriptureBrowserCtrl
			// 
			this.Controls.Add(this.mVerseTextCtrl);
			this.Controls.Add(this.mVerseListCtrl);
			this.Controls.Add(this.mChapterListCtrl);
			this.Controls.Add(this.mBookListCtrl);
			this.Controls.Add(this.mTranslationListCtrl);
			this.Name = "ScriptureBrowserCtrl";
			this.Size = new System.Drawing.Size(380, 330);
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// called when user selects a translation. when we pick translation, load it into sword engine
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mTranslationListCtrl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Translation translation = mTranslationListCtrl.SelectedItem as Translation;
			bool result = SS_SetTranslation(translation.SWORDName);

			// On failure the stored translation is cleared, so the next verse selection empties
			// the text pane; until then the pane keeps its old text.
			if(result == false)
			{
				MessageBox.Show("Unable to set translation. Please choose another translation.");
				mSelTranslation = null;
			}
			else
			{
				mSelTranslation = translation;
				// Redisplays the selected verse in the new translation; the null arguments do no
				// harm because the handler reads only the list controls.
				mVerseListCtrl_SelectedIndexChanged(this, null);
			}
		}

        public string GetVerse(string vVerse)
		{
			StringBuilder scriptureText = new StringBuilder(6096);
			// The returned text can carry markup; the lazy pattern below strips each <...> tag,
			// even across line breaks, so "<w>In</w> the" becomes "In the".
			SS_GetVerse(vVerse, scriptureText, scriptureText.Capacity + 1);
			// remove tags
            string result = Regex.Replace(scriptureText.ToString(), @"<(.|\n)*?>", String.Empty);
			return result;
		}

		/// <summary>
		/// Called when user selects a book in the list
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mBookListCtrl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// populate the chapter control
			mChapterListCtrl.Items.Clear();
			// Clearing the chapter list resets its selection to -1, so selecting index 0 below
			// always fires the chapter handler, which refills the verses and selects verse 1.
			Book selectedBook = mBookListCtrl.SelectedItem as Book;
			foreach(Chapter chapter in selectedBook.Chapters)
			{
				mChapterListCtrl.Items.Add(chapter);
			}
			mChapterListCtrl.SelectedIndex = 0;

            // Verse 1 is already selected by the chapter handler here, so the view stays on the
            // first verse of the new book.
            mVerseListCtrl.SelectedIndex = 0;
        }

		/// <summary>
		/// Called when user selects a chapter in the list
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mChapterListCtrl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// populate verses list for this chapter
			mVerseListCtrl.Items.Clear();
			// Verses are numbered 1 to VerseCount and stored as boxed ints, which the verse
			// handlers unbox with an (int) cast.
			Chapter chapter = mChapterListCtrl.SelectedItem as Chapter;
			for(int i = 1; i <= chapter.VerseCount; i++) 
			{
				mVerseListCtrl.Items.Add(i);
			} 
			// Fires the verse handler so the text pane follows the new chapter.
			mVerseListCtrl.SelectedIndex = 0;			
		}
        
		/// <summary>
		/// Builds a reference such as "John 3:16" from the three lists and shows its text in the
		/// stored translation.
		/// </summary>
		private void mVerseListCtrl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Book book = mBookListCtrl.SelectedItem as Book;
			Chapter chapter = mChapterListCtrl.SelectedItem as Chapter;
			int selectedVerse = (int) mVerseListCtrl.SelectedItem;

			// Without a working translation the pane is emptied. Otherwise the stored translation
			// is set again before the lookup, because the selection is a single native setting
			// rather than state held by this control.
			if(mSelTranslation == null)
			{
				mVerseTextCtrl.Text = "";
				return;
			}

			// set the translation
			SS_SetTranslation(mSelTranslation.SWORDName);

            // show the verse
            mVerseTextCtrl.Text = GetVerse(book.Name + " " + chapter.Number + ':' + selectedVerse);
		}

		/// <summary>
		/// Sends the selected verse to the presentation as the new current slide; nothing happens
		/// while no translation is loaded.
		/// </summary>
		private void mVerseListCtrl_DoubleClick(object sender, System.EventArgs e)
		{
			// get the verse reference

			Book book = mBookListCtrl.SelectedItem as Book;
			Chapter chapter = mChapterListCtrl.SelectedItem as Chapter;
			int selectedVerse = (int) mVerseListCtrl.SelectedItem;

			string verse = book.Name + " " + chapter.Number + ':' + selectedVerse;

			// display it
			if(mSelTranslation != null) mApp.Presentation.ChangeSlide(new BibleVerseSlide(mApp.Presentation, new BibleVerse(mSelTranslation, verse), false));
		}

		/// <summary>
		/// Null until a translation loads successfully; the verse, double-click and drag handlers
		/// all check it.
		/// </summary>
		private Translation mSelTranslation = null;
		/// <summary>
		/// Empty until the first mouse-down; the move handler starts no drag while it is empty.
		/// </summary>
		private Rectangle mDragBoxFromMouseDown = new Rectangle();
		/// <summary>
		/// Index of the list item under the last mouse-down, filled in by Util.DragBox.
		/// </summary>
		private int mItemToDrag = -1;

		/// <summary>
		/// A drag starts only while the left button is held and the pointer has left the box
		/// recorded at mouse-down, so a plain click starts none. The dragged verse is the one
		/// pressed, not necessarily the selected one, and is offered as a copy of a
		/// BibleVerseProgramItem.
		/// </summary>
		private void MVerseListCtrlMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if((e.Button & MouseButtons.Left) == MouseButtons.Left && mDragBoxFromMouseDown != Rectangle.Empty && !mDragBoxFromMouseDown.Contains(e.X, e.Y))
			{
				Book book = mBookListCtrl.SelectedItem as Book;
				Chapter chapter = mChapterListCtrl.SelectedItem as Chapter;
				int draggedVerse = (int) mVerseListCtrl.Items[mItemToDrag];

				string verse = book.Name + " " + chapter.Number + ':' + draggedVerse;

				if(mSelTranslation != null)
					mVerseListCtrl.DoDragDrop(new BibleVerseProgramItem(mApp.Presentation, new BibleVerse(mSelTranslation,verse)), DragDropEffects.Copy);
			}
		}

		/// <summary>
		/// Records the pressed item and the drag box around the point.
		/// </summary>
		private void mVerseListCtrl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			mDragBoxFromMouseDown = Util.DragBox(mVerseListCtrl, e.X, e.Y, out mItemToDrag);
		}
	}
}
