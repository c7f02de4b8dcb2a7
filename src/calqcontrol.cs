/*
 * Keystrokes arrive at CalqPanel, which either handles the panel's own lock and hide keys or
 * passes them on to Calqulator, then repaints a translucent rounded panel into a bitmap that it
 * gives to the owning form. Calqulator holds the current expression, an optional memory value and
 * a History of past calculations. For each character it decides whether to continue from a browsed
 * history entry, calculate, use memory or edit the expression. History keeps up to 100 expressions
 * and a cursor that is -1 whenever the user is not browsing. The display only changes through
 * Redraw, so every state-changing public call on the panel ends by repainting.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Collections;

namespace Velrozo.Calq
{
	// Control that contains the calqulator panel
	public class CalqPanel
	{	
		/// <summary>
		/// Replaced by a new bitmap on every Redraw and passed to the form through SetBitmap;
		/// GetBitmap returns the latest one.
		/// </summary>
		private Bitmap bitmap;
		private CalqForm parent;
		private int x, y, width, height;
		private Calqulator calq;
		private DateTime lastActivity;
		/// <summary>
		/// Toggled by the lock key and cleared by both InitiateTyping and AgeActivity; read through
		/// Locked.
		/// </summary>
		private bool _lock = false;
		/// <summary>
		/// Set by the hide key through AgeActivity and cleared only by InitiateTyping; read through
		/// Escaped.
		/// </summary>
		private bool escape = false;
		// For performance
		private bool redraw = false;
		
		/// <summary>
		/// The panel starts at the origin and is drawn once here, so a bitmap exists and the form
		/// has one before any key arrives.
		/// </summary>
		public CalqPanel(CalqForm form, int w, int h)
		{
			x = 0;
			y = 0;
			width = w;
			height = h;
			parent = form;
			calq = new Calqulator();
			lastActivity = DateTime.Now;
			Redraw();
		}

		/// <summary>
		/// The outline is traced clockwise from the top edge. Each arc gets radius as its box width
		/// and height, so a corner's curve spans radius pixels. With radius 40, the straight edges
		/// stop 40 pixels short of each corner, and the arcs sit in 40x40 boxes that join them.
		/// </summary>
		private GraphicsPath GetGraphicsPath(int x, int y, int width, int height, int radius)
		{
			GraphicsPath gp = new GraphicsPath();

			gp.AddLine(x+radius, y, x+width-radius, y);
			gp.AddArc(x+width-radius, y,  radius, radius, 270, 90);
			gp.AddLine(x+width, y+radius, x+width, y+height-radius);
			gp.AddArc(x+width-radius, y+height-radius, radius, radius, 0, 90);
			gp.AddLine(x+width-radius, y+height, x+radius, y+height);
			gp.AddArc(x, y+height-radius, radius, radius, 90, 90);
			gp.AddLine(x, y+height-radius, x, y+radius);
			gp.AddArc( x, y, radius, radius, 180, 90);
			gp.CloseFigure();
			return gp;
		}

		private void DrawRoundRect(Graphics g, Pen p, int x, int y, int width, int height, int radius)
		{
			GraphicsPath gp = GetGraphicsPath(x,y,width,height,radius);
			g.DrawPath(p, gp);
			gp.Dispose();
		}

		private void FillRoundRect(Graphics g, Brush b, int x, int y, int width, int height, int radius)
		{
			GraphicsPath gp = GetGraphicsPath(x,y,width,height,radius);
			g.FillPath(b, gp);
			gp.Dispose();
		}

		/// <summary>
		/// The text is right-aligned inside the full panel rectangle. It is measured at 44pt, and
		/// if that is wider than 450 pixels it is drawn at 24pt with a larger top offset instead.
		/// </summary>
		private void DrawStringRight(Graphics g)
		{
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Far;
			g.TextRenderingHint = TextRenderingHint.AntiAlias;

			SizeF drawStringLength = g.MeasureString(calq.StringValue,
													 new Font("Arial", 44));
			// Make the text shrink when the number gets to large
			if (drawStringLength.Width > 450)
			{
				g.DrawString(
					calq.StringValue,
					new Font("Arial", 24),
					new SolidBrush(Color.White),
					new Rectangle(x, y + 16, width, height),
					sf);
			}
			else
			{
				g.DrawString(
					calq.StringValue,
					new Font("Arial", 44),
					new SolidBrush(Color.White),
					new Rectangle(x, y + 3, width, height),
					sf);
			}

		}
		private void DrawCalq(Graphics g)
		{
			g.TextRenderingHint = TextRenderingHint.AntiAlias;
			g.DrawString(
				"Calq v1.3.1",
				new Font("Arial", 8, FontStyle.Bold),
				new SolidBrush(Color.White),
				new Rectangle(24, 58, 70, 16));
		}
		private void DrawPreferences(Graphics g)
		{
			g.TextRenderingHint = TextRenderingHint.AntiAlias;
			g.DrawString(
				"Preferences",
				new Font("Arial", 8, FontStyle.Bold),
				new SolidBrush(Color.White),
				new Rectangle(392, 58, 68, 16));
		}
		private void DrawMemory(Graphics g)
		{
			// The M marker appears only while the calculator holds a stored memory value.
			if (calq.MemoryFilled)
			{
				g.TextRenderingHint = TextRenderingHint.AntiAlias;
				g.DrawString(
					"M",
					new Font("Arial", 8, FontStyle.Bold),
					new SolidBrush(Color.White),
					new Rectangle(448, 1, 10, 16));
			}
		}
		// Redraw the calculator
		private void Redraw()
		{
			// The background is filled first and the text is drawn over it. The panel opacity
			// comes from Prefs.Transparency as the alpha of the gray fill.
			bitmap = new Bitmap(width, height);
			Graphics canvas = Graphics.FromImage(bitmap);
			Brush background = new SolidBrush(Color.FromArgb(CalqForm.Prefs.Transparency, Color.Gray));
			FillRoundRect(canvas,
						  background,
						  x, y, width, height, 40);
			background.Dispose();
			// Draw values
			DrawStringRight(canvas);
			DrawCalq(canvas);
			DrawPreferences(canvas);
			DrawMemory(canvas);
           
			canvas.Dispose();

			// The bitmap is handed over only after the canvas is disposed, so the form receives a
			// finished image.
			parent.SetBitmap(bitmap);
		}
		// Kick-off calq session
		public void InitiateTyping()
		{
			// Starts a session unlocked and not escaped, with the activity timer reset.
			_lock = false;
			escape = false;
			SenseActivity();
		}	
		// Clear is not handled as keystroke
		public void Clear()
		{
			calq.Clear();
			Redraw();
		}	
		// Add a character to the current expression...
		public void AddCharacter(char ch)
		{
			// The flag is reset so that only keys that changed something trigger a repaint; the
			// hide key leaves it false.
			redraw = false;
			this.AddSingleCharacter(ch);
			if (redraw)
				this.Redraw();
		}	
		public void AddCharacters(string str)
		{
			redraw = false;
			// Every character is processed first and the panel repaints once at the end, not once
			// per character.
			for (int i = 0; i < str.Length; i++)
			{
				this.AddSingleCharacter(str[i]);
			}
			if (redraw)
				this.Redraw();
		}
		/// <summary>
		/// The whole string is compared against the preference keys, with no upper-casing, unlike
		/// AddSingleCharacter.
		/// </summary>
		public void AddSpecialCharacter(string ch)
		{
            // Process special characters
			if (ch == CalqForm.Prefs.LockKey)
			{
				SwapLock();
				SenseActivity();
				redraw = true;
			}
			else if (ch == CalqForm.Prefs.HideKey)
			{
				// Hiding does not refresh lastActivity; it only clears the lock and sets the
				// escape flag.
				AgeActivity();
			}
			else
			{
				this.calq.AddSpecialCharacter(
					ch);
				SenseActivity();
				redraw = true;
			}
			
			if (redraw)
				this.Redraw();
		}
		private void AddSingleCharacter(char ch)
		{
			// Process special characters
			string chUpper = ch.ToString().ToUpper();
			// Upper-casing lets the lock and hide keys match in either case.
			if (chUpper == CalqForm.Prefs.LockKey)
			{
				SwapLock();
				SenseActivity();
				redraw = true;
			}
			else if (chUpper == CalqForm.Prefs.HideKey)
			{
				this.AgeActivity();
			}
			else
			{
				this.calq.AddCharacter(
					ch);
				this.SenseActivity();
				redraw = true;
			}
		}
		public void SenseActivity()
		{
			this.lastActivity = DateTime.Now;
		}
		public void AgeActivity()
		{
			_lock = false;
			escape = true;
		}
		private void SwapLock()
		{
			_lock = !_lock;
		}

		public bool Locked
		{
			get
			{
				return _lock;
			}
		}
		public bool Escaped
		{
			get
			{
				return escape;
			}
		}
		/// <summary>
		/// Measured from the last SenseActivity call. A key pressed 3.5 seconds ago gives 3.5.
		/// </summary>
		public double SecondsSinceLastActivity
		{
			get
			{
				return (DateTime.Now - lastActivity).TotalSeconds;
			}
		}		
		public Bitmap GetBitmap()
		{
			return bitmap;
		}
		public string StringValue
		{
			get
			{
				return calq.StringValue;
			}
		}
		public string LastCalculation
		{
			get
			{
				return calq.LastCalculation;
			}
		}
		public void HistoryUp()
		{
			calq.HistoryUp();
			Redraw();
		}
		public void HistoryDown()
		{
			calq.HistoryDown();
			Redraw();
		}
		
	}	

	// Core class to represent the calqulation
	public class Calqulator
	{	
		private Expressions.Expression expression;
		private History history;
		/// <summary>
		/// Null means memory is empty; only plain NumberExpression values are ever stored here.
		/// </summary>
		private Expressions.NumberExpression memory = null;
		private string lastCalculation;
		
		public Calqulator()
		{
			expression = new Expressions.NumberExpression();
			history = new History();
		}
		
		public void Clear()
		{
			expression = new Expressions.NumberExpression();
			history.Deactivate();
		}
		public bool MemoryFilled
		{
			get
			{
				return (memory != null);
			}
		}

		public void AddSpecialCharacter(string ch)
		{
            // Process special characters
			if (ch == CalqForm.Prefs.ClearKey)
			{
				this.Clear();
			}
		}

		// Add a character to the current expression...
		public void AddCharacter(char ch)
		{
			// Create temporary NumberExpression to check types...
			Expressions.NumberExpression types = new Expressions.NumberExpression();

			// chUpper is used for the preference-key comparisons, while the raw ch goes to the
			// expression.
			string chUpper = ch.ToString().ToUpper();
			// If history was active and the user adds an operator
			// put that operator at the end of previous calculation.
			// If he adds digits, start with a fresh expression.
			if (history.Active)
			{
				// Backspace while browsing history is ignored, and the history entry stays on
				// screen.
				if (ch == '\b')
				{
					return;
				}
				// On digits remove active calculation
				else if (ch >= '0' && ch <= '9')
				{
					// A digit drops the browsed entry and starts a new number from that digit.
					expression = types.AddCharacter(ch);
					history.Deactivate();
					return;
				}
				// On operator take active calculation to continue with
				else
				{
					// The entry is cloned so that editing does not change the expression stored in
					// history.
					expression = (Expressions.Expression)history.Expression.Clone();
					history.Deactivate();
				}
			}
			
			// Process special characters
			if (ch == '\r' ||			// enter
				ch == (char)0x03 ||		// ctrl-c
				ch == '=')
			{
				this.Calculate();
			}
			else if (chUpper == CalqForm.Prefs.ClearKey)
			{
				this.Clear();
			}
			else if (chUpper == CalqForm.Prefs.GetMemoryKey &&
					memory != null)
			{
				// The value is cloned so that later edits leave the memory untouched.
				expression = (Expressions.Expression)memory.Clone();
			}
			else if (chUpper == CalqForm.Prefs.StoreMemoryKey &&
					expression.GetType() == types.GetType())
			{
				memory = (Expressions.NumberExpression)expression.Clone();
			}
			else if (chUpper == CalqForm.Prefs.ClearMemoryKey)
			{
				memory = null;
			}
			else
			{
				// AddCharacter returns the expression to continue with, which may be a different
				// object, so the field is reassigned.
				expression = expression.AddCharacter(ch);
				// If a bracket was added, we should immediately calculate...
				if (ch == ')' &&
					CalqForm.Prefs.CalculateImmediately &&
					expression.DeeperBracket)
				{
					// A closing bracket calculates at once only when the preference is on and
					// DeeperBracket holds.
					this.Calculate();
				}
			}
		}
		
		// Repesent the calculation
		public string StringValue
		{
			get
			{
				if (history.Active)
				{
					return history.StringValue;
				}
				return expression.StringValue;
			}
		}
		public string LastCalculation
		{
			get
			{
				return lastCalculation;
			}
		}

		// Calculate the complete expression
		public void Calculate()
		{
			// Create temporary NumberExpression to check types...
			Expressions.NumberExpression types = new Expressions.NumberExpression();

			// A plain NumberExpression, such as a result just produced, is never recalculated, so
			// pressing = twice adds nothing. Otherwise the expression and then its locked result
			// are both added, so for 2+3 the history gains the expression and then the number 5.
			if (expression.CanCalculate &&
				expression.GetType() != types.GetType())
			{
				// Disable repetition of same equal sign
				history.AddExpression(expression);
				types.DoubleValue = expression.DoubleValue;
				types.Lock();
				// Built from the expression text, " = " and the result text before the expression
				// is replaced.
				lastCalculation = expression.StringValue + " = " + types.StringValue;

				expression = types;
				history.AddExpression(expression);
			}
		}

		public void HistoryUp()
		{
			// If stepping back lands on the very object now shown (the result just added), it
			// steps back once more, so the first Up shows the expression itself.
			history.MoveBack();
			if (history.Expression == expression)
			{
				history.MoveBack();
			}
		}
		public void HistoryDown()
		{
			history.MoveForward();
		}

	}
	
	// Class that keeps track of previous calculations in current calq session
	public class History
	{	
		// Store expression objects
		private ArrayList items;
		/// <summary>
		/// -1 means not browsing; any other value is an index into items.
		/// </summary>
		private int currentItem;
		
		public History()
		{
			items = new ArrayList();
			currentItem = -1;
		}
		
		// Move backward in timeline
		public void MoveBack()
		{
			if (items.Count == 0 ||
				currentItem == 0)
			{
				return;
			}
			
			// Move to last if necessary
			if (currentItem == -1)
			{
				// From -1 the cursor jumps past the end and then decrements to the last item: with
				// 3 items, the first MoveBack gives 2.
				currentItem = items.Count;
			}
			currentItem--;
		}
		// Move forward in timeline
		public void MoveForward()
		{
			// Forward stops at the last item and does not leave browsing; only Deactivate or
			// AddExpression set the cursor back to -1.
			if (items.Count == 0 ||
				currentItem >= items.Count - 1 ||
				currentItem == -1)
			{
				return;
			}
			
			currentItem++;
		}
		// Deactivate viewing for history
		public void Deactivate()
		{
			currentItem = -1;
		}
		// History only active when currently viewing history
		public bool Active
		{
			get
			{
				if (currentItem == -1)
				{
					return false;
				}
				return true;
			}
		}
		public string StringValue
		{
			get
			{
				// Returns null when not browsing or when the cursor is out of range.
				if (currentItem == -1 ||
					currentItem >= items.Count)
				{
					return null;
				}
			
				Expressions.Expression expr = (Expressions.Expression)items[currentItem];
				return expr.StringValue;
			}
		}
		public Expressions.Expression Expression
		{
			get
			{
				if (currentItem == -1 ||
					currentItem >= items.Count)
				{
					return null;
				}
			
				return (Expressions.Expression)items[currentItem];
			}
		}
		public void AddExpression(Expressions.Expression expr)
		{
			items.Add(expr);
			// Store only 100 expressions to reduce memory usage
			if (items.Count > 100)
			{
				items.RemoveAt(0);
			}

			// Adding always ends browsing, so the next display shows the live expression.
			currentItem = -1;
		}
		
	}
}
