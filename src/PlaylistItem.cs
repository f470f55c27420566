// C# implementation for the playlist entries
namespace MP3FileDB {
    
    /// <summary>
    /// Pairs the text shown for a playlist entry with the file path it refers to.
    /// </summary>
    public class PlaylistItem 
    {        
        // public fields
        public string displayItem;
        /// <summary>
        /// The fields are public and also wrapped by the properties below, so both routes read and
        /// change the same values.
        /// </summary>
        public string pathItem;

        public PlaylistItem(string displayItem, string pathItem) 
        {
            this.displayItem = displayItem;
            this.pathItem = pathItem;
        }

        // public properties
        public string DisplayItem 
        {
            get{ return displayItem;}  
            set{ displayItem = value;}
        }

        public string PathItem 
        {
            get { return pathItem; }
            set { pathItem = value; }
        }      
                
    }
}
