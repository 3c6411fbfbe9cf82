/*
 * Stops a double-click from expanding or collapsing tree nodes. Mouse presses that fall within the
 * system double-click time of each other are counted, and an expand or collapse that follows the
 * second press is cancelled. Each expand or collapse resets the count.
 */
using System;
using System.Windows.Forms;

namespace EvraLix.FlipShow {
	internal class ProgramItemTreeView : TreeView {
		private int mMouseDownCount = 0;
		private long mLastMouseDownTime = 0;

		protected override void OnMouseDown(MouseEventArgs vArgs) {
			long now = DateTime.Now.Ticks;
			if (now - mLastMouseDownTime > SystemInformation.DoubleClickTime * TimeSpan.TicksPerMillisecond) {
				mMouseDownCount = 0;
			}
			mLastMouseDownTime = now;
			// The count cycles 1, 2, 0, so a third quick press starts over.
			mMouseDownCount = (mMouseDownCount + 1) % 3;
			base.OnMouseDown(vArgs);
		}
		
		protected override void OnBeforeExpand(TreeViewCancelEventArgs vArgs) {
			if (mMouseDownCount == 2 && vArgs.Action == TreeViewAction.Expand) {
				vArgs.Cancel = true;
			}
			mMouseDownCount = 0;
			base.OnBeforeExpand (vArgs);
		}
		
		protected override void OnBeforeCollapse(TreeViewCancelEventArgs vArgs) {
			if (mMouseDownCount == 2 && vArgs.Action == TreeViewAction.Collapse) {
				vArgs.Cancel = true;
			}
			mMouseDownCount = 0;
			base.OnBeforeCollapse (vArgs);
		}
	}
}
