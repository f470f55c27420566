/*
 * Turns the tag fields that MP3FileReader reads from one file into a single-row DataSet, so they
 * can be shown and printed through a DataGrid. On success it returns a DataSet holding one table
 * named "MP3FileDesc" with eight string columns. On failure it returns null, and the reader's
 * message is left in dsMessage in both cases.
 */
using System.Data;
using System.Collections;

namespace MP3FileDB{
    public class MP3DataSet{
        public string dsMessage;

        /// <summary>
        /// Reads the ID3 v2 data from the file at path and returns an
        /// appropriate in-memory database. This class is used to
        /// leverage the more powerful DataGrid printing capability.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public DataSet buildDataSet(string path){
            // These names serve both as column names and as captions, and the row is filled by
            // name below, so the two lists must stay in step.
            string[] tableColumns = new string[] {"File", 
                                                     "Title", 
                                                     "Artist",
                                                     "Album",
                                                     "Year", 
                                                     "Genre", 
                                                     "Track", 
                                                     "Comment"};
            MP3FileReader rdr = new MP3FileReader (path);
            // Failure is detected only by comparing the reader's message with these two exact
            // texts; any other message counts as success.
            if (rdr.rdrMessage != "Unable to read MP3 file!" &&
                rdr.rdrMessage != "Unrecognized file description version"){
                ArrayList arrList = rdr.displayFields;  // Get back just one
                // Only the first description in displayFields is used, so the table always gets
                // exactly one row.
                MP3FileDesc fd = (MP3FileDesc) arrList[0];
                DataTable myTable = new DataTable("MP3FileDesc");
                DataColumn[] myColumns = new DataColumn[tableColumns.Length];
                for (int i = 0; i < tableColumns.Length; i++){
                    myColumns[i] = new DataColumn();
                    // Every column is typed as a string, whatever the field holds.
                    myColumns[i].DataType = System.Type.GetType 
                        ("System.String"); // Only string type columns
                    myColumns[i].ColumnName = tableColumns[i];
                    myColumns[i].Caption = tableColumns[i];
                }
                for (int i = 0; i < myColumns.Length; i++){
                    myTable.Columns.Add (myColumns[i]);
                }
                DataRow myRow = myTable.NewRow();
                myRow["File"] = fd.File;
                myRow["Title"] = fd.Title;
                myRow["Artist"] = fd.Artist;
                myRow["Album"] = fd.Album;
                myRow["Year"] = fd.Year;
                myRow["Genre"] = fd.Genre;
                myRow["Track"] = fd.Track;
                myRow["Comment"] = fd.Comment;
                myTable.Rows.Add (myRow);
                DataSet ds = new DataSet();
                ds.Tables.Add (myTable);
                // The success path also copies the reader's message, so callers can read dsMessage
                // whether or not a DataSet came back.
                dsMessage = rdr.rdrMessage;
                return ds;
            } else {
                dsMessage = rdr.rdrMessage;
                // Callers must check for null before binding the result.
                return null;
            }

            
        } // buildDataSet
    } // Class MP3DataSet
} // namespace
