using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Data;
using Microsoft.Win32;

namespace MP3FileDB
{
	// Class for writing embedded MP3 tag data to a file

    public class MP3FileWriter
    {

		public string wtrMessage;

		private ArrayList bytesAL;
		private int offSet = 0; // offset of frame data found while locating frames
		private bool writeNewFile = false;

		// for reading v2.3 & v2.4 tag header flags
		private BitArray tagFlags = new BitArray(4);				


		public MP3FileWriter(string path, MP3FileReader mp3FileValues, string[,] cellText, ArrayList cellChanged)
		{
			writeTag(path, mp3FileValues, cellText, cellChanged);
		}

		private void writeTag(string path, MP3FileReader mp3FileValues, string[,] cellText, ArrayList cellChanged)
		{
			FileStream fs = new FileStream
				(
				path,
				FileMode.Open,
				FileAccess.ReadWrite,
				FileShare.Read,
				131072
				);

			try
			{
				long FileLength = fs.Length;
			
				if (mp3FileValues.version.StartsWith("1."))
				{
					writeV1xTag(fs, mp3FileValues, cellText);
				}
				else if (mp3FileValues.version.StartsWith("2.4") || mp3FileValues.version.StartsWith("2.3") || mp3FileValues.version.StartsWith("2.2"))
				{
					readTagFlags(fs);
					updateV2xTag(fs, mp3FileValues, cellText, cellChanged);
					write2xFile(fs, FileLength);
				}
				else if (mp3FileValues.version.Length > 0)
				{
					wtrMessage = "Unrecognized file description version; unable to edit";
				}
				else if (fs.Length > 0)
				{
					writeNewV2xTag(fs, mp3FileValues, cellText, cellChanged);
					write2xFile(fs, FileLength);
				}


				fs.Flush();
			}
			finally
			{
				fs.Close();
			}
		}


		private void writeV1xTag(FileStream fs, MP3FileReader mp3FileValues, string[,] cellText)
		{

			byte[] tagData = new byte[125];

			// find EOF
			fs.Seek(fs.Length - 125, SeekOrigin.Begin);

			StringBuilder sb = new StringBuilder();

			Genre g = new Genre();
			string gCode = g.getGenreCode(cellText[1, 5]);

			if (mp3FileValues.version.StartsWith("1."))
			{
				sb.Append(cellText[1, 1].PadRight(30,' ').Substring(0, 30));
				sb.Append(cellText[1, 2].PadRight(30,' ').Substring(0, 30));
				sb.Append(cellText[1, 3].PadRight(30,' ').Substring(0, 30));
				sb.Append(cellText[1, 4].PadRight(4,' ').Substring(0, 4));
				sb.Append(cellText[1, 7].PadRight(30,' ').Substring(0, 30));
			}

			for (int i = 0; i < 124; i++)
			{
				tagData[i] = Convert.ToByte(sb[i]);
			}

			tagData[124] = Convert.ToByte(gCode, 10);

			byte zeroTag = 0x00;
			byte trackTag = new byte();

			if(cellText[1, 6] != "")
			{
				trackTag = Convert.ToByte(cellText[1, 6], 10);
			}

			if(trackTag > 0)
			{
				tagData[122] = zeroTag;
				tagData[123] = trackTag;
			}

			fs.Write(tagData, 0, 125);

		}


		private void updateV2xTag(FileStream fs, MP3FileReader mp3FileValues, string[,] cellText, ArrayList cellChanged)
		{
			
			byte[] v2Header = new byte[16];
			fs.Read(v2Header, 0, 16);

			// tag size combines 4 bytes into 28 bits
			int V2TagSize  =	v2Header[9] +
								(v2Header[8] << 7) +
								(v2Header[7] << 14) +
								(v2Header[6] << 21);

			if (V2TagSize + 10 > fs.Length)
			{
				throw new InvalidDataException("Tag size exceeds file length; unable to edit");
			}

			// tag size w/ header for rewrite
			int v2TagSizeHeader = V2TagSize + 10;


			// if flags[1] true, set extended header size
			int v2ExtHeaderSize = 0;
			if (tagFlags[1])
			{
				// extended header size combines 4 bytes into 28 bits
				v2ExtHeaderSize =	v2Header[13] +
									(v2Header[12] << 7) +
									(v2Header[11] << 14) +
									(v2Header[10] << 21);

				if (v2ExtHeaderSize > V2TagSize)
				{
					// oops, not an ext header; reset to zero
					v2ExtHeaderSize = 0;
				}

			}

			// read entire tag into bytArray 
			byte[] V2Tag = new byte[v2TagSizeHeader];
			fs.Seek(0, SeekOrigin.Begin);
			fs.Read(V2Tag, 0, v2TagSizeHeader);

			// load bytArray w/ V2Tag
			bytesAL = new ArrayList(V2Tag);
				
			fs.Seek(10 + v2ExtHeaderSize, SeekOrigin.Begin);
			byte[] V2Frames = new byte[V2TagSize - v2ExtHeaderSize];
			fs.Read(V2Frames, 0, V2TagSize - v2ExtHeaderSize);

			// determine v2.3 frame layout type
			ArrayList frameInfo;
			if (!mp3FileValues.version.StartsWith("2.2"))
			{
				frameInfo = locateV23PlusFrames(V2Frames, v2ExtHeaderSize, mp3FileValues.version);
			}
			else
			{
				frameInfo = locateV22Frames(V2Frames);
			}


			// add new frame info to frameInfo
			// we do this even if there are no frames, to make sure 
			// the writer tries to add any new data
			addNewV2Frames(frameInfo, cellText, cellChanged);

			// replace & add new frames
			V2TagSize = processV2Frames(frameInfo, cellChanged, cellText, mp3FileValues, V2TagSize, v2ExtHeaderSize);
			
			// update padding size 
			// if footer flag set, rewrite the whole file
			if (!tagFlags[3])
			{
				updatePadding(V2Frames, v2TagSizeHeader);
			}
			else
			{
				writeNewFile = true;
			}

			// update tag size
			updateTagSize();
		}


		private void writeNewV2xTag(FileStream fs, MP3FileReader mp3FileValues, string[,] cellText, ArrayList cellChanged)
		{

			// begin new V2.3 tag
			bytesAL = new ArrayList();

			ArrayList frameInfo = new ArrayList();

			int offSet = 0;
			// tag header

			bytesAL.Insert(offSet, Convert.ToByte('I'));
			bytesAL.Insert(offSet + 1, Convert.ToByte('D'));
			bytesAL.Insert(offSet + 2, Convert.ToByte('3'));

			bytesAL.Insert(offSet + 3, Convert.ToByte(3));	// version
			bytesAL.Insert(offSet + 4, Convert.ToByte(0));	// revision

			bytesAL.Insert(offSet + 5, Convert.ToByte(0));	// flags

			bytesAL.Insert(offSet + 6, Convert.ToByte(0));
			bytesAL.Insert(offSet + 7, Convert.ToByte(0));
			bytesAL.Insert(offSet + 8, Convert.ToByte(0));
			bytesAL.Insert(offSet + 9, Convert.ToByte(0));

			for (int i = 0; i < cellChanged.Count; i++)
			{
				if (cellChanged[i].ToString() != "File")
				{
					addNewV23PlusFrame(cellChanged[i].ToString(), cellText, mp3FileValues, 0);
				}
			}


			addNewPadding();

			// update tag size
			updateTagSize();

		}

		// rewrites with updated frames
		private void write2xFile(FileStream fs, long oldFileLength)
		{
			// write new frames

			byte[] v2NewTag;

			if (!writeNewFile)
			{
				v2NewTag = new byte[bytesAL.Count];

				bytesAL.CopyTo(v2NewTag);
				fs.Seek(0, SeekOrigin.Begin);
				fs.Write(v2NewTag, 0, bytesAL.Count);
			}
			else
			{
				v2NewTag = new byte[bytesAL.Count];

				// tag is not going to fit into existing padding! 
				bytesAL.CopyTo(v2NewTag);

				// read remaining file data into byte array
				byte[] fileData = new byte[oldFileLength];
				int fileDataLength = fs.Read(fileData, 0, (int)oldFileLength);

				// check for footer flag
				if (tagFlags[3])
				{
					string testID = Convert.ToChar(fileData[0]).ToString() + Convert.ToChar(fileData[1]).ToString() + Convert.ToChar(fileData[2]);
					if (testID == "3DI")
					{
						fileData[6] = v2NewTag[6];
						fileData[7] = v2NewTag[7];
						fileData[8] = v2NewTag[8];
						fileData[9] = v2NewTag[9];
					}
				}


				// delete existing file data in fs
				fs.SetLength(0);

				// set fs 
				fs.SetLength(bytesAL.Count + fileDataLength);

				// write v2 tag 
				fs.Write(v2NewTag, 0, bytesAL.Count);

				// write file mpeg data
				fs.Write(fileData, 0, fileDataLength);
			}

			writeNewFile = false;

		}


		private int processV2Frames(ArrayList frameInfo, ArrayList cellChanged, string[,] cellText, MP3FileReader mp3FileValues, int v2TagSize, int v2ExtHeaderSize)
		{
			//for each changed frame, 
			// if exists, replace, 
			// else add new frame to end of v2 tag	
			// then scoot v2 tag size into frame size

			if (frameInfo.Count > 0) // do we have any frames?
			{
				for (int i = 0; i < cellChanged.Count; i++) // for each changed cell 
				{
					string frameName = cellChanged[i].ToString();
					int frameInfoIdx = getFrameInfoIdx(frameName, frameInfo);	// id an existing frame
					if (frameInfoIdx < 0)
					{
						continue;	// not in the tag and left empty: nothing to replace or add
					}
					int v2FrameSize = (int)frameInfo[frameInfoIdx + 1];		// & retrieve existing frame size
					int v2FrameOffSet = (int)frameInfo[frameInfoIdx + 2];	// & retrieve existing frame offset

					// if v2.3 or v2.4, prepare for new frame add
					if (!mp3FileValues.version.StartsWith("2.2") && cellChanged.Contains(frameName)) // is it an old one?
					{
						if (v2FrameSize > 0) // yes delete existing frame
						{
							checkFrameBounds(v2FrameOffSet, v2FrameSize + 10);
							bytesAL.RemoveRange(v2FrameOffSet, v2FrameSize + 10);	// removes frame data incl. 10-byte frame header
							v2TagSize = v2TagSize - (v2FrameSize + 10);
							resetFrameInfo(frameInfo, frameName, v2FrameSize, "delete", mp3FileValues, 0);
						}
						else
						{
							frameInfo.RemoveRange(frameInfoIdx, 3);
						}
			
						// now add new frame
						int addedFrameSize = addNewV23PlusFrame(frameName, cellText, mp3FileValues, v2ExtHeaderSize);
						if (addedFrameSize > 0)
						{
							v2TagSize = v2TagSize + addedFrameSize + 10;
							resetFrameInfo(frameInfo, frameName, addedFrameSize, "add", mp3FileValues, v2ExtHeaderSize);
						}
					}

					// if v2.2 prepare for new frame add
					if (mp3FileValues.version.StartsWith("2.2") && cellChanged.Contains(frameName)) // is it an old one?
					{
						if (v2FrameSize > 0) // yes delete existing frame
						{
							checkFrameBounds(v2FrameOffSet + 4, v2FrameSize + 6);
							bytesAL.RemoveRange(v2FrameOffSet + 4, v2FrameSize + 6);	// removes frame data incl. 6-byte frame header
							v2TagSize = v2TagSize - (v2FrameSize + 6);					// reduce V2 tag size length by removed frame data length
							resetFrameInfo(frameInfo, frameName, v2FrameSize, "delete", mp3FileValues, 0);
						}
						else
						{
							frameInfo.RemoveRange(frameInfoIdx, 3);	// no change, remove frame info
						}

						// now add new frame  
						int addedFrameSize = addNewV22Frame(frameName, cellText);
						if (addedFrameSize > 0)
						{
							v2TagSize = v2TagSize + addedFrameSize + 6;					// update tag size with added frame size
							resetFrameInfo(frameInfo, frameName, addedFrameSize, "add", mp3FileValues, 0);
						}
					}

				}
			}
			return v2TagSize;
		}


		#region new frame create sequences

		private int addNewV23PlusFrame(string frameName, string[,] cellText, MP3FileReader mp3FileValues, int v2ExtHeaderSize)
		{
			// ID3v23 & ID3v24 related frame pre-structure
			// 
			//		frame header		10
			// 		frame ID		00-03
			// 		frame size		04-07
			// 		frame flags		08-09				
			// 		frame data		10+

			int offSet = 0;
			if (!tagFlags[1])
			{
				offSet = 10;
			}
			else
			{
				offSet = 10 + v2ExtHeaderSize; 
			}

			int cellIdx = getCellTextIdx(frameName, cellText);

			int newFrameSize = 0;
			if (cellText[1, cellIdx].Length > 0)	// stick it in!
			{
				bytesAL.Insert(offSet, Convert.ToByte(frameName[0]));
				bytesAL.Insert(offSet + 1, Convert.ToByte(frameName[1]));
				bytesAL.Insert(offSet + 2, Convert.ToByte(frameName[2]));
				bytesAL.Insert(offSet + 3, Convert.ToByte(frameName[3]));

				if (frameName != "COMM")
				{
					newFrameSize = cellText[1, cellIdx].Length + 1;
				}
				else
				{
					newFrameSize = cellText[1, cellIdx].Length + 5;
				}

				// sync-safe 28-bit int for v2.4; a plain 32-bit int for v2.3, and for the new v2.3 tag
				int sizeBits = mp3FileValues.version.StartsWith("2.4") ? 7 : 8;
				byte[] newFrameSizeHex = new byte[4];
				for (int i = 0; i < 4; i++)
				{
					newFrameSizeHex[i] = (byte) ((newFrameSize >> ((3 - i) * sizeBits)) & ((1 << sizeBits) - 1));
					bytesAL.Insert(offSet + 4 + i, newFrameSizeHex[i]);
				}

				bytesAL.Insert(offSet + 8, Convert.ToByte("0", 10));
				bytesAL.Insert(offSet + 9, Convert.ToByte("0", 10));
				bytesAL.Insert(offSet + 10, Convert.ToByte("0", 10));

				if (frameName == "COMM")
				{
					bytesAL.Insert(offSet + 11, Convert.ToByte('X'));
					bytesAL.Insert(offSet + 12, Convert.ToByte('X'));
					bytesAL.Insert(offSet + 13, Convert.ToByte('X'));
					bytesAL.Insert(offSet + 14, Convert.ToByte("0", 10));

					for (int i = 0; i < cellText[1, cellIdx].Length; i++)
					{
						bytesAL.Insert(offSet + 15 + i, Convert.ToByte(cellText[1, cellIdx][i]));
					}
				}
				else
				{
					for (int i = 0; i < cellText[1, cellIdx].Length; i++)
					{
						bytesAL.Insert(offSet + 11 + i, Convert.ToByte(cellText[1, cellIdx][i]));
					}
				}
			}

			return newFrameSize;
		}


		private int addNewV22Frame(string frameName, string[,] cellText)
		{
			// ID3v22 related frame pre-structure
			// 
			//		frame header		6
			// 		frame ID		00-02
			// 		frame size		03-05
			// 		frame data		6+

			// create new frame and add to tag 

			int offSet = 10;

			string v22FrameName = "";
			switch (frameName)
			{
				case "TIT2":
					v22FrameName = "TT2";
					break;
				case "TPE1":
					v22FrameName = "TP1";
					break;
				case "TALB":
					v22FrameName = "TAL";
					break;
				case "TYER":
					v22FrameName = "TYE";
					break;
				case "TDRC":
					v22FrameName = "TYE";
					break;
				case "TCON":
					v22FrameName = "TCO";
					break;
				case "TRCK":
					v22FrameName = "TRK";
					break;
				case "COMM":
					v22FrameName = "COM";
					break;
			}

			int cellIdx = getCellTextIdx(frameName, cellText);

			int newFrameSize = 0;
			if (cellText[1, cellIdx].Length > 0)	// stick it in!
			{
				bytesAL.Insert(offSet, Convert.ToByte(v22FrameName[0]));
				bytesAL.Insert(offSet + 1, Convert.ToByte(v22FrameName[1]));
				bytesAL.Insert(offSet + 2, Convert.ToByte(v22FrameName[2]));

				if (frameName != "COMM")
				{
					newFrameSize = cellText[1, cellIdx].Length + 1;
				}
				else
				{
					newFrameSize = cellText[1, cellIdx].Length + 5;
				}

				byte[] newFrameSizeHex = new byte[3];
				for (int i = 0; i < 3; i++) // convert to a plain 24-bit number
				{
					newFrameSizeHex[i] = (byte) (newFrameSize >> ((2 - i) * 8));
					bytesAL.Insert(offSet + 3 + i, newFrameSizeHex[i]);
				}

				bytesAL.Insert(offSet + 6, Convert.ToByte("0", 10));

				if (frameName == "COMM")
				{
					bytesAL.Insert(offSet + 7, Convert.ToByte('X'));
					bytesAL.Insert(offSet + 8, Convert.ToByte('X'));
					bytesAL.Insert(offSet + 9, Convert.ToByte('X'));
					bytesAL.Insert(offSet + 10, Convert.ToByte("0", 10));

					for (int i = 0; i < cellText[1, cellIdx].Length; i++)
					{
						bytesAL.Insert(offSet + 11 + i, Convert.ToByte(cellText[1, cellIdx][i]));
					}
				}
				else
				{
					for (int i = 0; i < cellText[1, cellIdx].Length; i++)
					{
						bytesAL.Insert(offSet + 7 + i, Convert.ToByte(cellText[1, cellIdx][i]));
					}
				}
			}

			return newFrameSize;
		}

		#endregion


		private int getCellTextIdx(string frameName, string[,] cellText)
		{
			int retrIdx = 0;
			for (int i = 0; i < cellText.Length; i++)
			{
				if (cellText[0, i] == frameName)
				{
					retrIdx = i;
					break;
				}
			}
			return retrIdx;
		}

		private void checkFrameBounds(int start, int count)
		{
			if (start < 0 || count < 0 || (long)start + count > bytesAL.Count)
			{
				throw new InvalidDataException("Frame size exceeds tag size; unable to edit");
			}
		}

		private int getFrameInfoIdx(string frameName, ArrayList frameInfo)
		{
			return frameInfo.IndexOf(frameName);
		}



		private ArrayList locateV22Frames(byte[] frames)
		{

			ArrayList frameInfo = new ArrayList();
			for (int i = 0; i < frames.Length - 6; i++)
			{
				string frameName = Convert.ToChar(frames[i]).ToString() + Convert.ToChar(frames[i+1]).ToString() +  Convert.ToChar(frames[i+2]).ToString() + Convert.ToChar(frames[i+3]).ToString();

				if (frames[i] + frames[i + 1] + frames[i + 2] + frames[i + 3] == 0)
				{
					break;
				}

				if (frames[i + 3] == 0)
				{
					frameName = frameName.Substring(0, 3);
				}
			
				switch (frameName)
				{
					case "TT2":

						int v2FrameSize_TT2 = frames[i + 5] + (frames[i + 4] << 8) + (frames[i + 3] << 16);
						offSet = i + 6;

						frameInfo.Add("TIT2");
						frameInfo.Add(v2FrameSize_TT2);
						frameInfo.Add(offSet);
						i += v2FrameSize_TT2 + 5;

						break;

					case "TP1":

						int v2FrameSize_TP1 = frames[i + 5] + (frames[i + 4] << 8) + (frames[i + 3] << 16);
						offSet = i + 6;

						frameInfo.Add("TPE1");
						frameInfo.Add(v2FrameSize_TP1);
						frameInfo.Add(offSet);
						i += v2FrameSize_TP1 + 5;

						break;

					case "TAL":

						int v2FrameSize_TAL = frames[i + 5] + (frames[i + 4] << 8) + (frames[i + 3] << 16);
						offSet = i + 6;

						frameInfo.Add("TALB");
						frameInfo.Add(v2FrameSize_TAL);
						frameInfo.Add(offSet);
						i += v2FrameSize_TAL + 5;

						break;

					case "TYE":

						int v2FrameSize_TYE = frames[i + 5] + (frames[i + 4] << 8) + (frames[i + 3] << 16);
						offSet = i + 6;

						frameInfo.Add("TYER");
						frameInfo.Add(v2FrameSize_TYE);
						frameInfo.Add(offSet);
						i += v2FrameSize_TYE + 5;

						break;

					case "TCO":

						int v2FrameSize_TCO = frames[i + 5] + (frames[i + 4] << 8) + (frames[i + 3] << 16);
						offSet = i + 6;

						frameInfo.Add("TCON");
						frameInfo.Add(v2FrameSize_TCO);
						frameInfo.Add(offSet);
						i += v2FrameSize_TCO + 5;

						break;

					case "TRK":

						int v2FrameSize_TRK = frames[i + 5] + (frames[i + 4] << 8) + (frames[i + 3] << 16);
						offSet = i + 6;

						frameInfo.Add("TRCK");
						frameInfo.Add(v2FrameSize_TRK);
						frameInfo.Add(offSet);
						i += v2FrameSize_TRK + 5;

						break;

					case "COM":

						int v2FrameSize_COM = frames[i + 5] + (frames[i + 4] << 8) + (frames[i + 3] << 16);
						offSet = i + 6;

						frameInfo.Add("COMM");
						frameInfo.Add(v2FrameSize_COM);
						frameInfo.Add(offSet);
						i += v2FrameSize_COM + 5;

						break;

					default:
						// generic read sequence

						int v2FrameSize = frames[i + 5] + (frames[i + 4] << 8) + (frames[i + 3] << 16);
						i += v2FrameSize + 5;

						break;
				}
			}
			return frameInfo;
		}


		private ArrayList locateV23PlusFrames(byte[] frames, int v2ExtHeaderSize, string version)
		{

			// V2.3 frame layout concepts:
			// dynamic frame structure, ID tags vary 
			// will need to iterate through each frame
			//
			// structure of V2.3 version frame header
			// 
			//		frame header		10
			// 		frame ID ASCII	00-03
			// 		frame size		04-07
			// 		frame flags			08-09				
			// 		frame data		10+

			// bytesAL contains the full v2 tag including tag ID
			// tag = tag header (10) + extended header + frames...
			// so we read tag header, then read byte[] V2Frames

			// v2.3 frame sizes are plain 32-bit numbers; v2.4 ones are sync-safe, seven bits per byte
			int sizeBits = version.StartsWith("2.3") ? 8 : 7;

			ArrayList frameInfo = new ArrayList();
			for (int i = 0; i < frames.Length - 10; i++)
			{
				string frameName = Convert.ToChar(frames[i]).ToString() + Convert.ToChar(frames[i+1]).ToString() +  Convert.ToChar(frames[i+2]).ToString() + Convert.ToChar(frames[i+3]).ToString();

				if (frames[i] + frames[i + 1] + frames[i + 2] + frames[i + 3] == 0)
				{
					break;
				}
			
				switch (frameName)
				{
					case "TIT2":

						int v2FrameSize_TIT2 = frames[i + 7] + (frames[i + 6] << sizeBits) + (frames[i + 5] << 2 * sizeBits) + (frames[i + 4] << 3 * sizeBits);
						offSet = i + 10 + v2ExtHeaderSize;

						frameInfo.Add("TIT2");
						frameInfo.Add(v2FrameSize_TIT2);
						frameInfo.Add(offSet);
						i += v2FrameSize_TIT2 + 9;

						break;

					case "TPE1":

						int v2FrameSize_TPE1 = frames[i + 7] + (frames[i + 6] << sizeBits) + (frames[i + 5] << 2 * sizeBits) + (frames[i + 4] << 3 * sizeBits);
						offSet = i + 10 + v2ExtHeaderSize;

						frameInfo.Add("TPE1");
						frameInfo.Add(v2FrameSize_TPE1);
						frameInfo.Add(offSet);
						i += v2FrameSize_TPE1 + 9;

						break;

					case "TALB":

						int v2FrameSize_TALB = frames[i + 7] + (frames[i + 6] << sizeBits) + (frames[i + 5] << 2 * sizeBits) + (frames[i + 4] << 3 * sizeBits);
						offSet = i + 10 + v2ExtHeaderSize;

						frameInfo.Add("TALB");
						frameInfo.Add(v2FrameSize_TALB);
						frameInfo.Add(offSet);
						i += v2FrameSize_TALB + 9;

						break;

					case "TYER":

						int v2FrameSize_TYER = frames[i + 7] + (frames[i + 6] << sizeBits) + (frames[i + 5] << 2 * sizeBits) + (frames[i + 4] << 3 * sizeBits);
						offSet = i + 10 + v2ExtHeaderSize;

						frameInfo.Add("TYER");
						frameInfo.Add(v2FrameSize_TYER);
						frameInfo.Add(offSet);
						i += v2FrameSize_TYER + 9;

						break;

					case "TDRC":

						int v2FrameSize_TDRC = frames[i + 7] + (frames[i + 6] << sizeBits) + (frames[i + 5] << 2 * sizeBits) + (frames[i + 4] << 3 * sizeBits);
						offSet = i + 10 + v2ExtHeaderSize;

						frameInfo.Add("TDRC");
						frameInfo.Add(v2FrameSize_TDRC);
						frameInfo.Add(offSet);
						i += v2FrameSize_TDRC + 9;
						break;

					case "TCON":

						int v2FrameSize_TCON = frames[i + 7] + (frames[i + 6] << sizeBits) + (frames[i + 5] << 2 * sizeBits) + (frames[i + 4] << 3 * sizeBits);
						offSet = i + 10 + v2ExtHeaderSize;

						frameInfo.Add("TCON");
						frameInfo.Add(v2FrameSize_TCON);
						frameInfo.Add(offSet);
						i += v2FrameSize_TCON + 9;

						break;

					case "TRCK":

						int v2FrameSize_TRCK = frames[i + 7] + (frames[i + 6] << sizeBits) + (frames[i + 5] << 2 * sizeBits) + (frames[i + 4] << 3 * sizeBits);
						offSet = i + 10 + v2ExtHeaderSize;

						frameInfo.Add("TRCK");
						frameInfo.Add(v2FrameSize_TRCK);
						frameInfo.Add(offSet);
						i += v2FrameSize_TRCK + 9;

						break;

					case "COMM":

						int v2FrameSize_COMM = frames[i + 7] + (frames[i + 6] << sizeBits) + (frames[i + 5] << 2 * sizeBits) + (frames[i + 4] << 3 * sizeBits);
						offSet = i + 10 + v2ExtHeaderSize;

						frameInfo.Add("COMM");
						frameInfo.Add(v2FrameSize_COMM);
						frameInfo.Add(offSet);
						i += v2FrameSize_COMM + 9;

						break;

					default:
						// generic read sequence

						int v2FrameSize = frames[i + 7] + (frames[i + 6] << sizeBits) + (frames[i + 5] << 2 * sizeBits) + (frames[i + 4] << 3 * sizeBits);
						i += v2FrameSize + 9;		// frame includes 10 byte frame header & outputs size of frame content data only

						break;
				}
			}
			return frameInfo;
		}



		private void addNewV2Frames(ArrayList frameInfo, string[,] cellText, ArrayList cellChanged)
		{
			int cellTextIdx = 0;
			for (int i = 0; i < cellChanged.Count; i++)
			{
				if (!frameInfo.Contains(cellChanged[i]) && cellChanged[i].ToString() != "File") 
				{
					cellTextIdx = getCellTextIdx(cellChanged[i].ToString(), cellText);
					if (cellText[1, cellTextIdx].Length > 0)	// stick it in!
					{
						frameInfo.Add(cellText[0, cellTextIdx]);
						frameInfo.Add(0);	
						frameInfo.Add(0);						
					}
				}
			}
		}


		private void resetFrameInfo(ArrayList frameInfo, string frameName, int v2FrameSize, string action, MP3FileReader mp3FileValues, int v2ExtHeaderSize)
		{
			int frameInfoIdx = 0;

			int v2FrameLocatorLength = 0;

			if (mp3FileValues.version.StartsWith("2.2"))
			{
				v2FrameLocatorLength = 6;	// V2.2: frame ID (3), data length (3)
			}
			else
			{
				v2FrameLocatorLength = 10;	// V2.3, V2.4: frame ID (4), data length (4), frame flags (2)
			}

			if (action == "add")
			{
				frameInfo.Add(frameName);
				frameInfo.Add(v2FrameSize);
				frameInfo.Add(v2FrameLocatorLength + v2ExtHeaderSize);

				for (int i = 0; i < frameInfo.Count; i = i + 3) // shift the other frames' offsets
				{
					if (frameInfo[i].ToString() != frameName)
					{
						frameInfo[i + 2] = (int) frameInfo[i + 2] + v2FrameSize + v2FrameLocatorLength;
					}
				}
			}

			if (action == "delete")
			{
				frameInfoIdx = frameInfo.IndexOf(frameName);
				int deletedFrameOffSet = (int) frameInfo[frameInfoIdx + 2];
				frameInfo.RemoveRange(frameInfoIdx, 3);

				for (int i = 0; i < frameInfo.Count; i = i + 3) // adjust the rest
				{
					if ((int) frameInfo[i + 2] > deletedFrameOffSet)
					{
						frameInfo[i + 2] = (int) frameInfo[i + 2] - v2FrameSize - v2FrameLocatorLength;
					}
				}
			}
		}


		private void updatePadding(byte[] frames, int oldTagSize)
		{
			// if the old padding can absorb the change, keep the old tag size
			// else add new padding & rewrite the whole file

			int paddingsize = getPaddingSize(frames);
			if (paddingsize > 0)
			{
				if (bytesAL.Count > oldTagSize && (bytesAL.Count - oldTagSize) <= paddingsize)
				{
					bytesAL.RemoveRange(bytesAL.Count - (bytesAL.Count - oldTagSize), (bytesAL.Count - oldTagSize));	
				}
				else if (bytesAL.Count < oldTagSize)
				{
					byte[] paddingAdd = new byte[oldTagSize - bytesAL.Count];
					paddingAdd.Initialize();
					bytesAL.AddRange(paddingAdd);
				}
				else 
				{
					addNewPadding();
				}
			}
			else
			{
				addNewPadding();
			}
		}

		private int getPaddingSize(byte[] frames)
		{
			int i = frames.Length - 1;
			int retrPadding = 0;
			while (i >= 0 && frames[i] == 0)
			{
				retrPadding++;
				i--;
			}
			return retrPadding;

		}

		private void addNewPadding()
		{
			byte[] newPadding = new byte[1024];
			newPadding.Initialize();

			bytesAL.AddRange(newPadding);
			writeNewFile = true;	// effects overall file write sequence

		}

		private void updateTagSize()
		{
			byte[] newTagSizeHex = new byte[4];
			for (int i = 0; i < 4; i++) // convert to 28-bit int
			{
				newTagSizeHex[i] = (byte) (((bytesAL.Count - 10) >> ((3 - i) * 7)) & 0x7F);
				bytesAL[i + 6] = newTagSizeHex[i]; 
			}


		}


		private void readTagFlags(FileStream fs)
		{
			//flags[1] property is IMPORTANT
			//indicates an extended header follows the 10-byte tag header
			
			byte[] v2Header = new byte[10];
			fs.Read(v2Header, 0, 10);

			// v2.3 & v2.4 tag header flags
			// unsync (read off 1st bit for v2.x flags)
			if (v2Header[5] >> 7 == 1)
			{
				tagFlags[0] = true;
			}
			else
			{
				tagFlags[0] = false;
			}

			// extended header present (read off 2nd bit for v2.x flags)
			byte test = (byte) (v2Header[5] << 1);

			if (test >> 7 == 1)
			{
				tagFlags[1] = true;
			}
			else
			{
				tagFlags[1] = false;
			}


			// experimental (read off 3rd bit for v2.x flags)
			test = (byte) (v2Header[5] << 2);
			
			if (test >> 7 == 1)
			{
				tagFlags[2] = true;
			}
			else
			{
				tagFlags[2] = false;
			}


			// footer present (read off 4th bit for v2.x flags)
			test = (byte) (v2Header[5] << 3);
			
			if (test >> 7 == 1)
			{
				tagFlags[3] = true;
			}
			else
			{
				tagFlags[3] = false;
			}

			fs.Seek(0, SeekOrigin.Begin);
		}
	}
}
