/*
 * Wraps the form's catalogue actions: reading a folder's MP3FileDB.xml into a DataSet, building a
 * DataSet for one MP3 file, appending or deleting catalogue entries, deleting the catalogue and
 * writing edited grid cells back to a file. Every method catches its own exceptions and reports
 * failure through the public error flag and a message instead of throwing, so callers read error
 * right after the call that set it. The catalogue path is derived from the folder that holds the
 * MP3 file.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Data;

namespace MP3FileDB
{
	// Class for the form's database and file description actions; error and message hold the outcome

	public class MP3FormWorkflow
	{
		/// <summary>
		/// Set by viewDB and getFileDS; the string-returning methods set only error and hand their
		/// message back as the return value.
		/// </summary>
		public string message = "";
		public bool error = false;


		/// <summary>
		/// Returns the parsed catalogue, or null with error and message set; every failure other
		/// than an empty result, such as a missing file or malformed XML, gets the not-found
		/// message.
		/// </summary>
		public DataSet viewDB(string path)
		{
			try
			{
				// set DataSet from an XML text file 
				DataSet dataSet = new DataSet();
				XmlReaderSettings settings = new XmlReaderSettings();
				// A document carrying a DTD is rejected, and no external resources are fetched
				// while reading.
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				using (XmlReader reader = XmlReader.Create(path, settings))
				{
					dataSet.ReadXml(reader);
				}

				// A root with no child entries, such as <MP3FileDB />, yields zero tables;
				// throwing here lets the catch pick the no-entries message.
				if (dataSet.Tables.Count == 0)
				{
					throw (new Exception("Zero nodes"));
				}

				return dataSet;
			}
			catch (Exception e)
			{
				error = true;
				if (e.Message != "Zero nodes")
				{
					message = "MP3 database file (MP3FileDB.xml) not found in this directory";
				}
				else
				{
					message = "No entries found in MP3 File Database";
				}

				return null;
			}
		}

		/// <summary>
		/// The finally block runs whether or not buildDataSet threw: the two known failure texts
		/// force error on, any other non-null text clears it, and message always takes dsMessage.
		/// </summary>
		public DataSet getFileDS(string path)
		{
			MP3DataSet mp3DataSet = new MP3DataSet();
			try
			{
				return mp3DataSet.buildDataSet(path);
			}
			catch
			{
				error = true;
				return null;
			}
			finally
			{
				if (mp3DataSet.dsMessage == "Unable to read MP3 file!" || mp3DataSet.dsMessage == "Unrecognized file description version")
				{
					error = true;
				}
				else if (mp3DataSet.dsMessage != null)	// null when buildDataSet threw
				{
					error = false;
				}
				message = mp3DataSet.dsMessage;
			}

		}

		public string appendDB(string path)
		{
			try
			{
				string dbPath = Directory.GetParent(path) + "\\MP3FileDB.xml";

				MP3FileReader mp3FileValues = new MP3FileReader(path);
				ArrayList formValues = mp3FileValues.displayFields;
				// Only the first display field is used as the entry; an empty list or a different
				// type lands in the catch.
				MP3FileDesc mp3FileDesc = (MP3FileDesc)formValues[0];

				string appendMessage = MP3XMLWriter.AppendNode(dbPath, mp3FileDesc);

				// Only the duplicate text counts as failure; any other text from AppendNode is
				// reported as success.
				if (appendMessage != "File entry already exists")
				{
					error = false;
				}
				else // file entry exists
				{
					error = true;
				}

				return appendMessage;
			}
			catch
			{
				error = true;
				return "Unable to append; database (MP3FileDB.xml) may not exist in this directory";
			}
		}

		public string deleteDB(string path)
		{
			try
			{
				// delete the db; File.Delete alone does not fail for a missing file
				if (!File.Exists(path))
				{
					throw new FileNotFoundException(path);
				}
				File.Delete(path);
				error = false;
				return "Database deletion successful";
			}
			catch
			{
				error = true;
				return "Unable to delete; database (MP3FileDB.xml) may not be found in this directory";
			}
		}

		public string deleteEntry(string path)
		{
			try
			{
				string dbPath = Directory.GetParent(path) + "\\MP3FileDB.xml";

				MP3FileReader mp3FileValues = new MP3FileReader(path);
				ArrayList formValues = mp3FileValues.displayFields;
				MP3FileDesc mp3FileDesc = (MP3FileDesc)formValues[0];

				string deleteMessage = MP3XMLWriter.DeleteNode(dbPath, mp3FileDesc);

				if (deleteMessage != "No file entry found to delete")
				{
					error = false;
				}
				else // no file entry found
				{
					error = true;
				}

				return deleteMessage;
			}
			catch
			{
				error = true;
				return "Unable to delete; database (MP3FileDB.xml) not found in this directory";
			}
		}

		/// <summary>
		/// Takes the description directly instead of reading it from a file, and accepts a folder
		/// or a file path: for a folder the catalogue is looked for inside it, otherwise beside the
		/// file.
		/// </summary>
		public string deleteEntry(string path, MP3FileDesc mfd)
		{
			try
			{
				string dbPath = "";
				if (Directory.Exists(path))
				{
					dbPath = path + "\\MP3FileDB.xml";
				}
				else
				{
					dbPath = Directory.GetParent(path) + "\\MP3FileDB.xml";
				}

				string deleteMessage = MP3XMLWriter.DeleteNode(dbPath, mfd);

				if (deleteMessage != "No file entry found to delete")
				{
					error = false;
				}
				else // no file entry found
				{
					error = true;
				}

				return deleteMessage;
			}
			catch
			{
				error = true;
				return "Unable to delete; database (MP3FileDB.xml) or entry not found in this directory";
			}
		}

		public string updateMP3Values(string path, MP3FileReader mp3FileValues, string[,] cellText, ArrayList cellChanged)
		{
			try
			{
				// The constructor does the writing; only its unsupported-version message is
				// treated as failure.
				MP3FileWriter mp3FileWriter = new MP3FileWriter(path, mp3FileValues, cellText, cellChanged);

				if (mp3FileWriter.wtrMessage != "Unrecognized file description version; unable to edit")
				{
					error = false;
					return "File description edit successful";
				}
				else
				{
					error = true;
					return mp3FileWriter.wtrMessage;
				}
			}
			catch (Exception e)
			{
				error = true;
				if (e.Message.StartsWith("The process cannot access the file"))
				{
					// The matched prefix is 34 characters, so Substring(35) also drops the space
					// after it and keeps the rest of the message from the file name on.
					return "Can't access " + e.Message.Substring(35);
				}
				else
				{
					return e.Message;
				}
			}
		}
	}
}
