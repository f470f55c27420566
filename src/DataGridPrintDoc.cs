/*
 * Prints the rows of a Windows Forms DataGrid as stacked records, one "header: value" line per
 * column, spread over as many pages as needed. OnBeginPrint resets the row cursor, picks the font,
 * finds the grid's table style and counts the bound rows. Each OnPrintPage call then prints rows
 * from the saved cursor until the next record no longer fits. For pages before the requested start
 * page it only advances the vertical position, so page numbering matches a full printout. The
 * fields x, y, rowIndex and colIndex are shared with printFileDescRows, which draws at the current
 * y and moves it down.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace MP3FileDB{
    /// <summary>
    /// This class is to handle printing of System.Windows.Forms.DataGrid control.
    /// </summary>
    public class DataGridPrintDoc : PrintDocument{
        
        private System.Windows.Forms.DataGrid dataGrid;
        private int dataRowCount;
        private int pageNo = 1;
        /// <summary>
        /// Index of the first row the next page starts from; OnPrintPage stores its stopping row
        /// here so printing resumes where the previous page ended.
        /// </summary>
        private int currentPrintRow;
        private int currentPrintCol;
        private DataGridTableStyle dataGridTableStyle;
        private Font recordFont; 
        /// <summary>
        /// colIndex and rowIndex are fields rather than locals because printFileDescRows reads
        /// rowIndex set by the OnPrintPage loop.
        /// </summary>
        private int colIndex; 
        private int rowIndex;
        /// <summary>
        /// A fromPage of 0 means print from the first page; a toPage of 0 means no upper limit.
        /// </summary>
        private int fromPage = 0;
        private int toPage = 0;
        private float x;
        private float y;

        public Font RecordFont{
            get {
                return recordFont; }
            set {
                recordFont = value; }
        }

        public DataGrid DataGrid{
            // Create accessor; "dataGrid" is the DataGrid class variable
            get {
                return dataGrid; }
            set {
                dataGrid = value; }
        } // DataGrid

        /// <summary>
        /// Constructor; dataGrid is the data to be printed.
        /// </summary>
        /// <param name="dataGrid"></param>
        public DataGridPrintDoc(DataGrid dataGrid){
            this.dataGrid = dataGrid;
        } // DataGridPrintDoc

        /// <summary>
        /// Stores the page range that OnPrintPage uses to choose which pages are drawn and when
        /// printing stops; call before printing starts.
        /// </summary>
        public void setPrintRange(int fromPage, int toPage){
            this.fromPage = fromPage;
            this.toPage = toPage;
        } // setPrintRange

        protected override void OnBeginPrint(PrintEventArgs e){
            // Initialize fields for start of printing...
            base.OnBeginPrint (e);
            // Restart at the first row and column for each print job; pageNo is reset to 1 at the
            // end of OnPrintPage instead.
            currentPrintRow = 0;
            currentPrintCol = 0;
            
            if (recordFont == null)
                recordFont = dataGrid.Font;
            
            // Get style info
            string displayMemberName = getCurrentGridDisplayMember();
            // The grid needs a table style whose mapping name equals the list name; otherwise this
            // is null and printFileDescRows fails when it reads GridColumnStyles. The row count
            // below comes from the grid's own binding context.
            dataGridTableStyle = dataGrid.TableStyles[displayMemberName];
            
            // Get the number of rows to print
            dataRowCount = dataGrid.BindingContext[dataGrid.DataSource, 
                                                   dataGrid.DataMember].Count;
        } // OnBeginPrint

        protected override void OnPrintPage(PrintPageEventArgs e){
            base.OnPrintPage (e);

            Brush drawBrush = Brushes.Black;

            // Each page starts drawing at the top-left margin.
            x = e.PageSettings.Margins.Left;
            y = e.PageSettings.Margins.Top;
            if (pageNo == 1){
                if (fromPage == 0 || fromPage == 1){
                    e.Graphics.DrawString ("MP3 File Description Database: " +
                        "Report as of " + DateTime.Now, recordFont, drawBrush,
                        x, y);
                    // Leave two blank lines below the report header.
                    y += recordFont.GetHeight(e.Graphics) * 2;
                } else if (fromPage > 1){
                    // When printing starts on a later page there is no header, but y still moves
                    // the same distance so the skipped-page layout matches a full printout.
                    y += recordFont.GetHeight(e.Graphics) * 2;
                } // if fromPage
            } // if pageNo...

            
            for (rowIndex = currentPrintRow; (rowIndex <= dataRowCount - 1);
                rowIndex++){
                // The page is drawn when no range is set, or when pageNo is at least fromPage and
                // toPage is 0 or not yet passed.
                if (fromPage == 0 || (pageNo >= fromPage && (pageNo <= toPage || toPage == 0))){
                    // A row is drawn only if ten line heights still fit above the bottom margin.
                    // For example, with a 15-point line and the bottom at 1000, y must be at most
                    // 850.
                    if ((y + 10 * recordFont.GetHeight(e.Graphics)) <= 
                            e.MarginBounds.Bottom){
                        printFileDescRows (e);
                    } else {
                        // When the page is full, page numbers are written only from page 2 on; the
                        // row that did not fit stays as the resume point.
                        if (rowIndex < dataRowCount && pageNo > 1){
                            e.Graphics.DrawString ("Page " + pageNo, 
                                recordFont, drawBrush, x, y);
                        }
                        break;
                    }
                } else {
                    if (fromPage > 0 && pageNo < fromPage){
                        // A skipped page draws nothing; y moves nine line heights per row, which
                        // is the height of an eight-column record with one Comment column.
                        y += 9 * recordFont.GetHeight(e.Graphics);
                        if ((y + 10 * recordFont.GetHeight(e.Graphics)) >
                            e.MarginBounds.Bottom){
                            // When the simulated page overflows, count a page and start again at
                            // the top margin, so real drawing begins once pageNo reaches fromPage.
                            ++pageNo;
                            y = e.PageSettings.Margins.Top;
                        }

                    } // if pageNo..
                    
                } // if fromPage...
                
            } // for rowIndex...
            
            currentPrintRow = rowIndex;
            // Once every row is consumed, the footer marks the last page.
            if (currentPrintRow == dataRowCount){
                e.Graphics.DrawString ("Page " + pageNo + " - Last Report Page",
                    recordFont, drawBrush, x, y);
            }
                
            // Printing stops after the last row or once toPage has been printed. pageNo goes back
            // to 1 so the next print job starts counting fresh.
            if (currentPrintRow == dataRowCount || 
                (pageNo >= toPage && toPage > 0)){
                e.HasMorePages = false;
                pageNo = 1;
                return;
            } else {
                e.HasMorePages = true;
                ++pageNo;
            }
        } // OnPrintPage

        /// <summary>
        /// Prints a detail row
        /// </summary>
        /// <param name="e"></param>
        private void printFileDescRows (PrintPageEventArgs e){
            Brush drawBrush = Brushes.Black;

            // currentPrintCol is only ever set to 0, so each record prints all of its column
            // styles.
            for (colIndex = currentPrintCol; 
                colIndex <= dataGridTableStyle.GridColumnStyles.Count - 1; 
                colIndex++){ 
                string data = ""; 
                // DBNull cells print as an empty value; other values have line breaks flattened to
                // spaces so each value stays on one line.
                if (dataGrid[rowIndex, colIndex] != System.DBNull.Value){
                    data = dataGrid[rowIndex, colIndex].ToString();
                    data = data.Replace (Environment.NewLine, " ");
                }
                // Values of 120 characters or more are cut to their first 120 characters.
                if (data.Length >= 120)
                    data = data.Substring (0, 120);
                string headerText = dataGridTableStyle.GridColumnStyles[colIndex].HeaderText;
                e.Graphics.DrawString(headerText + ":", recordFont, drawBrush, 
                    x, y);
                // The value column begins 65 units to the right of the header text, whatever the
                // header's length.
                e.Graphics.DrawString (data, recordFont, drawBrush, 
                    x + 65, y);
                y += recordFont.GetHeight(e.Graphics);
                // A column headed "Comment" gets an extra blank line after it, which is why a
                // skipped row counts nine lines.
                if (headerText.Equals ("Comment"))
                    y += recordFont.GetHeight(e.Graphics); 
            } // for colIndex...
                
        } // printFileDescRows

        /// <summary>
        /// Returns the name of the grid's displayed table, thatis for example
        /// myOrdersDS.myTable, if not a dataset, returns this.dataGrid.DataMember.
        /// </summary>
        /// <returns></returns>
        private string getCurrentGridDisplayMember(){
            // A fresh BindingContext gives a currency manager for the same data source and member
            // without touching the grid's own position.
            BindingContext bindContext = new BindingContext();
            CurrencyManager currencyManager = (CurrencyManager)
                bindContext[dataGrid.DataSource, dataGrid.DataMember];
            System.Collections.IList list = currencyManager.List;
            // The cast requires the bound list to implement ITypedList, as the DataView over a
            // DataTable does; GetListName(null) then returns the table's name.
            ITypedList typedList = (ITypedList)list;
            return typedList.GetListName(null);
        } // getCurrentGridDisplayMember
        
    } // Class DataGridPrintDoc
} // namespace
