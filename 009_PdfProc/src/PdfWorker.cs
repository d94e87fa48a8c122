using System;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.Collections.Generic;
using System.Linq;

namespace PdfProc
{
	/// <summary>
	/// PDF worker.
	/// </summary>
	internal class PdfWorker
	{
		private double mPaddingInPt = 2;
		private double[] mAbsColumnSizes;

		/// <summary>
		/// Measured in points from the top of the content area, after the margin translation.
		/// </summary>
		XUnit mY; // Y offset on page, in the current page-transform. Sometimes must reset transform, when crossing page boundaries.
		PdfDocument mDocument; // current PDF document. Will have multiple pages.
		PdfPage mPage; // Current page. We can only draw on one page at a time.
		XGraphics mGraphics; // The graphics object for drawing from for the current page of the current document.
		bool mIsPageChanged; // If we have just swapped to a new page, this is set to true. False after the first row.
		int mPageCount; // Number of pages we have drawn on.

		#region Page layout.
		/// <summary>
		/// The top margin leaves room for the 56pt page header, which is drawn before the origin is
		/// translated.
		/// </summary>
		static XUnit mMarginTop = new XUnit(88);
		static XUnit mMarginBottom = new XUnit(42);
		static XUnit mMarginLeft = new XUnit(32);
		static XUnit mMarginRight = new XUnit(32);

		static XUnit mAvailableWidth;
		static XUnit mAvailableHeight;

		static XUnit HeaderRowHeight = new XUnit(20);
		static XUnit StandardRowHeight = new XUnit(18);
		#endregion

		#region Drawing elements.
		static XBrush mHeaderBackBrush = new XSolidBrush(XColor.FromArgb(255, 203, 203, 203));

		// Font and colour used for table.
		static XFont mTableFont = new XFont("Arial", 9.0, XFontStyleEx.Regular, new XPdfFontOptions(PdfFontEncoding.Unicode));

		// Font and colour used for Normal text
		static XFont mTextFont = new XFont("Arial", 14.0, XFontStyleEx.Regular, new XPdfFontOptions(PdfFontEncoding.Unicode));

		// Font and colour used for title text.
		static XFont mTitleFont = new XFont("Arial", 18.0, XFontStyleEx.Regular, new XPdfFontOptions(PdfFontEncoding.Unicode));

		// Pen and brush for image background colouring.
		static XBrush mImageBack = new XSolidBrush(XColor.FromArgb(255, 232, 232, 232));
		static XPen mImageStroke = XPens.Black;
		#endregion

		public string Title { get; set; }

		public string FileName { get; set; }

		public XImage Logo { get; set; }

		public XImage Screenshot { get; set; }

		public List<TableDesc> Tables { get; set; }

		public List<string> Texts { get; set; }

		CellDesc[][] mCells;

		/// <summary>
		/// A4 is 595 x 842 points, so the content area is 531 wide (595 - 32 - 32) and 712 high
		/// (842 - 88 - 42).
		/// </summary>
		static PdfWorker()
		{
			// Look up the size of an A4 page.
			var pageSize = PdfSharp.PageSizeConverter.ToSize(PdfSharp.PageSize.A4);
			// Work out the size of our page minus padding and margins.
			mAvailableWidth = pageSize.Width - mMarginLeft - mMarginRight;
			mAvailableHeight = pageSize.Height - mMarginTop - mMarginBottom;
		}

		public void Run()
		{
			CreatePdfRoutine(FileName);
		}

		/// <summary>
		/// Run the PDF creation routine.
		/// </summary>
		private void CreatePdfRoutine(string filePath)
		{
			mDocument = new PdfDocument();
			// ======= Document properties =======
			mDocument.Info.Author = "Doc Author";
			mDocument.Info.Creator = "Doc Creator";
			// ==================
			mPageCount = 0;

			// Create the first page.
			CursorMove(0);

			// Title block.
			CreateTitleBlock(mDocument);

			// Everything else.
			foreach (var table in Tables) {
				// Create a page.
				CreateTablePages(mDocument, table);
				// Move to another page if required.
				CursorMove(40);
			}

			// Earlier pages get their number from CursorMove when a new page is added; this
			// numbers the last page. A one-page document is left unnumbered.
			if (mPageCount > 1) {
				DrawPageNumber();
			}

			mDocument.Save(filePath);

			mDocument.Dispose();
			mDocument = null;
			mPage = null;
		}

		void CreateTitleBlock(PdfDocument doc)
		{
			string line1 = Texts.Count > 0 ? Texts[0] : "";
			string line2 = Texts.Count > 1 ? Texts[1] : "";
			string line3 = Texts.Count > 2 ? Texts[2] : "";


			// The first text line is drawn as a title strip 5pt taller than the title font.
			double height = mTitleFont.Height + 5;
			DrawWrappedString(mGraphics, XBrushes.Black, mTitleFont, line1, 
			                  new XRect(0, mY, mAvailableWidth, height),
			                  VerticalAlign.Center, HorizontalAlign.Left);
			CursorMove(height);

			// The screenshot box fills the right half of the width, with the height taken from the
			// image's aspect ratio. Example: a half width of 265.5 and an 800x600 image give
			// 199.1.
			double img_1_width = mAvailableWidth / 2;
			double img_1_max_width = img_1_width - 16;
			double img_1_height = img_1_width / ((double)Screenshot.PixelWidth / Screenshot.PixelHeight);
			// Adds an 8pt frame above and below the image.
			height = img_1_height + 16;

			mGraphics.DrawRectangle(mImageStroke, mImageBack, new XRect(img_1_width, mY, img_1_width, height));
			mGraphics.DrawImage(Screenshot, new XRect(img_1_width + 8, mY + 8, img_1_max_width, img_1_height));

			DrawWrappedString(mGraphics, XBrushes.Black, mTextFont, line2,
							  new XRect(0, mY, img_1_width, height),
							  VerticalAlign.Top, HorizontalAlign.Left);
			CursorMove(height);

			// The third text gets a fixed 90pt block; anything longer is clipped.
			height = 90;
			DrawWrappedString(mGraphics, XBrushes.Black, mTextFont, line3,
							  new XRect(0, mY, mAvailableWidth, height),
							  VerticalAlign.Top, HorizontalAlign.Left);
			CursorMove(height);
		}

		/// <summary>
		/// Creates the contents of the page.
		/// </summary>
		/// <param name="doc">Document.</param>
		void CreateTablePages(PdfDocument doc, TableDesc table)
		{
			var numColumns = table.Columns.Count;
			var numRows = table.Rows.Count;
			// The grid is indexed [row][column]; when two cells share a position, the one listed
			// later wins.
			mCells = new CellDesc[numRows][];
			for (int i = 0; i < numRows; ++i) {
				mCells[i] = new CellDesc[numColumns];
			}

			foreach (var cell in table.Cells) {
				mCells[cell.Row][cell.Column] = cell;
			}

			// Total header height, used only to keep the header together with the first body row.
			var headerHeight = table.Rows.Take(table.HeaderRowCount).Sum(r => r.Height);

			var starCount = table.Columns.Sum(c => c.Width);
			// Converts weights to points. Example: weights 1,2,1 over 531pt give 132.75, 265.5 and
			// 132.75.
			mAbsColumnSizes = table.Columns.Select(c => (c.Width * mAvailableWidth / starCount).Point).ToArray();

			// If the header and one standard row do not fit, start a new page so the header is
			// never left alone at the page bottom.
			if (!CursorCanFit(headerHeight + StandardRowHeight)) {
				CursorMove(headerHeight + StandardRowHeight);
			}
			// Starts at the first body row; the header rows are drawn inside DrawRows before that
			// row.
			DrawRows(table.HeaderRowCount, numRows, table);
		}

		void DrawRows(int startRow, int endRow, TableDesc table)
		{
			var spannedCells = new List<CellDesc>();
			// Row where the current page's part of the table began; spanned cells are clipped to
			// it.
			int lastPageStartRow = 0;

			for (int row = startRow; row < endRow; ++row) {
				bool isHeader = row < table.HeaderRowCount;
				var rowHight = table.Rows[row].Height;

				// If we have moved to a new page.
				if (!CursorCanFit(rowHight)) {
					// All tall cells now get drawn full-size, since we are forced to move to next page.
					foreach (var cell in spannedCells) {
						// A spanning cell that began on an earlier page is drawn only from the
						// first row on this page.
						int startRowForCell = Math.Max(cell.Row, lastPageStartRow);
						var rect = GetCellRect(startRowForCell, cell.Column, row - startRowForCell, cell.ColumnSpan, rowHight);
						// GetCellRect anchors at mY, the current row, so the rectangle is shifted
						// back up to its start row. Every covered row is assumed to have the
						// current row's height.
						rect.Y -= (row - startRowForCell) * rowHight;
						DrawCell(mGraphics, cell, rect);
					}
					CursorMove(rowHight);
				}

				// The header is drawn before the first body row and after each page change. The
				// nested call covers only header rows, so it never draws the header again.
				if (mIsPageChanged || lastPageStartRow == 0) {
					if (!isHeader) {
						DrawRows(0, table.HeaderRowCount, table);
						lastPageStartRow = row;
					}
				}

				// Draw the individual cells. If there is a rowspan, we need to aggregate them for speed later.
				for (var j = 0; j < mCells[row].Length; ++j) {
					var cell = mCells[row][j];
					if (cell == null) { continue; }

					// If row-span is more than ONE, we will have to do this cell again later, for all rows.
					// Otherwise we draw it right away, because we only need one row's height.
					if (cell.RowSpan > 1) {
						// Will have to draw this up to (cell.RowSpan) times due to row span.  Wait until we can do it in one go.
						spannedCells.Add(cell);
					}
					else {
						var rect = GetCellRect(cell.Row, cell.Column, cell.RowSpan, cell.ColumnSpan, rowHight);
						DrawCell(mGraphics, cell, rect);
					}
				}

				// If there are any entries in the spanned cells which end on this row, draw them now.
				// Since we know EXACTLY what their height will be.				
				foreach (var cell in spannedCells.Where(c => c.Row + c.RowSpan - 1 == row)) {
					int startRowForCell = Math.Max(cell.Row, lastPageStartRow);
					var rect = GetCellRect(startRowForCell, cell.Column, row - startRowForCell + 1, cell.ColumnSpan, rowHight);
					rect.Y -= (row - startRowForCell) * rowHight;
					DrawCell(mGraphics, cell, rect);
				}
				// Finished cells are removed so they are not drawn again at the next page break.
				spannedCells.RemoveAll(c => c.Row + c.RowSpan - 1 == row);

				// Move to next row ready for next itteration.
				CursorMove(rowHight);
			}
		}

		/// <summary>
		/// Draw header part of page.
		/// </summary>
		/// <param name="gfx">Gfx.</param>
		/// <param name="text">Text.</param>
		void DrawPageHeader(XGraphics gfx, string text)
		{
			var pageSize = gfx.PageSize;

			// Drawn in page coordinates, before the margin translation is applied.
			gfx.DrawRectangle(mHeaderBackBrush, new XRect(0, 0, pageSize.Width, 56));
			mGraphics.DrawImage(Logo, new XRect(12, 8, 146, 40));

			var textArea = new XRect(185, 0, pageSize.Width - 185, 56);
			DrawWrappedString(gfx, XBrushes.Black, mTitleFont, text, textArea, VerticalAlign.Center, HorizontalAlign.Left);
		}

		void DrawPageNumber()
		{
			// Placed just under the content area, inside the bottom margin, and right-aligned to
			// its right edge.
			DrawWrappedString(mGraphics, XBrushes.Black, mTextFont, mPageCount.ToString(),
				              new XRect(mAvailableWidth - 20, mAvailableHeight + 5, 20, 20),
							  VerticalAlign.Top, HorizontalAlign.Right);
		}

		/// <summary>
		/// Draw a cell.
		/// </summary>
		/// <param name="gfx">Gfx.</param>
		/// <param name="cell">Cell.</param>
		void DrawCell(XGraphics gfx, CellDesc cell, XRect rect)
		{
			var pen = XPens.Black;
			var backgroundBrush = cell.BackgroundColour.ToBrush();
			gfx.DrawRectangle(pen, backgroundBrush, rect);

			if (!string.IsNullOrEmpty(cell.Text)) {
				var textBrush = cell.TextColour.ToBrush();
				DrawWrappedString(gfx, textBrush, mTableFont, cell.Text, rect, cell.VerticalAlignment, cell.HorizontalAlignment);
			}
		}

		/// <summary>
		/// Draw a string as multiple lines if required.
		/// </summary>
		/// <param name="gfx">Gfx.</param>
		/// <param name="brush">Brush.</param>
		/// <param name="font">Font.</param>
		/// <param name="text">Text.</param>
		/// <param name="rect">Rect.</param>
		void DrawWrappedString(XGraphics gfx, XBrush brush, XFont font, string text, XRect rect, VerticalAlign vertical, HorizontalAlign horizontal)
		{
			// Empty text, or a rectangle no larger than the padding on both sides, draws nothing;
			// this returns before Save, so Save and Restore stay paired.
			if (string.IsNullOrEmpty(text) || rect.Width <= mPaddingInPt * 2 || rect.Height <= mPaddingInPt * 2) return;
			gfx.Save();
			gfx.IntersectClip(rect);

			// Split the string by literal \n
			var parts = text.Split(new string[] { "\\n" }, StringSplitOptions.None);

			// Work out the y offset for the top line.
			double vertAlignOffset = 0;

			// Bottom alignment moves the block up by all lines but one. Example: 3 lines of a
			// 10pt-high font give -20.
			if (vertical == VerticalAlign.Bottom) {
				// If multiple lines we want the the very last line in the rect.
				vertAlignOffset = -(parts.Length - 1) * font.Height;
			}

			// Centre alignment moves the block up by half that amount. Example: 3 lines give -10.
			if (vertical == VerticalAlign.Center) {
				// If multiple lines we want the whole lot in the center.
				vertAlignOffset = -(parts.Length - 1) * font.Height / 2;
			}

			// Write the lines.
			foreach (var part in parts) {
				// Create the rect for the line of text to reside in.
				var usedRect = new XRect(rect.X + mPaddingInPt,
					vertAlignOffset + rect.Y + mPaddingInPt,
					rect.Width - 2 * mPaddingInPt,
					rect.Height - 2 * mPaddingInPt);

				// Draw the string itself.
				gfx.DrawString(part, font, brush, usedRect, new XStringFormat() {
					Alignment = horizontal.ToX(),
					LineAlignment = vertical.ToX()
				});

				// Offset to the next line.
				vertAlignOffset += font.Height;
			}

			gfx.Restore();
		}

		/// <summary>
		/// Get the rectanlge required for single or spanned cells.
		/// </summary>
		/// <returns>The cell rect.</returns>
		/// <param name="row">Row.</param>
		/// <param name="column">Column.</param>
		/// <param name="rowSpan">Row span.</param>
		/// <param name="columnSpan">Column span.</param>
		/// <param name="rowHeight">Row height.</param>
		XRect GetCellRect(int row, int column, int rowSpan, int columnSpan, double rowHeight)
		{
			double left = 0.0;
			double top = mY;
			double width = 0.0;
			double height = 0.0;

			height = rowHeight * rowSpan;

			// Adds widths up to column-1 into left and the spanned columns into width; a span past
			// the last column stops at the table edge.
			for (int i = 0; i < column + columnSpan && i < mAbsColumnSizes.Length; ++i) {
				if (i < column) {
					left += mAbsColumnSizes[i];
				}
				else {
					width += mAbsColumnSizes[i];
				}
			}

			return new XRect(left, top, width, height);
		}

		/// <summary>
		/// Moves down the current page, handles page management.
		/// </summary>
		/// <returns><c>true</c> if page changed<c>false</c>.</returns>
		/// <param name="height">The height to move down by.</param>
		private bool CursorMove(double height)
		{
			// The first call, with no page yet, always creates page 1, whatever the height.
			if (mPage == null || !CursorCanFit(height)) {
				if (mPageCount > 0) { DrawPageNumber(); }
				mPage = mDocument.AddPage();
				mPage.Size = PdfSharp.PageSize.A4;
				++mPageCount;
				mGraphics = XGraphics.FromPdfPage(mPage);
				DrawPageHeader(mGraphics, Title);
				// Moves the origin so all later drawing uses content-area coordinates.
				mGraphics.TranslateTransform(mMarginLeft, mMarginTop);
				mY = 0;
				mIsPageChanged = true;
			}
			else {
				mIsPageChanged = false;
				mY += height;
			}
			return mIsPageChanged;
		}

		private bool CursorCanFit(double height)
		{
			// Uses strict less-than, so content that would exactly fill the remaining height goes
			// to a new page.
			return mY + height < mAvailableHeight;
		}
	}
}
