/*
 * Edits one PlaylistItem's display time with a track bar whose positions 0 to 20 map to 2 to 42
 * seconds in steps of two. Every value change writes the new length to the item at once.
 * SetPlaylistItem must be called before any value change, because UpdateLabel reads the item.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvraLix.FlipShow {
	public class PlaylistItemOptionControl : UserControl {
        private Label      label1;
        private Label      mSelTimeLabel;
        private TrackBar   mTimeBar;
        private PlaylistItem mItem;
		
		public PlaylistItemOptionControl() {
			InitializeComponent();
		}

        public void SetPlaylistItem(PlaylistItem vItem) {
            mItem = vItem;
            
            if (mItem.Slide is IDynamicSlide) {
                mTimeBar.Enabled = false;
            }
            else {
                mTimeBar.Enabled = true;
                // This is the inverse of the label mapping: 10 seconds gives position 4, which
                // maps back to (4+1)*2 = 10. An odd length such as 7 gives 2, which maps back to 6
                // seconds.
                mTimeBar.Value = (mItem.SlideLength / 2) - 1;
            }
            UpdateLabel();
        }

        private void InitializeComponent() {
            mTimeBar = new TrackBar();
            mSelTimeLabel = new Label();
            label1 = new Label();
            ((System.ComponentModel.ISupportInitialize)(mTimeBar)).BeginInit();
            SuspendLayout();
            // 
            // mTimeBar
            // 
            mTimeBar.Location = new System.Drawing.Point(56, 8);
            mTimeBar.Maximum = 20;
            mTimeBar.Name = "mTimeBar";
            mTimeBar.Size = new System.Drawing.Size(408, 42);
            mTimeBar.TabIndex = 1;
            mTimeBar.ValueChanged += new EventHandler(MTimeBarValueChanged);
            // 
            // mSelTimeLabel
            // 
            mSelTimeLabel.Location = new System.Drawing.Point(144, 56);
            mSelTimeLabel.Name = "mSelTimeLabel";
            mSelTimeLabel.Size = new System.Drawing.Size(232, 16);
            mSelTimeLabel.TabIndex = 2;
            mSelTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(8, 16);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(40, 16);
            label1.TabIndex = 0;
            label1.Text = "Time:";
            // 
            // PlaylistItemOptionControl
            // 
            Controls.Add(mSelTimeLabel);
            Controls.Add(mTimeBar);
            Controls.Add(label1);
            Name = "PlaylistItemOptionControl";
            Size = new System.Drawing.Size(496, 216);
            ((System.ComponentModel.ISupportInitialize)(mTimeBar)).EndInit();
            ResumeLayout(false);
        }
        private void MTimeBarValueChanged(object vSender, EventArgs vArgs) {
            UpdateLabel();
        }

        private void UpdateLabel() {
            if (mItem.Slide is IDynamicSlide) {
                mSelTimeLabel.Text = "";
                return;
            }
            int time = (mTimeBar.Value + 1) * 2;
            mSelTimeLabel.Text = time + " Seconds";
            mItem.SlideLength = time;
        }
    }
}
