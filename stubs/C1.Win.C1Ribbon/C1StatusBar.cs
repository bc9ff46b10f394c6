// Stand-in for ComponentOne C1.Win.C1Ribbon.C1StatusBar: a StatusStrip showing its left pane
// items.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    public class C1StatusBar : StatusStrip, ISupportInitialize
    {
        private readonly RibbonItemCollection leftPaneItems = new RibbonItemCollection();
        private bool initializing;

        public C1StatusBar()
        {
            leftPaneItems.Changed += delegate { Fill(); };
        }

        public RibbonItemCollection LeftPaneItems
        {
            get { return leftPaneItems; }
        }

        private void Fill()
        {
            if (initializing)
                return;
            SuspendLayout();
            RibbonItem.DetachViews(Items);
            foreach (RibbonItem item in leftPaneItems)
                Items.Add(item.CreateView(ViewPlace.Bar));
            ResumeLayout();
        }

        void ISupportInitialize.BeginInit()
        {
            initializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            initializing = false;
            Fill();
        }
    }
}
