/*
 * Translates between numeric ID3 genre codes and genre names, using one static Hashtable shared by
 * every instance. The first Genre constructed fills the table with string keys "0" through "147"
 * plus "255" mapped to an empty name, and later instances reuse it. getGenreName looks a code up
 * directly or with one character stripped from each end. getGenreCode searches the consecutive
 * numeric keys for a matching name and falls back to "255". getGenreArrayList returns all names
 * sorted, with the empty "255" name shown as "None". A Genre must be constructed before the lookup
 * methods find anything, because only the constructor fills the table.
 */
using System;
using System.Collections;

namespace MP3FileDB{
    /// <summary>
    /// Source: http://www.id3.org/
    /// </summary>
    public class Genre{
        
        // Genre data from id3.org
        private static Hashtable mp3Hashtable = new Hashtable();
        // Ensures that the hash table of genres is only built once
        private static int objCount = 0;
        /// <summary>
        /// Holds the most recent list built by getGenreArrayList; each call replaces it with a new
        /// list.
        /// </summary>
        private ArrayList mp3AList;

        /// <summary>
        /// Constructor sets up hastable of genre names and codes.
        /// </summary>
        public Genre(){
            // Load genres in hash table once if needed.
            if (objCount == 0){
                // Keys are decimal strings, not integers, so lookups must pass strings such as
                // "17". Hashtable.Add throws on a duplicate key, so the objCount guard keeps a
                // second instance from adding them again. The codes 0 to 147 are consecutive,
                // which getGenreCode relies on. Together with "255" the table holds 149 entries.
                mp3Hashtable.Add ("0", "Blues");
                mp3Hashtable.Add ("1", "Classic Rock");
                mp3Hashtable.Add ("2", "Country");
                mp3Hashtable.Add ("3", "Dance");
                mp3Hashtable.Add ("4", "Disco");
                mp3Hashtable.Add ("5", "Funk");
                mp3Hashtable.Add ("6", "Grunge");
                mp3Hashtable.Add ("7", "Hip-Hop");
                mp3Hashtable.Add ("8", "Jazz");
                mp3Hashtable.Add ("9", "Metal");
                mp3Hashtable.Add ("10", "New Age");
                mp3Hashtable.Add ("11", "Oldies");
                mp3Hashtable.Add ("12", "Other");
                mp3Hashtable.Add ("13", "Pop");
                mp3Hashtable.Add ("14", "R&B");
                mp3Hashtable.Add ("15", "Rap");
                mp3Hashtable.Add ("16", "Reggae");
                mp3Hashtable.Add ("17", "Rock");
                mp3Hashtable.Add ("18", "Techno");
                mp3Hashtable.Add ("19", "Industrial");
                mp3Hashtable.Add ("20", "Alternative");
                mp3Hashtable.Add ("21", "Ska");
                mp3Hashtable.Add ("22", "Death Metal");
                mp3Hashtable.Add ("23", "Pranks");
                mp3Hashtable.Add ("24", "Soundtrack");
                mp3Hashtable.Add ("25", "Euro-Techno");
                mp3Hashtable.Add ("26", "Ambient");
                mp3Hashtable.Add ("27", "Trip-Hop");
                mp3Hashtable.Add ("28", "Vocal");
                mp3Hashtable.Add ("29", "Jazz+Funk");
                mp3Hashtable.Add ("30", "Fusion");
                mp3Hashtable.Add ("31", "Trance");
                mp3Hashtable.Add ("32", "Classical");
                mp3Hashtable.Add ("33", "Instrumental");
                mp3Hashtable.Add ("34", "Acid");
                mp3Hashtable.Add ("35", "House");
                mp3Hashtable.Add ("36", "Game");
                mp3Hashtable.Add ("37", "Sound Clip");
                mp3Hashtable.Add ("38", "Gospel");
                mp3Hashtable.Add ("39", "Noise");
                mp3Hashtable.Add ("40", "Alternative Rock");
                mp3Hashtable.Add ("41", "Bass");
                mp3Hashtable.Add ("42", "Soul");
                mp3Hashtable.Add ("43", "Punk");
                mp3Hashtable.Add ("44", "Space");
                mp3Hashtable.Add ("45", "Meditative");
                mp3Hashtable.Add ("46", "Instrumental Pop");
                mp3Hashtable.Add ("47", "Instrumental Rock");
                mp3Hashtable.Add ("48", "Ethnic");
                mp3Hashtable.Add ("49", "Gothic");
                mp3Hashtable.Add ("50", "Darkwave");
                mp3Hashtable.Add ("51", "Techno-Industrial");
                mp3Hashtable.Add ("52", "Electronic");
                mp3Hashtable.Add ("53", "Pop-Folk");
                mp3Hashtable.Add ("54", "Eurodance");
                mp3Hashtable.Add ("55", "Dream");
                mp3Hashtable.Add ("56", "Southern Rock");
                mp3Hashtable.Add ("57", "Comedy");
                mp3Hashtable.Add ("58", "Cult");
                mp3Hashtable.Add ("59", "Gangsta");
                mp3Hashtable.Add ("60", "Top 40");
                mp3Hashtable.Add ("61", "Christian Rap");
                mp3Hashtable.Add ("62", "Pop/Funk");
                mp3Hashtable.Add ("63", "Jungle");
                mp3Hashtable.Add ("64", "Native US");
                mp3Hashtable.Add ("65", "Cabaret");
                mp3Hashtable.Add ("66", "New Wave");
                mp3Hashtable.Add ("67", "Psychadelic");
                mp3Hashtable.Add ("68", "Rave");
                mp3Hashtable.Add ("69", "Showtunes");
                mp3Hashtable.Add ("70", "Trailer");
                mp3Hashtable.Add ("71", "Lo-Fi");
                mp3Hashtable.Add ("72", "Tribal");
                mp3Hashtable.Add ("73", "Acid Punk");
                mp3Hashtable.Add ("74", "Acid Jazz");
                mp3Hashtable.Add ("75", "Polka");
                mp3Hashtable.Add ("76", "Retro");
                mp3Hashtable.Add ("77", "Musical");
                mp3Hashtable.Add ("78", "Rock & Roll");
                mp3Hashtable.Add ("79", "Hard Rock");
                mp3Hashtable.Add ("80", "Folk");
                mp3Hashtable.Add ("81", "Folk-Rock");
                mp3Hashtable.Add ("82", "National Folk");
                mp3Hashtable.Add ("83", "Swing");
                mp3Hashtable.Add ("84", "Fast Fusion");
                mp3Hashtable.Add ("85", "Bebob");
                mp3Hashtable.Add ("86", "Latin");
                mp3Hashtable.Add ("87", "Revival");
                mp3Hashtable.Add ("88", "Celtic");
                mp3Hashtable.Add ("89", "Bluegrass");
                mp3Hashtable.Add ("90", "Avantgarde");
                mp3Hashtable.Add ("91", "Gothic Rock");
                mp3Hashtable.Add ("92", "Progressive Rock");
                mp3Hashtable.Add ("93", "Psychedelic Rock");
                mp3Hashtable.Add ("94", "Symphonic Rock");
                mp3Hashtable.Add ("95", "Slow Rock");
                mp3Hashtable.Add ("96", "Big Band");
                mp3Hashtable.Add ("97", "Chorus");
                mp3Hashtable.Add ("98", "Easy Listening");
                mp3Hashtable.Add ("99", "Acoustic");
                mp3Hashtable.Add ("100", "Humor");
                mp3Hashtable.Add ("101", "Speech");
                mp3Hashtable.Add ("102", "Chanson");
                mp3Hashtable.Add ("103", "Opera");
                mp3Hashtable.Add ("104", "Chamber Music");
                mp3Hashtable.Add ("105", "Sonata");
                mp3Hashtable.Add ("106", "Symphony");
                mp3Hashtable.Add ("107", "Booty Bass");
                mp3Hashtable.Add ("108", "Primus");
                mp3Hashtable.Add ("109", "Porn Groove");
                mp3Hashtable.Add ("110", "Satire");
                mp3Hashtable.Add ("111", "Slow Jam");
                mp3Hashtable.Add ("112", "Club");
                mp3Hashtable.Add ("113", "Tango");
                mp3Hashtable.Add ("114", "Samba");
                mp3Hashtable.Add ("115", "Folklore");
                mp3Hashtable.Add ("116", "Ballad");
                mp3Hashtable.Add ("117", "Power Ballad");
                mp3Hashtable.Add ("118", "Rhythmic Soul");
                mp3Hashtable.Add ("119", "Freestyle");
                mp3Hashtable.Add ("120", "Duet");
                mp3Hashtable.Add ("121", "Punk Rock");
                mp3Hashtable.Add ("122", "Drum Solo");
                mp3Hashtable.Add ("123", "Acapella");
                mp3Hashtable.Add ("124", "Euro-House");
                mp3Hashtable.Add ("125", "Dance Hall");
                mp3Hashtable.Add ("126", "Goa");
                mp3Hashtable.Add ("127", "Drum & Bass");
                mp3Hashtable.Add ("128", "Club-House");
                mp3Hashtable.Add ("129", "Hardcore");
                mp3Hashtable.Add ("130", "Terror");
                mp3Hashtable.Add ("131", "Indie");
                mp3Hashtable.Add ("132", "BritPop");
                mp3Hashtable.Add ("133", "Negerpunk");
                mp3Hashtable.Add ("134", "Polsk Punk");
                mp3Hashtable.Add ("135", "Beat");
                mp3Hashtable.Add ("136", "Christian Gangsta");
                mp3Hashtable.Add ("137", "Heavy Metal");
                mp3Hashtable.Add ("138", "Black Metal");
                mp3Hashtable.Add ("139", "Crossover");
                mp3Hashtable.Add ("140", "Contemporary C");
                mp3Hashtable.Add ("141", "Christian Rock");
                mp3Hashtable.Add ("142", "Merengue");
                mp3Hashtable.Add ("143", "Salsa");
                mp3Hashtable.Add ("144", "Thrash Metal");
                mp3Hashtable.Add ("145", "Anime");
                mp3Hashtable.Add ("146", "JPop");
                mp3Hashtable.Add ("147", "SynthPop");
                // Code "255" maps to an empty name. It is kept outside the consecutive range so
                // that getGenreCode never matches it. getGenreArrayList finds it at the front
                // after sorting and renames it.
                mp3Hashtable.Add ("255", "");
                
                // Added one to objCount to ensure that the hash table is only
                // built once.
                
                objCount++;
            } // if
        } // Genre

        /// <summary>
        /// Returns the string name of the genre corresponding to the numberic
        /// genre code; on error returns the numberic code.
        /// </summary>
        /// <param name="frameString"></param>
        /// <returns></returns>
        public string getGenreName(string frameString){
            
            // A missing key makes the Hashtable indexer return null instead of throwing, so null
            // here means the exact code was not found.
            string value = (string) mp3Hashtable[frameString];
            
            // A second try is made only for strings of three to five characters, the size of a
            // code of one to three digits wrapped in a single character on each side.
            if (value == null && frameString.Length > 2 && 
                frameString.Length < 6){
                // Drops the first and last character. For example, "(17)" becomes "17", which
                // finds "Rock"; "(147)" becomes "147", which finds "SynthPop".
                string s1 = frameString.Substring (1, frameString.Length-2);
                value = (string) mp3Hashtable[s1];
            }
            
            // Anything still unknown is handed back unchanged, so callers always get a printable
            // string.
            if (value == null)
                return frameString;
            else
                return value;

        } // getGenreName

        /// <summary>
        /// Accepts an alpha genre description and returns the corresponding
        /// numberic genre code value as a string.
        /// </summary>
        /// <param name="genreName"></param>
        /// <returns></returns>
        public string getGenreCode(string genreName){

            // Stays null unless a name matches; that null then selects the "255" fallback.
            string key = null;

            // With 149 entries, Count - 1 is 148, so i runs over 0 to 147 and visits every
            // consecutive key. "255" is never tested because it is not in that sequence.
            for (int i = 0; i < mp3Hashtable.Count - 1; i++){
                string s1 = i.ToString();
                // The string comparison is exact and case-sensitive; the first matching code wins.
                if (genreName == (string) mp3Hashtable[s1]){
                    key = s1;
                    break;
                }
            } // for

            // No match, including "" or "None", yields "255".
            if (key != null)
                return key;
            else
                return "255";
            
        } // getGenreCode

        /// <summary>
        /// Returns an ArrayList sorted by genre name, with the first element set
        /// to "None" which corresponds to the 255 genre code.
        /// </summary>
        /// <returns></returns>
        public ArrayList getGenreArrayList(){
            // The list holds only the names, in the Hashtable's unordered value order, until it is
            // sorted.
            this.mp3AList = new ArrayList (mp3Hashtable.Values);
            // The default string comparer puts the empty "255" name before every non-empty name,
            // so it lands at index 0.
            mp3AList.Sort();
            // The empty entry at index 0 is replaced with "None". getGenreCode("None") still finds
            // no match and returns "255", so a selection of "None" maps back to that code.
            mp3AList[0] = "None";
            return this.mp3AList;

        } // getGenreArrayList
    } // Class Genre
} // Namespace
