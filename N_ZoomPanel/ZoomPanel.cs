using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace N_ZoomPanel
{
    public interface IZoomable
    {
        void setSize(double multiplier);
        void setCallBacks(int indexZoomPanel,
                          Action<int> mouseClick,
                          Action<System.Drawing.Point, int> mouseHover,
                          Action<int> mouseLeave,
                          Action<System.Drawing.Point, int> mouseMove);
        Control clone();
    }

    public partial class ZoomPanel : UserControl
    {
        /// <summary>
        /// -1 means nothing is selected.
        /// </summary>
        private int _selectedIndex = -1;                    //we need to remember index of the itcomp selected
        private FlowLayoutPanel _zoomPanel = new FlowLayoutPanel();               // the FlowLayout Panel
        private int _prevPanelNum = -1;                     //we remember the index of the zoom panel so we wont recrete a panel with the same number of components already created
        bool _hoverVisible;

        public ZoomPanel()
        {
            InitializeComponent();
            setToolTips();
        }

        private void setToolTips()
        {
            toolTip.SetToolTip(buttonZoomMinus, N_ZoomPanel.Properties.Resources.ToolTipZoomDown);
            toolTip.SetToolTip(buttonZoomPlus, N_ZoomPanel.Properties.Resources.ToolTipZoomUp);
            toolTip.SetToolTip(zoomBar, N_ZoomPanel.Properties.Resources.ToolTipZoom);
        }

        private void mouseWheel(object sender, MouseEventArgs e)
        {
            // Setting Value outside 0..Maximum throws, so the sum is clamped first.
            int scroll = designsContainer.VerticalScroll.Value - e.Delta;
            if (scroll < 0)
            {
                scroll = 0;
            }

            if (scroll > designsContainer.VerticalScroll.Maximum)
            {
                scroll = designsContainer.VerticalScroll.Maximum;
            }
            designsContainer.VerticalScroll.Value = scroll;
        }

        private List<double> _zoomPositions; // zoom control positions
        private Action<int> _themeSelectedFunc;      // we run this function when the user on mouse hovers over a component
        private Action<Point> _showThumbPanel;       // we run this function when we need to show the thumbpanel
        private Action<int> _executeThemeFunc;       // execute a theme function

        public void setZoomPositions(List<double> zoomPositions, Action<int> themeSelectedFunc, Action<Point> showHoverPanelFunc, Action<int> executeThemeFunc)
        {
            Dock = DockStyle.Fill;
            DoubleBuffered = true;

            _zoomPositions = zoomPositions;
            zoomBar.Minimum = 0;
            // Each bar position maps to one multiplier.
            zoomBar.Maximum = zoomPositions.Count - 1;

            _themeSelectedFunc = themeSelectedFunc;
            _showThumbPanel = showHoverPanelFunc;
            _executeThemeFunc = executeThemeFunc;

            setZoomPercentLabel(zoomBar.Value);
        }
        public int getZoomBar()
        {
            return zoomBar.Value;
        }
        public void setZoomBar(int value)
        {
            // Raises ValueChanged, which rebuilds the panels. The value must lie within the bar's
            // range.
            zoomBar.Value = value;
        }
        public void setStatusLabel(string s)
        {
            labelStatus.Text = s;
        }
        private void mouseHoverPanel(Point p, int index)
        {
            //theme interaction
            _themeSelectedFunc(index);
            _hoverVisible = true;
            mouseMovePanel(p, index);
        }
        private void mouseLeavePanel(int index)
        {
            _hoverVisible = false;
            // The host receives (-1,-1) whenever the pointer leaves an item.
            _showThumbPanel(new Point(-1, -1));
        }
        private void mouseMovePanel(Point p, int index)
        {
            //translate console points to theme form coordinates
            if (_hoverVisible)
            {
                // p is taken as a screen point. Subtracting this control's screen origin makes it
                // control-relative: origin (100,50) and p (300,120) give (200,70).
                Point conpoint = PointToScreen(new Point(0, 0));
                Point themepoint = new Point(p.X - conpoint.X, p.Y - conpoint.Y);
                _showThumbPanel(themepoint);
            }
        }

        /// <summary>
        /// Returns the selected theme. If no theme was selected, -1 will be returned.
        /// </summary>
        /// <returns></returns>
        public int getSelected()
        {
            return _selectedIndex;
            
        }

        public void setZoomPanels(int zoomBarValue)
        {
            // Nothing is built until a component list has been supplied.
            if (_components == null) return;
            // zoomBarValue must index _zoomPositions, so setZoomPositions has to run before any
            // build.
            double multiplier = _zoomPositions[zoomBarValue];
            FlowLayoutPanel fpanel = new FlowLayoutPanel 
            { 
                AutoScroll = true,
                WrapContents = true,
                Width = designsContainer.Width,
                Height = designsContainer.Height,
                Dock = DockStyle.Fill               //change the size of the fpane as the form changes
            };
            
            fpanel.MouseWheel += new MouseEventHandler(mouseWheel);
            fpanel.MouseClick += setFocus;
            fpanel.MouseEnter += setFocus;     

            fpanel.SuspendLayout();
            int i = 0;
            foreach (IZoomable orgItComp in _components)
            {
                //create instance of the component we want in the zoompanel
                Control item = orgItComp.clone();       // have a subclass somewhere implement this function to return a new instance of itCompChip described by the sender control
                
                IZoomable itComp = null;
                // A clone that is not IZoomable is skipped. i only advances for added items, so
                // indexes stay contiguous.
                try
                {
                    itComp = (IZoomable)item;
                }
                catch (Exception)
                {
                    continue;
                }
                itComp.setSize(multiplier);                                                                                                                                 //resize components on zoom
                // The index is the item's position in this panel; clicking it passes that index to
                // setIndex.
                itComp.setCallBacks(i++, (indexZoomPanel)=>{ setIndex(indexZoomPanel);}, mouseHoverPanel, mouseLeavePanel, mouseMovePanel);                                 //chip interaction, mouse && theme && thumb panel

                //needed in order to make sure the the panels don't take up too much space
                double itemsOnRow = Math.Floor((fpanel.Width - 25) / (item.Width + 10f + fpanel.Margin.Horizontal));           // 25 is the size of the scroll bar.
                double itcompsPanelWidth = ((fpanel.Width - 25) / itemsOnRow) - fpanel.Margin.Horizontal - 2;

                
                // we need a panel to hold the itcomp
                Panel panel = new Panel
                {
                    Visible = true,
                    Enabled = true,
                    Width = (int)itcompsPanelWidth,
                    Height = item.Height + 10,                          //leave a spacing (height wise) between the items 
                    BackgroundImageLayout = ImageLayout.Stretch
                };

                panel.Controls.Add(item);          //add the item to panel

                //center the itComp in the panel
                item.Left = (panel.Width - item.Width) / 2;
                item.Top = (panel.Height - item.Height) / 2;


                fpanel.Controls.Add(panel);        //add panel to the fpanel
                // Lets queued UI messages run after each item is added, including zoom clicks that
                // re-enter zoomBar_ValueChanged while this panel is still being filled.
                Application.DoEvents();
            }

            // Kept hidden while layout resumes and it is attached, then shown.
            fpanel.Visible = false;
            fpanel.ResumeLayout();
            _zoomPanel = fpanel;
            designsContainer.Controls.Add(fpanel);
            _zoomPanel.Visible = true;
            _zoomPanel.Focus();
            // Recorded so a ValueChanged for the same position does not rebuild.
            _prevPanelNum = zoomBarValue;
        }

        private List<IZoomable> _components;
        public void setZoomPanels(List<IZoomable> components)
        {
            _components = components;
            setZoomPanels(zoomBar.Value);
        }

        /// <summary>
        /// Mouse focus Events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void setFocus(object sender, EventArgs e)
        {
            // Wired only to the FlowLayoutPanel built in setZoomPanels, so the cast holds.
            FlowLayoutPanel fp = (FlowLayoutPanel)sender;
            fp.Focus();
        }
        private void setFocus(object sender, MouseEventArgs e)
        {
            FlowLayoutPanel fp = (FlowLayoutPanel)sender;
            fp.Focus();
        }

        private void zoomBar_ValueChanged(object sender, EventArgs e)
        {
            int zoomBarValue = zoomBar.Value;

            if (_zoomPanel == null ||            // the panel was never created --> settings canvas paramers that are dependent on the zoomPanel when a zoom panel was not loaded yet
                _prevPanelNum == zoomBarValue ||  //the zoom panels are identical
                _zoomPanel.Controls.Count == 0)    // there are no designs in the zoompanel
            { 
                return;
            }

            setZoomPercentLabel(zoomBarValue);
            // The top item must be read before clear(), which resets the selection and replaces
            // _zoomPanel.
            int topControlNum = getTopControlNum();
            clear();
            setZoomPanels(zoomBarValue);
            setTopControlNum(topControlNum);

            // DoEvents during the rebuild lets zoom clicks change the bar. Those nested calls
            // return early because clear() left an empty panel, so this call repeats until the
            // built zoom matches the bar.
            if (zoomBarValue != zoomBar.Value) //if the user rapidly clicks on zoom +,- 
            { 
                zoomBar_ValueChanged(sender, e);
            }
        }

        /// <summary>
        /// Calibrate the Control values
        /// </summary>
        /// <param name="value"></param>
        private void setZoomPercentLabel(int value)
        {
            // Position count over positions gives the percentage: value 2 of Maximum 5 is 3/6, so
            // 50%. The lowest position of 6 shows 17%.
            double val = value + 1;
            double maximum = zoomBar.Maximum + 1;//the number of zoom positions
            double ret = Math.Round((val / maximum) * 100);
            labelZoomValue.Text = ret + "%";
        }

        /// <summary>
        /// Set index : run the themeSelect Func to show we have selected the itcomp programmatically. Useful for the sub-classes that need to set a selection indirectly. They need to set the index first and then manaully run the show selection func
        /// </summary>
        /// <param name="index"></param>
        public void setIndex(int index)
        {
            // The index is stored before the host callbacks run, so they can read it through
            // getSelected.
            this._selectedIndex = index;
            _themeSelectedFunc(index);
            _executeThemeFunc(index);
        }

        public int getTopControlNum() //top num is indexed by one
        {
            // A selected item takes priority over the scroll position. Both results are one-based.
            if (_selectedIndex != -1)  // we look for a selected itcomp
            {
                return _selectedIndex + 1; //return the selected controls' index
            }

            FlowLayoutPanel fpanel = _zoomPanel;
            // Needs at least one item; zoomBar_ValueChanged returns before this when the panel is
            // empty.
            Control item = fpanel.Controls[0];               //find the size of a panel
            int top = fpanel.VerticalScroll.Value;

            int width = item.Width + fpanel.Margin.Horizontal;                  //change margin in the Horizontal
            int height = item.Height + fpanel.Margin.Vertical;                                   // change margin in the Height

            // With rows 200 high and a scroll of 450, the top row is 2+0 = 2. With columns 190
            // wide in 795, that gives 2*4+1 = 9.
            int topRow = (fpanel.VerticalScroll.Value / height) + (((top % height) > item.Height / 2) ? 1 : 0);


            int topIndex = (topRow * (fpanel.Width / width)) + 1;
            return topIndex;
        }

        public int getNumControls()
        {
            return _zoomPanel.Controls.Count;
        }

        public void setTopControlNum(int controlNum)
        {
            FlowLayoutPanel fpanel = _zoomPanel;
            // controlNum is one-based and must be within 1..Controls.Count.
            fpanel.ScrollControlIntoView(fpanel.Controls[controlNum - 1]);
        }

        private void buttonZoomPlus_Click(object sender, EventArgs e)
        {
            // The guard keeps Value within range; going past Maximum would throw.
            if ((zoomBar.Value) < zoomBar.Maximum)
            {
                zoomBar.Value += 1;
            }
        }

        private void buttonZoomMinus_Click(object sender, EventArgs e)
        {
            if ((zoomBar.Value - 1) >= zoomBar.Minimum)
            {
                zoomBar.Value -= 1;
            }
        }

        public void clear()
        {
            _hoverVisible = false;
            // A rebuild loses the selection; only the top item index is carried over.
            _selectedIndex = -1;
            _zoomPanel.Dispose();
            _zoomPanel = new FlowLayoutPanel();
            _prevPanelNum = -1;
            designsContainer.Controls.Clear();
        }

        //###############################################################################################
        //# Optimization
        //###############################################################################################


        public void releaseImages()
        {
            // The displayed clones are removed before the list is dropped, so neither keeps the
            // items reachable before collection.
            _zoomPanel.Controls.Clear(); //the second controller for the itComps
            _components = new List<IZoomable>();//release all the itComps and by doing that, giving the garbage collector a chance to collect them when requested, 

            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        private void hideTooltip_MouseLeave(object sender, EventArgs e)
        {
            toolTip.Hide((Control)sender);
        }

    }
}
