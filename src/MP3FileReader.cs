/*
 * Reads an MP3 file's ID3 tag and appends MP3FileDesc entries to displayFields. The constructor
 * runs readTag, which reads the first five bytes to detect an "ID3" header and its version. For
 * v2.2 to v2.4, readV2xTag finds frames as flat (name, size, offset) triples through
 * locateV22Frames or locateV23PlusFrames, extracts their text with readFrame and stores it through
 * setFields into seven name/text slots. setDisplayFields then copies those slots into a new
 * MP3FileDesc. Without an ID3 header, or when v2 parsing stored nothing, the 128-byte v1 tag at
 * the file end is read instead; rdrMessage and version describe the outcome.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace MP3FileDB {			
	public class MP3FileReader	{
			
		/// <summary>
		/// Seven name/text slots in MP3FileDesc constructor order (1 title, 2 artist, 3 album, 4
		/// year, 5 genre, 6 track, 7 comment), reset by initializeFrameFields.
		/// </summary>
		private string	file, frameName1, frameName2, frameName3, frameName4, frameName5, 
							frameName6, frameName7, frameString1, frameString2, frameString3,
							frameString4, frameString5, frameString6, frameString7;
	
		/// <summary>
		/// True only when an ID3v2 header yielded no frames and readTag falls back to v1;
		/// readV1xTag then keeps the v2 message instead of reporting no description.
		/// </summary>
		private bool	v2Tag;

		public string	rdrMessage;

		/// <summary>
		/// Holds MP3FileDesc entries; each setDisplayFields call appends one.
		/// </summary>
		public	ArrayList displayFields = new ArrayList();
	
		/// <summary>
		/// "2.major.revision" from the ID3v2 header, "1.0" or "1.1" from a v1 tag, or empty.
		/// </summary>
		public string	version = "";
			
		/// <summary>
		/// Written by both locate methods and by readV2xTag's loop; readFrame uses its own
		/// parameter of the same name.
		/// </summary>
		private int	offSet = 0;

		/// <summary>
		/// The four high bits of header byte 5, with index 0 being the top bit (0x80).
		/// </summary>
		private BitArray	tagFlags = new BitArray(4);

		public MP3FileReader(string path) {
			readTag(path);
		}

		private void readTag(string path) {
			FileStream	fs = null;
			try {
				fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 65536);
				byte[]		bytes = new byte[128];				
						
				// Bytes 0-2 hold the "ID3" marker and bytes 3-4 the major version and revision;
				// for example, bytes 3 and 0 give version "2.3.0".
				fs.Read(bytes, 0, 5);
				
				string tag = Convert.ToChar(bytes[0]).ToString() + Convert.ToChar(bytes[1]).ToString() + Convert.ToChar(bytes[2]).ToString();

				if(tag == "ID3") {
					version = "2." + bytes[3] + "." + bytes[4];
				}
				else {
					version = "";
				}

				// Must run before any setFields call so that unfilled slots hold "" and their
				// default frame names.
				initializeFrameFields(path);
				
				if(tag == "ID3" && (version.StartsWith("2.4") || version.StartsWith("2.3") || version.StartsWith("2.2"))) {
					readV2xTag(fs, bytes, version);
					
					// An empty list means readV2xTag found no recognised frames, so the v1 tag at
					// the end of the file is tried instead.
					if(displayFields.Count == 0) {
						v2Tag = true;
						readV1xTag(fs, bytes);
					}
				}
				else if(tag == "ID3") {
					// An ID3 header of another major version adds one entry whose slots all still
					// hold the empty defaults.
					rdrMessage = "Unrecognized file description version";
						
					setDisplayFields();
				}
				else {
					v2Tag = false;
					readV1xTag(fs, bytes);
				}

				fs.Close();
			}
			catch {
				if(fs != null) {
					fs.Close();
				}
				rdrMessage = "Unable to read MP3 file!";
				file = path.Substring(path.LastIndexOf(Path.DirectorySeparatorChar) + 1);
				
				setFields("TIT2", "");
				setFields("TPE1", "");
				setFields("TALB", "");
				setFields("TRCK", "");
				setFields("TYER", "");
				setFields("TCON", "");
				setFields("COMM", "");
				
				setDisplayFields();
			}
		}

		private void readV2xTag(FileStream fs, byte[] bytes, string version) {
			fs.Seek(0, SeekOrigin.Begin);
			// Reads the 10-byte header plus the next six bytes, so that the extended header's size
			// at bytes 10-13 is available.
			fs.Read(bytes, 0, 16);

			rdrMessage = "This is a version 2." + bytes[3] + "." + bytes[4] + " file description";

			bool version22 = false;

			if(bytes[3] == 2) {
				version22 = true;
			}
			else {
				version22 = false;
			}
			
			// The tag size is sync-safe, seven bits per byte; for example, bytes 6-9 of 0,0,2,1
			// give 1 + (2 << 7) = 257.
			int	size = bytes[9] + (bytes[8] << 7) + (bytes[7] << 14) + (bytes[6] << 21);

			// Clamped to the bytes actually present after the 10-byte header, so the frame buffer
			// never asks for more than the file holds.
			long available = fs.Length - 10;
			if(size > available) {
				size = (int) Math.Max(available, 0);
			}

			readTagFlags(bytes);
			
			int	extendedHeaderLength = 0;
			
			// tagFlags[1] is the 0x40 extended-header bit, which is ignored for v2.2. The extended
			// header's length is read sync-safe and dropped if it exceeds the tag size, which also
			// keeps the buffer length below from going negative.
			if(tagFlags[1] && version22 == false) {
				extendedHeaderLength = bytes[13] + (bytes[12] << 7) + (bytes[11] << 14) + (bytes[10] << 21);

				if(extendedHeaderLength > size) {
					extendedHeaderLength = 0;
				}
			}
	
			fs.Seek(10 + extendedHeaderLength, SeekOrigin.Begin);
			
			byte[] frames = new byte[size - extendedHeaderLength];
			fs.Read(frames, 0, size - extendedHeaderLength);
			ArrayList frameDescriptions;
			if(version22 == false) {
				frameDescriptions = locateV23PlusFrames(frames);
			}
			else {
				frameDescriptions = locateV22Frames(frames);
			}

			int	frameSize = 0;
	
			if(frameDescriptions.Count > 0) {
				// Clears the list so that only the single entry appended below represents this
				// file.
				displayFields.RemoveRange(0, displayFields.Count);
				
				string frameName = "", frameString = "";				
					
				// Steps through the flat list three items at a time: name, size, offset.
				for(int i = 0; i < frameDescriptions.Count; i += 3) {
					frameName = (string) frameDescriptions[i];
					frameSize = (int) frameDescriptions[i + 1];
					offSet = (int) frameDescriptions[i + 2];
					frameString = readFrame(frameName, frames, frameSize, offSet);
			
					setFields(frameName, frameString.Trim());
				}

				setDisplayFields();
			}
		}

		private void readV1xTag(FileStream fs, byte[] bytes) {
			// v1 tags occupy the last 128 bytes of the file.
			fs.Seek(fs.Length - 128, SeekOrigin.Begin);			
			fs.Read(bytes, 0, 128);
			
			StringBuilder sb = new StringBuilder();
			
			for(int i = 0; i < 128; i++) {
				// Non-printable bytes become spaces rather than being dropped, so string offsets
				// stay equal to byte offsets and Trim removes the padding.
				if(bytes[i] >= 32 && bytes[i] < 127) {
					sb.Append(Convert.ToChar(bytes[i]));
				}
				else {
					sb.Append(" ");
				}
			}
			
			string tagText = sb.ToString();
			
			// The layout is "TAG", then title at 3-32, artist at 33-62, album at 63-92, year at
			// 93-96, comment from 97 and the genre byte at 127.
			if(tagText.Substring(0, 3) == "TAG") {
				setFields("TIT2", tagText.Substring(3, 30).Trim());
				setFields("TPE1", tagText.Substring(33, 30).Trim());
            		setFields("TALB", tagText.Substring(63, 30).Trim());
				setFields("TYER", tagText.Substring(93, 4).Trim());

				// A zero at byte 125 marks v1.1: the comment shrinks to 28 bytes and byte 126 is a
				// track number, for example 7 gives "7".
				if(bytes[125] == 0) {
					rdrMessage = "This is a version 1.1 file description";
					version = "1.1";

					setFields("COMM", tagText.Substring(97, 28).Trim());
					
					if(bytes[126] != 0) {
						setFields("TRCK", bytes[126].ToString().Trim());
					}
					else {
						setFields("TRCK", "");
					}
				}
				else {
					rdrMessage = "This is a version 1.0 file description";
					version = "1.0";				

					setFields("COMM", tagText.Substring(97, 30).Trim());
					setFields("TRCK", "");
				}

				// A genre byte of 0 leaves slot 5 as it was; any other byte goes to setFields as a
				// decimal string.
				if(bytes[127] > 0) {
					setFields("TCON", bytes[127].ToString().Trim());
				}
		
				setDisplayFields();
			}
			else {
				// With no "TAG" marker, every slot is blanked but an entry is still appended.
				if(v2Tag == false) {
					rdrMessage = "There is no file description!";
				}
				setFields("TIT2", "");
				setFields("TPE1", "");
				setFields("TALB", "");
				setFields("TRCK", "");
				setFields("TYER", "");
				setFields("TCON", "");
				setFields("COMM", "");
				
				setDisplayFields();
			}
		}
	
		private void initializeFrameFields(string path) {
			// Keeps the text after the last directory separator; without one, LastIndexOf returns
			// -1 and the whole path is kept.
			file = path.Substring(path.LastIndexOf(Path.DirectorySeparatorChar) + 1);
			frameString1 = "";
			frameString2 = "";
			frameString3 = "";
			frameString4 = "";
			frameString5 = "";
			frameString6 = "";
			frameString7 = "";

			frameName1 = "TIT2";
			frameName2 = "TPE1";
			frameName3 = "TALB";
			frameName4 = "TYER";
			frameName5 = "TCON";
			frameName6 = "TRCK";
			frameName7 = "COMM";
		}

		/// <summary>
		/// Keeps only printable ASCII bytes from frames[offSet, offSet + size), clamped to the
		/// array end. This drops the encoding byte, null terminators, UTF-16 byte-order marks and
		/// the zero half of each UTF-16 ASCII character.
		/// </summary>
		private string readFrame(string frameName, byte[] frames,
			int v2FrameSize, int offSet) {
			StringBuilder sb = new StringBuilder();
		
			int end = Math.Min(v2FrameSize + offSet, frames.Length);
		
			for(int j = offSet; j < end; j++) {
				if(frames[j] >= 32 && frames[j] < 127) { 
					sb.Append((char) frames[j]);
				}
			}

			// setFields strips three leading characters from v2 comments, expecting the language
			// code. If that code's second byte is zero, it is not printable here, so "000" stands
			// in for it. For example, COMM content "\0eng\0Nice" yields "engNice", which becomes
			// "Nice".
			if(frameName == "COMM" && offSet + 2 < frames.Length && frames[offSet+2] == 0) {
				sb.Insert(0, "000");
			}
		
			return sb.ToString();
		}

		private ArrayList	locateV22Frames(byte[] frames) {
			ArrayList	frameDescriptions = new ArrayList();

			string		frameName;
			int			v2FrameSize;

			// Scans byte by byte; a matched frame moves i to its last byte so that the loop's
			// increment lands on the next header, for example a size of 5 at i = 0 makes the next
			// i 11.
			for(int i = 0; i < frames.Length - 4; i++) {

				frameName = Convert.ToChar(frames[i]).ToString() + Convert.ToChar(frames[i+1]) + Convert.ToChar(frames[i+2]) + Convert.ToChar(frames[i+3]);
		
				// Four zero bytes mean padding, which ends the frame list.
				if(frames[i] + frames[i+1] + frames[i+2] + frames[i+3] == 0) {
					break;
				}
				
				if(frames[i+3] == 0) {
					// v2.2 IDs are three characters, so a zero fourth byte (the top size byte) is
					// cut off. A nonzero one leaves a four-character name that only the default
					// branch matches.
					frameName = frameName.Substring(0, 3);
				}

				switch(frameName) {

					case "TT2":

					// v2.2 frame header is 6 bytes: 3-byte name and 3-byte size, a plain 24-bit
					// number.
					v2FrameSize = frames[i+5] + (frames[i+4] << 8) + (frames[i+3] << 16);
					offSet = i + 6;

					// Recognised v2.2 IDs are stored under their v2.3 names so that setFields
					// handles both versions alike.
					frameDescriptions.Add("TIT2");
					frameDescriptions.Add(v2FrameSize);
					frameDescriptions.Add(offSet);
					
					i += v2FrameSize + 5;

					break;
	
					case "TP1":

					v2FrameSize = frames[i+5] + (frames[i+4] << 8) + (frames[i+3] << 16);
					offSet = i + 6;
						
					frameDescriptions.Add("TPE1");
					frameDescriptions.Add(v2FrameSize);
					frameDescriptions.Add(offSet);

					i += v2FrameSize + 5;

      	 				break;

					case "TAL":

					v2FrameSize = frames[i+5] + (frames[i+4] << 8) + (frames[i+3] << 16);
					offSet = i + 6;
						
					frameDescriptions.Add("TALB");
					frameDescriptions.Add(v2FrameSize);
					frameDescriptions.Add(offSet);

					i += v2FrameSize + 5;

      	 				break;

					case "TYE":

					v2FrameSize = frames[i+5] + (frames[i+4] << 8) + (frames[i+3] << 16);
					offSet = i + 6;

					frameDescriptions.Add("TYER");
					frameDescriptions.Add(v2FrameSize);
					frameDescriptions.Add(offSet);

					i += v2FrameSize + 5;

					break;

					case "TCO":

					v2FrameSize = frames[i+5] + (frames[i+4] << 8) + (frames[i+3] << 16);
					offSet = i + 6;

					frameDescriptions.Add("TCON");
					frameDescriptions.Add(v2FrameSize);
					frameDescriptions.Add(offSet);
						
					i += v2FrameSize + 5;

					break;
	
					case "TRK":

					v2FrameSize = frames[i+5] + (frames[i+4] << 8) + (frames[i+3] << 16);
					offSet = i + 6;

					frameDescriptions.Add("TRCK");
					frameDescriptions.Add(v2FrameSize);
					frameDescriptions.Add(offSet);

					i += v2FrameSize + 5;

					break;

					case "COM":

					v2FrameSize = frames[i+5] + (frames[i+4] << 8) + (frames[i+3] << 16);
					offSet = i + 6;

					frameDescriptions.Add("COMM");
					frameDescriptions.Add(v2FrameSize);
					frameDescriptions.Add(offSet);

					i += v2FrameSize + 5;
					break;
					
					default:

					v2FrameSize = frames[i+5] + (frames[i+4] << 8) + (frames[i+3] << 16);
					i += v2FrameSize + 5;
				
					break;
				}	
			}			
			
			return frameDescriptions;
		}

		private ArrayList	locateV23PlusFrames(byte[] frames) {
			ArrayList	frameDescriptions = new ArrayList();

			string		frameName;
			int			v2FrameSize;
			// v2.3 frame sizes are plain 32-bit numbers; v2.4 ones are sync-safe, seven bits per byte.
			int			sizeBits = version.StartsWith("2.3") ? 8 : 7;

			// Same scan as locateV22Frames, but headers are 10 bytes with the size in bytes i+4 to
			// i+7. For example, size bytes 0,0,1,0x10 give 144 under v2.4 and 272 under v2.3. The
			// method reads the version field, which readTag sets before this runs.
			for(int i = 0; i < frames.Length - 4; i++) {

				frameName = Convert.ToChar(frames[i]).ToString() + Convert.ToChar(frames[i+1]) + Convert.ToChar(frames[i+2]) + Convert.ToChar(frames[i+3]);
		
				if(frames[i] + frames[i+1] + frames[i+2] + frames[i+3] == 0) {
					break;
				}

				switch(frameName) {

					case "TIT2":

					v2FrameSize = frames[i+7] + (frames[i+6] << sizeBits) + (frames[i+5] << 2 * sizeBits) + (frames[i+4] << 3 * sizeBits);
					offSet = i + 10;

					frameDescriptions.Add("TIT2");
					frameDescriptions.Add(v2FrameSize);
					frameDescriptions.Add(offSet);
					
					i += v2FrameSize + 9;

					break;
	
					case "TPE1":

					v2FrameSize = frames[i+7] + (frames[i+6] << sizeBits) + (frames[i+5] << 2 * sizeBits) + (frames[i+4] << 3 * sizeBits);
					offSet = i + 10;
						
					frameDescriptions.Add("TPE1");
					frameDescriptions.Add(v2FrameSize);
					frameDescriptions.Add(offSet);

					i += v2FrameSize + 9;

      	 				break;

					case "TALB":

					v2FrameSize = frames[i+7] + (frames[i+6] << sizeBits) + (frames[i+5] << 2 * sizeBits) + (frames[i+4] << 3 * sizeBits);
					offSet = i + 10;
						
					frameDescriptions.Add("TALB");
					frameDescriptions.Add(v2FrameSize);
					frameDescriptions.Add(offSet);

					i += v2FrameSize + 9;

      	 				break;

					case "TYER":

					v2FrameSize = frames[i+7] + (frames[i+6] << sizeBits) + (frames[i+5] << 2 * sizeBits) + (frames[i+4] << 3 * sizeBits);
					offSet = i + 10;

					frameDescriptions.Add("TYER");
					frameDescriptions.Add(v2FrameSize);
					frameDescriptions.Add(offSet);

					i += v2FrameSize + 9;

					break;


					case "TDRC":

					v2FrameSize = frames[i+7] + (frames[i+6] << sizeBits) + (frames[i+5] << 2 * sizeBits) + (frames[i+4] << 3 * sizeBits);
					offSet = i + 10;

					// TDRC keeps its own name; setFields places it in the year slot alongside
					// TYER.
					frameDescriptions.Add("TDRC");
					frameDescriptions.Add(v2FrameSize);
					frameDescriptions.Add(offSet);

					i += v2FrameSize + 9;

					break;

					case "TCON":

					v2FrameSize = frames[i+7] + (frames[i+6] << sizeBits) + (frames[i+5] << 2 * sizeBits) + (frames[i+4] << 3 * sizeBits);
					offSet = i + 10;

					frameDescriptions.Add("TCON");
					frameDescriptions.Add(v2FrameSize);
					frameDescriptions.Add(offSet);
						
					i += v2FrameSize + 9;

					break;
	
					case "TRCK":

					v2FrameSize = frames[i+7] + (frames[i+6] << sizeBits) + (frames[i+5] << 2 * sizeBits) + (frames[i+4] << 3 * sizeBits);
					offSet = i + 10;

					frameDescriptions.Add("TRCK");
					frameDescriptions.Add(v2FrameSize);
					frameDescriptions.Add(offSet);

					i += v2FrameSize + 9;

					break;

					case "COMM":
			
					v2FrameSize = frames[i+7] + (frames[i+6] << sizeBits) + (frames[i+5] << 2 * sizeBits) + (frames[i+4] << 3 * sizeBits);
					offSet = i + 10;

					frameDescriptions.Add("COMM");
					frameDescriptions.Add(v2FrameSize);
					frameDescriptions.Add(offSet);

					i += v2FrameSize + 9;
					break;

					default:
					
					v2FrameSize = frames[i+7] + (frames[i+6] << sizeBits) + (frames[i+5] << 2 * sizeBits) + (frames[i+4] << 3 * sizeBits);
					i += v2FrameSize + 9;
				
					break;
				}	
			}			
			
			return frameDescriptions;
		}

    		/// <summary>
    		/// Maps a frame ID to its slot; a later frame with the same ID overwrites the earlier
    		/// text, and unknown IDs are ignored.
    		/// </summary>
    		private void setFields(string frameName, string frameString) {
    			switch(frameName) {
    				case "TIT2":
    					frameName1 = "TIT2";
    					frameString1 = frameString;
    					break;
    				case "TPE1":
    					frameName2 = "TPE1";
    					frameString2 = frameString;
    					break;
    				case "TALB":
    					frameName3 = "TALB";
    					frameString3 = frameString;
    					break;
    				case "TYER":
    					frameName4 = "TYER";
    					frameString4 = frameString;
    					break;
					case "TDRC":
    					frameName4 = "TDRC";
    					frameString4 = frameString;
    					break;
    				case "TCON":
    					frameName5 = "TCON";
					Genre	genre = new Genre();
					// The genre slot stores the result of Genre.getGenreName rather than the raw
					// frame text.
					frameString5 = genre.getGenreName(frameString);
    					break;
					case "TRCK":
    					frameName6 = "TRCK";
    					frameString6 = frameString;
    					break;
				
    				case "COMM":
    					frameName7 = "COMM";
					// v2 comments lose their first three characters (the language code or
					// readFrame's "000"). v1 comments, and strings shorter than three characters
					// such as the "" from readTag's catch, are kept whole.
					if(version.StartsWith("2.") && frameString.Length >= 3) {
						frameString7 = frameString.Substring(3, frameString.Length - 3);
					}
					else {
						frameString7 = frameString;
					}
    					break;
    				}
    			}



    		/// <summary>
    		/// Must follow the setFields calls, since it copies whatever the slots hold at that
    		/// moment.
    		/// </summary>
    		private void setDisplayFields() {
    			displayFields.Add(new MP3FileDesc(file,
    				frameName1, frameString1, frameName2, frameString2,
				frameName3, frameString3, frameName4, frameString4,
				frameName5, frameString5, frameName6, frameString6,
				frameName7, frameString7));
			}

    		private void readTagFlags(byte[] bytes) {
    			// Shifting left k bits and then right 7 within a byte isolates bit 7-k; for
    			// example, flags 0x40 become 0x80 after one shift left, then 1, so tagFlags[1] is
    			// true.
    			byte b = (byte) (bytes[5] >> 7);
    			if (b == 1) {
    				tagFlags[0] = true;
    			}	else {
    				tagFlags[0] = false;
    			}
    			
			b = (byte) (bytes[5] << 1);
			b = (byte) (b >> 7);
    			if (b == 1) {
    				tagFlags[1] = true;
    			} else {
    				tagFlags[1] = false;
    			}

    			b = (byte) (bytes[5] << 2);
			b = (byte) (b >> 7);
    			if (b == 1) {
    				tagFlags[2] = true;
    			} else {
    				tagFlags[2] = false;
    			}

    			b = (byte) (bytes[5] << 3);
			b = (byte) (b >> 7);
    			if (b == 1) {
    				tagFlags[3] = true;
    			} else {
    				tagFlags[3] = false;
    			}
    		}
	}
}
