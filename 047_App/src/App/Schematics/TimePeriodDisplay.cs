/*
 * Draws a weekly timetable: day names down the left, hours 0 to 23 along the bottom, and a
 * coloured block for each day span of each time period in DataSource. Setting DataSource or
 * calling RefreshBlocks rebuilds the blocks from each period's day flags and times, gives each one
 * an item number equal to its index in the list and a colour, lays them out and repaints only the
 * affected area. Layout comes entirely from the control's current size: redraw runs at
 * construction, on resize and on back-colour change, sizes the label fonts and places labels and
 * blocks. Painting draws labels, then blocks. A left click hit-tests the blocks and raises
 * ItemSelected with the item number, and HighlightItem outlines every block of one item.
 */
using System.Collections.Generic;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.Client;
using DevExpress.Skins;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics {
    
    /// <summary>
    /// Derives from the DevExpress user control so the skin's window text colour can be read
    /// through LookAndFeel for label text and block borders.
    /// </summary>
    public class TimePeriodDisplay : DevExpress.XtraEditors.XtraUserControl {

        // Drawing Objects
        List<LabelElement2> dayLabels;
        /// <summary>
        /// One label per hour, "0" to "23", each centred on the boundary where its hour starts.
        /// </summary>
        List<LabelElement2> hourLabels;
        /// <summary>
        /// Rebuilt in full by _updatePeriods, in DataSource order and Monday-to-Sunday order within
        /// each item, so later items paint over earlier ones.
        /// </summary>
        List<BlockElement> blocks;
        // Config Options
        float verticalPercent;
        /// <summary>
        /// Fraction of the width taken by the day column; it is also the left offset of the hour
        /// bar and of the block area.
        /// </summary>
        float horizontalPercent;
        /// <summary>
        /// While null, the existing blocks are kept, so assigning null does not clear the display.
        /// </summary>
        List<IXLAVO.Integriti.DbObjects.TimePeriodElement> dataSource;
        // Allow scheme to change current palette of colours
        Color[] display_colours;

        private System.ComponentModel.IContainer components;
        
        
        // Creates a blank control with automatic initialisation
        public TimePeriodDisplay(){
            // With UserPaint and AllPaintingInWmPaint, background and content are drawn in one
            // double-buffered paint pass, which reduces flicker on resize.
            SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);

            dayLabels = new List<LabelElement2>();
            hourLabels = new List<LabelElement2>();
            blocks = new List<BlockElement>();

            VerticalPercent = 0.12f;  // 12% of the height is the hours bar at the bottom of the control
            HorizontalPercent = 0.125f; // 12.5% of the width is the days column on the left
            
            // InitializeComponent sets Size before it attaches the Resize handler, so that size
            // change does not call redraw. The labels are built next because redraw divides the
            // layout by the label counts and iterates the label lists.
            InitializeComponent();
            init_horizontal_labels();
            init_vertical_labels();
            redraw();
        }

        public event EventHandler ItemSelected;

        void onItemSelect(int item){
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot leave a null handler to invoke.
            EventHandler handler = ItemSelected;
            if (handler != null)
                handler(this, new ItemEventArgs(item));
        }

        private float VerticalPercent
        {
            get { return verticalPercent; }
            set { verticalPercent = value; }
        }

        private float HorizontalPercent
        {
            get { return horizontalPercent; }
            set { horizontalPercent = value; }
        }
        /// <summary>
        /// Entry i colours item i. Items past the end of the array fall back to the generated
        /// colours. A new palette only shows after DataSource is set again or RefreshBlocks is
        /// called.
        /// </summary>
        public Color[] DisplayColors
        {
            get { return display_colours; }
            set { display_colours = value; }
        }

        public List<IXLAVO.Integriti.DbObjects.TimePeriodElement> DataSource
        {
            get { return dataSource; }
            // Any non-null assignment, including the same list, rebuilds and repaints the blocks.
            set { 
                dataSource = value;
                if (dataSource != null)
                    _updatePeriods();
            }
        }
                
        /// <summary>
        /// Only blocks whose border state changes are invalidated: the newly outlined blocks of the
        /// item and any that were outlined before. Passing a number that no block has just removes
        /// every outline.
        /// </summary>
        public void HighlightItem(int item) {
            Region region = new Region();
            
            foreach (BlockElement cl in blocks) {
                if (item == cl.ItemNumber){
                    cl.DrawBoarder = true;
                    region.Union(new RectangleF(cl.X, cl.Y, cl.Width, cl.Height));
                } else {
                    if (cl.DrawBoarder)
                        region.Union(new RectangleF(cl.X, cl.Y, cl.Width, cl.Height));
                    cl.DrawBoarder = false;
                }
            }
            Invalidate(region);
        }
        /// <summary>
        /// Rebuilds from the current list, picking up edits made to its elements or a new
        /// DisplayColors palette.
        /// </summary>
        public void RefreshBlocks(){
            if (dataSource != null)
                _updatePeriods();
        }
        
        private void _updatePeriods(){
            // The region collects the old block areas before they are cleared and the new ones
            // after layout, so blocks that moved or vanished are erased and new ones are drawn.
            Region region = new Region();
            
            // Clear out the old data first, invalidate the old regions.
            foreach(BlockElement cl in blocks){
                region.Union(new RectangleF(cl.X, cl.Y, cl.Width, cl.Height));
            }
            
            blocks.Clear();
          
            // Start of the generated colour sequence. The channels grow after each item, so every
            // item gets a different colour until the values wrap.
            int rr = 60, gg = 210, bb = 90;
            int aa = 150;
            int trackDrawColour = 0;
            
            foreach (TimePeriodElement tpe in dataSource) {

                // The generated colour is computed even when a palette entry replaces it, so the
                // sequence stays aligned with the item index.
                Color use = Color.FromArgb(aa, rr, bb, gg);
                if (display_colours != null && trackDrawColour < display_colours.GetLength(0))
                    use = display_colours[trackDrawColour];

                // Set when any channel passes 255 in this step, which lowers the alpha for the
                // next items.
                bool overflow = false;
                
                if (tpe.Monday) 
                    createRectangle(tpe.StartTime, tpe.EndTime, WeekDay.Monday, use, trackDrawColour);
                
                if (tpe.Tuesday)
                    createRectangle(tpe.StartTime, tpe.EndTime, WeekDay.Tuesday, use, trackDrawColour);
                
                if (tpe.Wednesday)
                    createRectangle(tpe.StartTime, tpe.EndTime, WeekDay.Wednesday, use, trackDrawColour);
                
                if (tpe.Thursday)
                    createRectangle(tpe.StartTime, tpe.EndTime, WeekDay.Thursday, use, trackDrawColour);
                
                if (tpe.Friday)
                    createRectangle(tpe.StartTime, tpe.EndTime, WeekDay.Friday, use, trackDrawColour);
                
                if (tpe.Saturday)
                    createRectangle(tpe.StartTime, tpe.EndTime, WeekDay.Saturday, use, trackDrawColour);
                
                if (tpe.Sunday)
                    createRectangle(tpe.StartTime, tpe.EndTime, WeekDay.Sunday, use, trackDrawColour);
                
                // So that we don't get closely toned. we are moving far enough away so that we don't see the pattern if seen at a distance.
                if ((trackDrawColour % 2) == 0) {
                    // Even and odd items step the channels by different amounts. From 60/210/90
                    // the first step gives 85/220/140, and the second gives 125/265/150, where
                    // green wraps to 20 and triggers an overflow.
                    rr += 25;
                    gg += 10;
                    bb += 50;
                }
                else{
                    rr += 40;
                    gg += 45;
                    bb += 10;
                }
                
                // A channel above 255 wraps to 20 rather than 0, keeping the colour away from
                // black.
                if (gg > 255) {
                    gg = 20;
                    overflow = true;
                }
                if (rr > 255) {
                    rr = 20;
                    overflow = true;
                }
                if (bb > 255) {
                    bb = 20;
                    overflow = true;
                }
                
                // Each overflow lowers alpha by 20: 150, 130, 110, 90, 70, 50, then 30, which is
                // below 40 and resets to 200.
                if (overflow){
                    aa = aa - 20;
                    if (aa < 40) // don't let it still get too low
                        aa = 200; 
                }
                
                // The counter doubles as the item number carried by every block of this period, so
                // ItemSelected and HighlightItem refer to the element's index in DataSource.
                trackDrawColour++;
            }

            // Blocks must have real coordinates before their areas are added to the invalidation
            // region.
            InitialiseBlockPositions();
            
            foreach(BlockElement cl in blocks){
                region.Union(new RectangleF(cl.X, cl.Y, cl.Width, cl.Height));
            }
            
            Invalidate(region);
        }
        
                
        // Times period encoder. Converts a time period chuck to as many rectangles that are required to fill it in correctly
        private void createRectangle(TimeSpan start, TimeSpan end, WeekDay day, Color color, int item) {
            // 00:00 to 00:00 means the whole day. Any other equal start and end gives a zero-width
            // block, which layout widens to 1 pixel. A start later than the end wraps past
            // midnight.
            if (start == end && start == new TimeSpan(0,0,0)) {
                blocks.Add(new BlockElement(start, new TimeSpan(24,0,0), day, color, item));
            } else if (start <= end) {
                blocks.Add(new BlockElement(start, end, day, color, item));
            } else {
                // An overnight span is split in two. For Sunday 22:00 to 06:00 this gives Sunday
                // 22:00 to 24:00 and Monday 00:00 to 06:00.
                blocks.Add(new BlockElement(start, new TimeSpan(24,0,0), day, color, item));

                WeekDay nextDay;
                // Sunday wraps to Monday; all other days take the next enum value.
                if (day == WeekDay.Sunday)
                    nextDay = WeekDay.Monday;
                else
                    nextDay = (WeekDay)day + 1;
                
                blocks.Add(new BlockElement(new TimeSpan(0,0,0), end, nextDay, color, item));
            }
        }
        
        /// <summary>
        /// The rectangles are placeholders that init_drawing_classes replaces. LongestTextLength is
        /// 2, the length of "24", so every hour label is fitted to a two-character width.
        /// </summary>
        private void init_vertical_labels(){
            hourLabels.Clear();
            
            Color c = gettextColour();
            
            RectangleF r = new RectangleF(10, 10, 10, 10);
            
            int max = 24;
            for (int i = 0; i < max; i++) {
                hourLabels.Add(new LabelElement2(i.ToString(), r, c){LongestTextLength = max.ToString().Length});
                r.X += 10;
            }
        }
        
        private void init_horizontal_labels(){

            Color c = gettextColour();

            // The order Monday to Sunday matters: row i of the block grid uses (int)WeekDay, with
            // Monday as 0, and must match label i.
            dayLabels.Clear();
            // A placeholder 80 by 10 rectangle stepping down 10 per row, overwritten on the first
            // redraw.
            RectangleF r = new RectangleF(0.0F, 1, 80, 10);
            
            dayLabels.Add(new LabelElement2(IXLAVO.Util.TS.Translate("Monday"), r, c) {Alignment = StringAlignment.Near});
            r.Y += 10;
            
            dayLabels.Add(new LabelElement2(IXLAVO.Util.TS.Translate("Tuesday"), r, c) {Alignment = StringAlignment.Near});
            r.Y += 10;
            
            dayLabels.Add(new LabelElement2(IXLAVO.Util.TS.Translate("Wednesday"), r, c) {Alignment = StringAlignment.Near});
            r.Y += 10;
            
            dayLabels.Add(new LabelElement2(IXLAVO.Util.TS.Translate("Thursday"), r, c) {Alignment = StringAlignment.Near});
            r.Y += 10;
            
            dayLabels.Add(new LabelElement2(IXLAVO.Util.TS.Translate("Friday"), r, c) {Alignment = StringAlignment.Near});
            r.Y += 10;
            
            dayLabels.Add(new LabelElement2(IXLAVO.Util.TS.Translate("Saturday"), r, c) {Alignment = StringAlignment.Near});
            r.Y += 10;
            
            dayLabels.Add(new LabelElement2(IXLAVO.Util.TS.Translate("Sunday"), r, c) {Alignment = StringAlignment.Near});

            // After the vertical labels have marked out their length we can work out what the lardgest letter required is and decide on the largest gloabl font size we can
            // use for both
            float lonegstLetter = dayLabels.OfType<LabelElement2>().Max(label => label.GetTextLength());
            
            // Every day label gets the character count of the longest translated name, so
            // override_font_size gives all days one common font size.
            foreach (LabelElement2 im in dayLabels.OfType<LabelElement2>())
                im.LongestTextLength = (int)lonegstLetter;
        }
        
        // All Positioning is done in one place, 
        private void InitialiseBlockPositions() {
            // At the initial 692x204 size, the day column is 86.5 wide and 179.52 high, and the
            // block area starts at x 86.5 and is 605.5 wide.
            RectangleF topCorner = position_vertical_labels();
            RectangleF bottomCorner = position_horizontal_labels();
            RectangleF main = new RectangleF(topCorner.Width, 0, Width - topCorner.Width, Height - bottomCorner.Height);
            // Row height is the day column height split over seven rows, which is 179.52 / 7 ≈
            // 25.65 at the initial size.
            float vertical = topCorner.Height / dayLabels.Count;

            Color boarder_colour = gettextColour();
            
            foreach (BlockElement c in blocks) {
                // Start and end map linearly from 0 to 1440 minutes across the block area. With
                // the initial sizes, 09:00 to 17:00 gives x = 86.5 + 0.375 × 605.5 ≈ 313.56 and a
                // width of about 201.83.
                c.X = main.X + (float)((float)(c.Start.TotalMinutes) / 1440) * (float)main.Width;
                c.Width = (main.X + (float)(c.End.TotalMinutes) / 1440 * main.Width) - c.X;
                // The row offset is the day's enum value, so Wednesday (2) sits at y ≈ 51.29 with
                // the initial sizes.
                c.Y = topCorner.Y + (vertical) * ((int)(c.WhichDay) - (int)WeekDay.Monday);
                c.Height = vertical;
                c.BorderColor = boarder_colour;
                
                // The block must never have a width or height of zero
                if (c.Width <=0 )
                    c.Width = 1;
                if (c.Height <=0 )
                    c.Height = 1;
            }
        }
        
        /// <summary>
        /// Lays out the labels and gives each a base font and brush. The day rows stack from the
        /// top with the same height as the block rows. The hour labels share one font size: the
        /// smallest that fits any of them.
        /// </summary>
        private void init_drawing_classes() {
            RectangleF topCorner = position_vertical_labels();
            
            float vertical = topCorner.Height / dayLabels.Count;
            float verticalPosition = 0;
            
            Color c = gettextColour();
            
            foreach (LabelElement2 wl in dayLabels) {
                wl.Y = verticalPosition;
                wl.Height = vertical;
                wl.Width = topCorner.Width;
                wl.X = topCorner.X;
                // With the offset flag set, the base size is only 40% of the row height. Draw
                // later rescales it with override_font_size anyway.
                wl.DrawFont = new Font("Arial", get_longest_string_letter(wl.Width, wl.Height, true, wl.GetTextLength()));
                wl.TextBrush = new SolidBrush(c);
                verticalPosition += vertical;
            }
            
            RectangleF bottomCorner = position_horizontal_labels();
            float horizontal = bottomCorner.Width / hourLabels.Count; 
            float horizontalPosition = bottomCorner.X; 
            // Starting from 100, the loop keeps the smallest fitting size. Since count is the text
            // length, "23" constrains more than "0".
            float horizontalSize = 100;

            foreach (LabelElement2 hw in hourLabels) {
                float trialSize = get_longest_string_letter(horizontal, bottomCorner.Height, false, hw.GetTextLength()); 
                if (horizontalSize > trialSize)
                    horizontalSize = trialSize;
            }
            
            foreach (LabelElement2 hw in hourLabels) {
                // Shifting left by half a cell centres each label on its hour boundary, so "0"
                // straddles the left edge of the block area.
                hw.X = horizontalPosition - horizontal/2;
                hw.Width = horizontal;
                hw.Height = bottomCorner.Height;
                hw.Y = bottomCorner.Y;
                hw.DrawFont = new Font("Arial", horizontalSize);
                hw.TextBrush = new SolidBrush(c);
                hw.MarkCenter = true;
                horizontalPosition += horizontal;
            }
        }
        
        /// <summary>
        /// Re-read on every layout, so a skin change followed by redraw picks up the new colour.
        /// </summary>
        Color gettextColour() {
            return CommonSkins.GetSkin(LookAndFeel).Colors.GetColor(DevExpress.Skins.CommonColors.WindowText);
        }        
        
        /// <summary>
        /// The hour bar: bottom VerticalPercent of the height, to the right of the day column. At
        /// 692x204 it is x 86.5, y 179.52, width 605.5, height 24.48.
        /// </summary>
        RectangleF position_horizontal_labels() {
            RectangleF r = new RectangleF(0, 0, 0, 0);
            
            r.X = Width * HorizontalPercent;
            r.Width = Width - r.X;
            r.Height = Height * VerticalPercent;
            r.Y = Height - r.Height;
            return r;
        }
        
        /// <summary>
        /// The day column: HorizontalPercent of the width, from the top down to the hour bar.
        /// </summary>
        RectangleF position_vertical_labels() {
            return new RectangleF(0, 0, 0, 0) {
                X = 0,
                Width = Width * HorizontalPercent,
                Height = Height - Height * VerticalPercent, 
                Y = 0};
        }
        
        /// <summary>
        /// Returns 40% of the height. Without the offset, it returns the smaller of that and 80% of
        /// the width per character. For an hour cell 25.23 wide and 24.48 high with "23", this is
        /// min(9.79, 10.09) = 9.79. Results at or below zero become 1.
        /// </summary>
        private float get_longest_string_letter(float width, float height, bool withOffset, float count) {
            float ret = 0;
            float h = height;
            
            float lengths = width / count; 
            // constant here is how much we allow to be passed down between the letters and the edge
            ret = h - (h*.6F);
            if (withOffset == false) {
                lengths = lengths - (lengths*.20F);
                if (lengths < ret)
                    ret = lengths;
            }
            
            if (ret <= 0)
                ret = 1;
            
            return ret;
        }
        
        /// <summary>
        /// Labels are laid out first and then blocks, and the full control is invalidated because
        /// every position depends on Width and Height.
        /// </summary>
        void redraw() {
            init_drawing_classes();
            InitialiseBlockPositions();
            Invalidate();
            
        }
        
        /// <summary>
        /// Blocks are drawn last, so they sit over the labels. Each element uses the bounds set by
        /// the last layout.
        /// </summary>
        private void paintIt(object sender, PaintEventArgs e) {
            Graphics g = e.Graphics;
            
            foreach (LabelElement2 wl in dayLabels) {
                wl.Draw(g);
            }
            foreach (LabelElement2 wl in hourLabels) {
                wl.Draw(g);
            }
            foreach (BlockElement cl in blocks) {
                cl.Draw(g);
            }
        }
        
        void ControlBackColorChanged(object sender, EventArgs e) {
            redraw();
        }
        

        
        private void Resizing(object sender, EventArgs e) {
            redraw();
        }
        
        /// <summary>
        /// The click position is hit-tested against blocks in list order. The first match wins, so
        /// where periods overlap, the one earlier in DataSource is reported. Other mouse buttons
        /// are ignored.
        /// </summary>
        void ControlClick(object sender, EventArgs e) {
            // Find Which one we are over
            MouseEventArgs me = e as MouseEventArgs;
            if (me.Button == MouseButtons.Left) {
                Point click = new Point(me.X, me.Y);
                foreach (BlockElement cl in blocks) {
                    if (cl.ContainsPoint(click)) {
                        onItemSelect(cl.ItemNumber);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Releases the designer container when disposing from code, then lets the base control
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "ctlTimePeriodDisplay";
            Size = new Size(692, 204);
            BackColorChanged += new EventHandler(ControlBackColorChanged);
            Click += new EventHandler(ControlClick);
            Paint += new PaintEventHandler(paintIt);
            Resize += new EventHandler(Resizing);
            ResumeLayout(false);
        }

        ///////////////
        // Classes 
        ///////////////
        
        // The Base Block used to construct patterns.
        class DisplayElement {
            /// <summary>
            /// Protected so subclasses can pass the exact rectangle to the drawing calls. The X, Y,
            /// Width and Height properties write straight into it.
            /// </summary>
            protected RectangleF bounds;
            
            bool drawBoarder;
            Color borderColor;

            /// <summary>
            /// The rectangle is copied field by field. The border colour starts as opaque black
            /// until layout sets the skin colour on blocks.
            /// </summary>
            public DisplayElement(RectangleF r, bool drawBoarder) {

                bounds = new RectangleF(r.X, r.Y, r.Width, r.Height);

              
                DrawBoarder = drawBoarder;

                BorderColor = Color.FromArgb(255, 0, 0, 0);
            }
            
            public float X {
                get{ return bounds.X; }
                set{ bounds.X = value; }
            }
            
            public float Y {
                get{ return bounds.Y; }
                set{ bounds.Y = value; }
            }
            
            public float Width {
                get{ return bounds.Width; }
                set{ bounds.Width = value; }
            }
            
            public float Height {
                get{ return bounds.Height; }
                set{ bounds.Height = value; }
            }

            public bool DrawBoarder {
                get { return drawBoarder; }
                set { drawBoarder = value; }
            }

            public Color BorderColor {
                get { return borderColor; }
                set { borderColor = value; }
            }

            /// <summary>
            /// RectangleF.Contains includes the left and top edges and excludes the right and
            /// bottom, so a click on a shared edge between adjacent blocks matches only one.
            /// </summary>
            public bool ContainsPoint(Point point) {
                return bounds.Contains(point);
            }

            /// <summary>
            /// The base draws nothing; labels and blocks override this.
            /// </summary>
            public virtual void Draw(Graphics g) {
            }
        }

        // Class to manage drawing of the days column and header on the other axis.
        class LabelElement2 : DisplayElement {
            
            
            string text;
            Font drawFont;
            Brush textBrush;
            bool markCenter;
            int longestTextLength;

            StringAlignment alignment = StringAlignment.Center;

            /// <summary>
            /// The starting font size comes from the placeholder height. With height 10, 10 - 14.5
            /// is negative, so the size starts at 1 until layout assigns a real font.
            /// </summary>
            public LabelElement2 (string s, RectangleF r, Color c) : base(r, false) {
                Text = s;
                DrawFont = new Font("Arial", get_longest_string_letter());
                TextBrush = new SolidBrush(c);
                MarkCenter = false;
            }
                
            string Text {
                get { return text; }
                set { text = value; }
            }

            public Font DrawFont {
                get { return drawFont; }
                set { drawFont = value; }
            }

            public Brush TextBrush {
                get { return textBrush; }
                set { textBrush = value; }
            }

            /// <summary>
            /// Counts characters, not pixels; the layout uses it as a proxy for width.
            /// </summary>
            public float GetTextLength() {
                return Text.Length;
            }

            public bool MarkCenter {
                get { return markCenter; }
                set { markCenter = value; }
            }

            public StringAlignment Alignment {
                get { return alignment; }
                set { alignment = value; }
            }

            /// <summary>
            /// The number of 'W' characters used as the measuring string, so labels sharing this
            /// value scale to the same size regardless of their own text.
            /// </summary>
            public int LongestTextLength {
                get { return longestTextLength; }
                set { longestTextLength = value; }
            }

            /// <summary>
            /// Text is centred vertically, aligned horizontally per Alignment, kept on one line,
            /// and trimmed by character when it does not fit the bounds.
            /// </summary>
            public override void Draw(Graphics g) {

                // Get the Text 
                StringFormat stringFormat = new StringFormat(StringFormatFlags.NoWrap);
                stringFormat.Alignment = Alignment;
                stringFormat.LineAlignment = StringAlignment.Center;
                stringFormat.Trimming = StringTrimming.Character;

                g.DrawString(Text, override_font_size(g, DrawFont), TextBrush, bounds, stringFormat);
                if (DrawBoarder) {
                    g.DrawRectangle(new Pen(BorderColor), new Rectangle((int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height));
                }
                // Hour labels draw a 1-pixel tick at their top centre, marking the exact hour
                // boundary on the block area's lower edge.
                if (MarkCenter && bounds.Height > 3) {
                    int centerX = (int)(bounds.X + bounds.Width / 2);
                    g.DrawLine(new Pen(BorderColor), new Point(centerX, (int)bounds.Y), new Point(centerX, (int)bounds.Y + 1));
                }
            }

            /// <summary>
            /// The font is scaled so a run of LongestTextLength 'W' characters fits the bounds. For
            /// example, if "WW" measures 30 by 15 in a 25 by 24 cell, the factors are 1.6 and 0.83,
            /// so the font shrinks to 0.83 of its size.
            /// </summary>
            Font override_font_size(Graphics g, Font f) {
                SizeF s = g.MeasureString(new string('W', LongestTextLength), f);

                float percentageH = Height / s.Height;

                // Take from the width as well, dont let the text go off the drawing area.
                float percentageW = Width / s.Width;

                float percentage;
                if (percentageH < percentageW) {
                    percentage = percentageH;
                }
                else
                    percentage = percentageW;

                float newSize = f.Size * percentage;
                return new Font(f.FontFamily, newSize);
            }

            /// <summary>
            /// Height minus 14.5, floored at 1. The starting 7.0 is always overwritten.
            /// </summary>
            private float get_longest_string_letter() {
                float ret = 7.0F;

                ret = Height - 14.5F;

                if (ret <= 0)
                    ret = 1;

                return ret;
            }
        }
        
        // this is a colored block that represents allowable access, the colour and the selecting 
        class BlockElement : DisplayElement {
            
            Brush blockBrush;
            Color blockColor;
            TimeSpan start;
            TimeSpan end;
            WeekDay whichDay;
            int itemNumber;

            /// <summary>
            /// The 1x1 rectangle is a placeholder: real coordinates come from
            /// InitialiseBlockPositions, which must run before the block is drawn or hit-tested.
            /// </summary>
            public BlockElement(TimeSpan start, TimeSpan end, WeekDay which, Color colour, int item) : base(new RectangleF(1,1,1,1), false) {
                BlockColor = colour;
                BlockBrush = new SolidBrush(colour);
                DrawBoarder = false;
                Start = start;
                End = end;
                WhichDay = which;
                ItemNumber = item;
            }

            Brush BlockBrush {
                get { return blockBrush; }
                set { blockBrush = value; }
            }

            Color BlockColor {
                get { return blockColor; }
                set { blockColor = value; }
            }

            public TimeSpan Start {
                get { return start; }
                set { start = value; }
            }

            public TimeSpan End {
                get { return end; }
                set { end = value; }
            }

            public WeekDay WhichDay {
                get { return whichDay; }
                set { whichDay = value; }
            }            

            public int ItemNumber {
                get { return itemNumber; }
                set { itemNumber = value; }
            }

            /// <summary>
            /// The fill uses the exact float bounds. The border is drawn on the truncated integer
            /// rectangle, so it can sit up to a pixel off the fill edge.
            /// </summary>
            public override void Draw(Graphics g) {
                
                // Draw the Block
                g.FillRectangle(BlockBrush, bounds);
                if (DrawBoarder) {
                    g.DrawRectangle(new Pen(BorderColor), new Rectangle((int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height));
                }
            }
        }
        
        // Manage the routing of messages
        public class ItemEventArgs : EventArgs {

            int item;

            /// <summary>
            /// Carries the DataSource index of the clicked block. ItemSelected is declared as a
            /// plain EventHandler, so subscribers cast the arguments to this type to read it.
            /// </summary>
            public ItemEventArgs(int item) {
                Item = item;
            }

            public int Item {
                get { return item; }
                set { item = value; }
            }
        }

        /// <summary>
        /// Monday to Sunday map to 0 to 6, the row index of the block grid.
        /// </summary>
        private enum WeekDay {
            Monday = 0,
            Tuesday = 1,
            Wednesday = 2,
            Thursday = 3,
            Friday = 4,
            Saturday = 5,
            Sunday = 6,
            Undefined = 7,
        }
    }
}
