/*
 * Builds and edits an XML database of MP3 file descriptions, with a root MP3FileDB element holding
 * one MP3FileDesc element per file. The streaming methods must be called in order: WriteXMLStart
 * once, WriteXMLRecord once per file, then WriteXMLEnd to close everything. The static AppendNode
 * and DeleteNode each load an existing database from dbPath, find records by the text of their
 * File element, save the whole document back to the same path, and report the outcome as a message
 * string.
 */
namespace MP3FileDB
{
    using System.Xml;
    using System.IO;
    using System.Text;
	
    public class MP3XMLWriter : XmlTextWriter
    {
        // Private members
        private string path;

        /// <summary>
        /// Output goes to the given stream as UTF-8; the path is only stored.
        /// </summary>
        public MP3XMLWriter(string path, FileStream fs) : base(fs, Encoding.UTF8)
        {
            this.path = path;
        }

        public void WriteXMLStart()
        {			
            WriteStartDocument();           
            // The root element stays open until WriteXMLEnd, so every record written in between
            // becomes its child.
            WriteStartElement("MP3FileDB");
        }

        /// <summary>
        /// Children are written in the same order AppendNode uses, so records from either path
        /// share one layout.
        /// </summary>
        public void WriteXMLRecord(MP3FileDesc mdf)
        {
            WriteStartElement("MP3FileDesc");
            WriteElementString("File", mdf.File);
            WriteElementString("Title", mdf.Title);
            WriteElementString("Artist", mdf.Artist);
            WriteElementString("Album", mdf.Album);
            WriteElementString("Year", mdf.Year);
            WriteElementString("Genre", mdf.Genre);
            WriteElementString("Track", mdf.Track);
            WriteElementString("Comment", mdf.Comment);            
            WriteEndElement();
        }

        public void WriteXMLEnd()
        {
            // This closes the root opened in WriteXMLStart; Close then also closes the underlying
            // stream, so no more writes are possible.
            WriteEndElement();
			WriteEndDocument();
            Close();			
        }

        // appends a new node
        public static string AppendNode(string dbPath, MP3FileDesc mdf)
        {
            XmlDocument xmldoc = new XmlDocument();
            // A null resolver stops the load from fetching external DTDs or entities.
            xmldoc.XmlResolver = null;
            xmldoc.Load(dbPath);
            XmlNode rootNode = xmldoc.DocumentElement;            

            // check if XML document has any new node to be inserted or deleted            
            XmlNodeList allNodes = rootNode.SelectNodes("//File");            
            // "//File" matches File elements at any depth, and the match is exact, case-sensitive
            // text; on a duplicate the method returns before saving, leaving the file untouched.
            foreach(XmlNode xmlNode in allNodes)
            {
                if(xmlNode.InnerText == mdf.File)
                    return "File entry already exists";
            }

            // The new record is added as the last child of the root.
            XmlNode rootNodeNew     = xmldoc.CreateNode(XmlNodeType.Element,"MP3FileDesc",   "");
            xmldoc.DocumentElement.AppendChild(rootNodeNew);

            XmlNode fileNode = xmldoc.CreateNode(XmlNodeType.Element,"File","");
            fileNode.InnerText = mdf.File;
            rootNodeNew.AppendChild(fileNode);

            XmlNode titleNode = xmldoc.CreateNode(XmlNodeType.Element,"Title","");
            titleNode.InnerText = mdf.Title;
            rootNodeNew.AppendChild(titleNode);

            XmlNode artistNode = xmldoc.CreateNode(XmlNodeType.Element,"Artist","");
            artistNode.InnerText = mdf.Artist;
            rootNodeNew.AppendChild(artistNode);

            XmlNode albumNode = xmldoc.CreateNode(XmlNodeType.Element,"Album","");
            albumNode.InnerText = mdf.Album;
            rootNodeNew.AppendChild(albumNode);

            // append year node
            XmlNode yearNode = xmldoc.CreateNode(XmlNodeType.Element, "Year", "");
            yearNode.InnerText = mdf.Year;
            rootNodeNew.AppendChild(yearNode);

            // append genre node
            XmlNode genreNode = xmldoc.CreateNode(XmlNodeType.Element, "Genre", "");
            genreNode.InnerText = mdf.Genre;
            rootNodeNew.AppendChild(genreNode);

            // append track node
            XmlNode trackNode = xmldoc.CreateNode(XmlNodeType.Element, "Track", "");
            trackNode.InnerText = mdf.Track;
            rootNodeNew.AppendChild(trackNode);

            // append comment node
            XmlNode commentNode = xmldoc.CreateNode(XmlNodeType.Element, "Comment", "");
            commentNode.InnerText = mdf.Comment;
            rootNodeNew.AppendChild(commentNode);


            // Save rewrites the whole file at dbPath with the updated document.
            xmldoc.Save(dbPath);
            return "File entry append successful";            
        }    
    
        // delete a particular node
        public static string DeleteNode(string dbPath, MP3FileDesc mdf)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(dbPath);

            // check if XML document has any new node to be inserted or deleted
            XmlNode rootNode = xmldoc.DocumentElement;
            
            XmlNodeList allNodes = rootNode.SelectNodes("//File");
            bool finish = false;
            // Only the first matching record is removed, even if the same file appears more than
            // once.
            foreach(XmlNode xmlNode in allNodes)
            {
                if(xmlNode.InnerText == mdf.File) 
                {                    
                    // RemoveChild needs the record to be a direct child of the root; a File nested
                    // deeper would make it throw.
                    rootNode.RemoveChild(xmlNode.ParentNode);                    
                    finish = true;
                    break;
                }
            }
            // The document is saved even when nothing was removed.
            xmldoc.Save(dbPath);    

            if(finish)                             
                return "File entry delete successful";            
            else
                return "No file entry found to delete";            
        }    

    }
}
