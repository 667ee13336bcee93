namespace App.Schematics
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using IXLAVO.Util.Translation;

	/// <summary>
	/// Creates a line or a rectangle
	/// </summary>
	public class SimpleLine : System.Windows.Forms.UserControl
	{
		private SimpleLine.LineMode style;
		private bool AutoPosition;
		private bool _UseGradient;
		private Color _BackColor = Color.Black;
		private System.ComponentModel.Container components = null;
		private Color _StartColor = Color.Transparent;

		private int _Thickness = 1;

		private Color _EndColor = Color.Transparent;

		private SimpleLine.GradientDirection _Gradient = SimpleLine.GradientDirection.Horizontal;

		public SimpleLine()
		{
			//  This call is required by the Windows.Forms Designer.

			InitializeComponent();

			Redraw();
		}

		public event System.Windows.Forms.PaintEventHandler Painted;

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

	#region "properties"		

		/// <summary>
		/// The direction of the gradient used for a box
		/// </summary>
		[IRCategoryAttribute("Custom")]
        public SimpleLine.GradientDirection Gradient
		{
			get
			{
				return _Gradient;
			}
			set
			{
				_Gradient = value;

				Redraw();
			}
		}

		[IRCategoryAttribute("Custom")]
        public bool StretchToParent
		{
			get
			{
				return AutoPosition;
			}
			set
			{
				AutoPosition = value;

				Redraw();
			}
		}

		[IRCategoryAttribute("Custom")]
        public bool UseGradient
		{
			get
			{
				return _UseGradient;
			}
			set
			{
				_UseGradient = value;

				Redraw();
			}
		}

		/// <summary>
		/// The first point that makes up the gradient
		/// </summary>
		[IRCategoryAttribute("Custom")]
        public Color StartColor
		{
			get
			{
				return _StartColor;
			}
			set
			{
				_StartColor = value;

				Redraw();
			}
		}

		/// <summary>
		/// The second point that makes up the gradient
		/// </summary>
		[IRCategoryAttribute("Custom")]
        public Color EndColor
		{
			get
			{
				return _EndColor;
			}
			set
			{
				_EndColor = value;

				Redraw();
			}
		}

		/// <summary>
		///   get or set the color of the line
		/// </summary>
		[IRCategoryAttribute("Custom")]
        public Color LineColor
		{
			get
			{
				if (_BackColor == Color.Transparent)
				{
					// A transparent line colour is replaced by the parent's back colour the first
					// time it is read, and it keeps that value after that; this needs Parent to be
					// set.
					_BackColor = Parent.BackColor;
				}

				return _BackColor;
			}

			set
			{
				_BackColor = value;

				Redraw();
			}
		}

		/// <summary>
		///   get or set the Thickness control
		/// </summary>
		[IRCategoryAttribute("Custom")]
        public int LineWidth
		{
			get
			{
				return _Thickness;
			}
			set
			{
				_Thickness = value;

				Redraw();
			}
		}

		
		/// <summary>
		///   get or set the kind of line drawn
		/// </summary>
		[IRCategoryAttribute("Custom")]
        public SimpleLine.LineMode LineKind
		{
			get
			{
				return style;
			}
			set
			{
				style = value;

				// Each mode change makes sure the control is larger than LineWidth along the drawn
				// axis; otherwise it resets that dimension to 50 pixels so the new shape can be
				// seen.
				if (value == LineMode.Vertical &&
					Height <= LineWidth)
				{
					this.Height = 50;
					this.Width = LineWidth;
				}

				if (value == LineMode.Horizontal &&
					Width <= LineWidth)
				{
					this.Width = 50;
					this.Height = LineWidth;
				}

				if (value == LineMode.Box)
				{
					if (Width <= LineWidth  || 
						Height <= LineWidth)
					{
						this.Height = 50;
						this.Width = 50;
					}
				}

				Redraw();
			}
		}
	#endregion

		protected override void InitLayout()
		{
			Redraw();
		}

		public void Redraw() 
		{
			// Without a parent there is no back colour to clear to or size to stretch to, so
			// nothing is drawn until the control is parented; InitLayout calls Redraw again at
			// that point.
			if (Parent == null)
			{
				return;
			}

			//  normal behaviour is horizontal line
			if (LineKind == LineMode.None)
			{
				style = LineMode.Horizontal;
				_Thickness = 1;

				// With LineMode.None the control turns itself into a one-pixel horizontal line
				// centred across the parent; style and _Thickness are set on the fields so no
				// setter calls Redraw again.
				Left = Parent.Width / 2 - Width / 2;
				Top = Parent.Height / 2;
			}

			// Drawing goes straight to a Graphics from CreateGraphics rather than the
			// PaintEventArgs, so anything drawn here is lost on the next repaint until Redraw runs
			// again.
			Graphics g = CreateGraphics();
			
			//  delete everything made and boot it up
			
			g.Clear(Parent.BackColor);

			Pen P;

			if (LineKind == LineMode.Vertical ||
				LineKind == LineMode.Horizontal)
			{
				// Lines use a pen twice as wide as LineWidth because the line is drawn along the
				// control's edge at 0, so about half the stroke falls outside the client area and
				// is clipped.
				P = new Pen(LineColor, (float)(LineWidth * 2));
			}
			else
			{
				P = new Pen(LineColor, (float)LineWidth);
			}

			Point start = new Point(0, 0);
			Point end;

			if (LineKind == LineMode.Horizontal)
			{
				if (StretchToParent)
				{
					Left = 0;
					Width = Parent.ClientRectangle.Width;
				}

				// The control height follows LineWidth and is never less than 1, so a width of 0
				// still leaves a one-pixel control.
				Height = LineWidth;

				if (Height < 1)
				{
					Height = 1;
				}

				end = new Point(Width, 0);

				if (!(UseGradient))
				{
					//  no gradient
					g.DrawLine(P, start, end);
				}
				else
				{
					//  draw a gradient line horizontal
					Rectangle rect = new Rectangle(new Point(0, 0), new Size(ClientRectangle.Width, LineWidth));

					// Assigning StartColor goes through the setter, which calls Redraw again from
					// inside Redraw; after that the colour is no longer Transparent, so the
					// recursion stops after one level.
					if (StartColor == Color.Transparent)
					{
						StartColor = Parent.BackColor;
					}

					LinearGradientBrush br = new LinearGradientBrush(rect, StartColor, EndColor, 0.0F, false);

					g.FillRectangle(br, 0, 0, Width, LineWidth);
				}
			}
			else if (LineKind == LineMode.Vertical)
			{
				if (StretchToParent)
				{
					Top = 0;
					Height = Parent.Height;
				}
				
				Width = LineWidth;

				if (Width < 1)
				{
					Width = 1;
				}

				end = new Point(0, Height);

				if (!(UseGradient))
				{
					//  no gradient vertical
					g.DrawLine(P, start, end);
				}
				else
				{
					//  gradient vertical
					Rectangle rect = new Rectangle(new Point(0, 0), new Size(LineWidth, Height));

					if (StartColor == Color.Transparent)
					{
						StartColor = Parent.BackColor;
					}

					LinearGradientBrush br = new LinearGradientBrush(rect, StartColor, EndColor, 90.0F, false);

					g.FillRectangle(br, 0, 0, LineWidth, Height);
				}
			}
			else if (LineKind == LineMode.Box)
			{
				if (StretchToParent)
				{
					Top = 0;
					Left = 0;
					Width = Parent.Width;
					Height = Parent.Height;
				}

				Rectangle rect = new Rectangle(new Point(0, 0), new Size(Width, Height));

				if (StartColor == Color.Transparent)
				{
					StartColor = Parent.BackColor;
				}

				//  we have a problem. if the thickness is an ODD number and it isnt 1
				//  then the box is going to start in the wrog place! if it's even it wil 
				//  draw in the right place. so we need to know if it's odd, and move 
				//  it back half way
				//
				//  so we can move the start of the rect back half way.
				//  we can tell if its odd by a few ways,
				//  note: 2, 4, 6, 8 are all divisible by 2 with no remainder
				//  3, 5, 7, 9 have remainders.
				//  if the thickness is an odd number we add one to the size of the rec

				if (UseGradient)
				{
					//  gradient
					int tempT;

					if (Gradient == GradientDirection.Horizontal)
					{
						tempT = 0;
					}
					else
					{
						tempT = 90;
					}

					LinearGradientBrush br = new LinearGradientBrush(rect, StartColor, EndColor, (float)tempT, false);

					//  make the box smaller so it all draws
					g.FillRectangle(br, 0, 0, Width - LineWidth, Height - LineWidth);
				}
				else
				{
					//  solid
					SolidBrush s = new SolidBrush(StartColor);

					//  make the box smaller so it all draws
					g.FillRectangle(s, 0, 0, Width - LineWidth, Height - LineWidth);
				}

				//  we have to calculate the cut

				decimal remainder = decimal.Remainder(LineWidth, 2);

				// An odd LineWidth other than 1 adds one pixel back to the outline size; for
				// example, width 3 gives result 1, while widths 1 and 4 give 0.
				int result = 0;

				if ((remainder != 0) && (LineWidth != 1))
				{
					result = 1;
				}

				//  we offset the box down so it all prints on screen
				rect.Offset(LineWidth / 2, LineWidth / 2);

				//  resize it
				rect.Height = rect.Height - LineWidth + result - 1;
				// For example, a 50x50 box with LineWidth 4 is offset to (2,2) and sized 45x45;
				// with LineWidth 3 it is offset to (1,1) and sized 47x47.
				rect.Width = rect.Width - LineWidth + result - 1;

				// A zero LineWidth leaves only the fill; the outline is skipped.
				if (LineWidth > 0)
				{
					g.DrawRectangle(P, rect);
				}
			}

			g.Dispose();
		}

		
		/// <summary>
		/// repaint the thing.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Painting goes through OnResize, so every paint runs Redraw and then raises Resize
			// for listeners before Painted fires.
			OnResize(EventArgs.Empty);

			if (Painted != null)
			{
				Painted(this, e);
			}
		}

		/// <summary>
		/// reszie it, repaint
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			Redraw();

			base.OnResize(e);
		}

		/// <summary>
		/// winform desginer
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// simpleLine
			// 
			this.Name = "simpleLine";
			this.Size = new System.Drawing.Size(96, 32);
		}

		public enum LineMode
		{
			None = 0,
			Vertical = 1,
			Horizontal = 2,
			Box = 3,
		}

		public enum GradientDirection
		{			
			/// <summary>
			/// The values start at 1, so a default(GradientDirection) of 0 matches neither member,
			/// and the box then uses the 90-degree branch.
			/// </summary>
			Horizontal = 1,			
			Vertical = 2,
		}
	}
	
}
