/*
 * Holds one MP3 file's tag values: the file name plus title, artist, album, year, genre, track and
 * comment strings. The constructor fills them once, and read/write properties expose them
 * afterwards. MP3FileReader.setDisplayFields builds one of these from its seven name/text slots.
 */
namespace MP3FileDB {
 	public class MP3FileDesc {

 		private string		file;

 		private string		title, artist, album, year, genre, track, comment;

 		/// <summary>
 		/// Arguments come in a fixed order: title, artist, album, year, genre, track, comment. Each
 		/// content is kept only when its code is the expected frame ID for its slot; otherwise that
 		/// field stays null.
 		/// </summary>
 		public MP3FileDesc(
			string file, 
			string frameCode1, string frameContent1,
			string frameCode2, string frameContent2, 
			string frameCode3, string frameContent3, 
			string frameCode4, string frameContent4, 
			string frameCode5, string frameContent5, 
			string frameCode6, string frameContent6, 
 			string frameCode7, string frameContent7) {

 			this.file = file;

			if(frameCode1 == "TIT2") {
				title = frameContent1;
			}
			if(frameCode2 == "TPE1") {
				artist = frameContent2;
			}
			if(frameCode3 == "TALB") {
				album = frameContent3;
			}		
			// Slot 4 accepts either TYER or TDRC, because the reader stores whichever of the two
			// it last set into that single slot.
			if(frameCode4 == "TYER") {
				year = frameContent4;
			}
			if(frameCode4 == "TDRC") {
				year = frameContent4;
			}
			if(frameCode5 == "TCON") {
				genre = frameContent5;
			}		
			if(frameCode6 == "TRCK") {
				track = frameContent6;
			}		
 			if(frameCode7 == "COMM") {
 				comment = frameContent7;
 			}
 		}

 		public string File {
 			get {
 				return file;
 			}
 			set {
 				file = value;
 			}
 		}

 		public string Title {
 			get {
 				return title;
 			}
 			set {
 				title = value;
 			}
 		}

 		public string Artist	{
 			get {
 				return artist;
 			}
 			set {
 				artist = value;
 			}
 		}

 		public string Year {
 			get {
 				return year;
 			}
 			set {
 				year = value;
 			}
 		}

 		public string Album {	 
 			get {
 				return album;
 			}
 			set {
 				album = value;
 			}
			}

 		public string Genre {
 			get {
 				return genre;
 			}
 			set {
 				genre = value;
 			}
 		}

 		public string Track {
			get {
 				return track;
 			}
 			set {
 				track = value;
 			}
 		}

 		public string Comment {
			get {
 				return comment;
 			}
 			set {
 				comment = value;
 			}
 		}

 	}
 }
