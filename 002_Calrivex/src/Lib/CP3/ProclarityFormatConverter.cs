/*
 * Reads a file by finding XML fragments in its raw bytes and turns them into briefing books, MD
 * stores and briefing pages. Loading scans the bytes for each opening and closing tag, pairs the
 * nth opening offset with the nth closing offset, and parses each slice as its own XmlDocument
 * subclass. The constructor then names the pages from the Page captions in the books' Elements
 * sections, matching by order, and Structure flattens the same sections into a folder and page
 * list. Each page object also yields its connection details and its MDX commands, with named sets
 * and calculated members written out as a WITH clause.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Collections;
using System.Xml;

namespace Calrivex.Lib.CP3
{
    public class ProclarityFormatConverter
    {
        private string fileName;
        /// <summary>
        /// Load replaces all three lists with new ones, so a reference kept to an old list does not
        /// see later loads.
        /// </summary>
        private List<BriefingBook3> briefingBooks = new List<BriefingBook3>();
        private List<MDStore> mdStores = new List<MDStore>();
        private List<BriefingPage3> briefingPages = new List<BriefingPage3>();

        /// <summary>
        /// Loads the file at once, so a missing or unreadable file throws from the constructor.
        /// Page names are then assigned by position: the nth Page element found under the books'
        /// Elements nodes goes to the nth BriefingPage3 loaded from the file.
        /// </summary>
        public ProclarityFormatConverter(string fn)
        {
            this.FileName = fn;
            this.Load();

            try
            {
                // Find Browser section
                XmlNode n;
                int index = 0;
                foreach (BriefingBook3 b in this.BriefingBooks)
                {
                    // The //Elements path returns the first Elements element anywhere in the book,
                    // and only its direct children are checked, so Page elements inside Folder
                    // elements are not counted in this pass.
                    n = b.SelectSingleNode("//Elements");
                    if (n != null)
                    {
                        // The count continues across books, following the file order of pages.
                        foreach (XmlNode p in n.ChildNodes)
                        {
                            if (p.Name == "Page")
                            {
                                // Any failure, such as more Page elements than loaded pages or a
                                // Page without a Caption attribute, goes to the empty catch and
                                // stops the naming, leaving the remaining pages with a null
                                // PageName.
                                this.briefingPages[index].PageName = p.Attributes["Caption"].InnerText;
                                index++;
                            }
                        }
                    }
                }
            }
            catch { }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public List<BriefingBook3> BriefingBooks
        {
            get { return briefingBooks; }
            set { briefingBooks = value; }
        }

        public List<MDStore> MDStores
        {
            get { return mdStores; }
            set { mdStores = value; }
        }

        public List<BriefingPage3> BriefingPages
        {
            get { return briefingPages; }
            set { briefingPages = value; }
        }

        /// <summary>
        /// Resets all three lists, then reads each kind of fragment in turn. The three passes share
        /// one stream, opened with FileShare.ReadWrite, and the finally block closes it even when
        /// parsing throws.
        /// </summary>
        public void Load()
        {
            BriefingBooks = new List<BriefingBook3>();
            MDStores = new List<MDStore>();
            BriefingPages = new List<BriefingPage3>();

            FileStream fs = new FileStream(this.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                // The book's opening tag has no closing bracket, so it also matches a tag that
                // carries attributes. The other two tags match only in their bare form.
                this.Load<BriefingBook3>(fs, this.BriefingBooks, "<BriefingBook3", "</BriefingBook3>");
                this.Load<MDStore>(fs, this.MDStores, "<MDStore>", "</MDStore>");
                this.Load<BriefingPage3>(fs, this.BriefingPages, "<BriefingPage3>", "</BriefingPage3>");
            }
            finally
            {
                fs.Close();
            }
        }

        /// <summary>
        /// Recomputed on each read. Folders and pages are listed depth-first in document order,
        /// with nested captions joined by -[splitpoint]-, and each page entry's Type is then
        /// replaced by its running page number. For a folder A holding page P, followed by a
        /// top-level page Q, the result is folder;A, 0;A-[splitpoint]-P and 1;Q.
        /// </summary>
        public List<StructureEntry> Structure
        {
            get 
            {
                // Extract structure information
                List<StructureEntry> values = new List<StructureEntry>();

                try
                {
                    // Find Browser section
                    XmlNode n;
                    foreach (BriefingBook3 b in this.BriefingBooks)
                    {
                        n = b.SelectSingleNode("//Elements");
                        if (n != null)
                        {
                            foreach (XmlNode m in n.ChildNodes)
                            {
                                switch (m.Name)
                                {
                                    case "Folder":
                                        values.Add(new StructureEntry("folder", m.Attributes["Caption"].InnerText));
                                        values.AddRange(GetFolderStructure(m, m.Attributes["Caption"].InnerText));
                                        break;
                                    case "Page":
                                        values.Add(new StructureEntry("page", m.Attributes["Caption"].InnerText));
                                        break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex) { Utility.E(ex, true); }

                // Set page number
                int index = 0;
                // Numbering runs over the whole list, across books and folders, so a page's number
                // is its position among all pages. Entries whose Type is folder keep it.
                foreach (StructureEntry sn in values)
                {
                    if (sn.Type == "page")
                    {
                        sn.Type = index.ToString();
                        index++;
                    }
                }

                return values; 
            }
        }

        /// <summary>
        /// Returns entries for everything below startingNode, with captions prefixed by the parent
        /// path. An Elements child adds no path segment, so pages in a folder's Elements list still
        /// take the folder's caption as their prefix, and each nested Folder adds one more
        /// -[splitpoint]- segment.
        /// </summary>
        private List<StructureEntry> GetFolderStructure(XmlNode startingNode, string parent)
        {
            List<StructureEntry> values = new List<StructureEntry>();
            foreach (XmlNode m in startingNode.ChildNodes)
            {
                switch (m.Name)
                {
                    case "Elements":
                        values.AddRange(GetFolderStructure(m, parent));
                        break;
                    case "Folder":
                        values.Add(new StructureEntry("folder", parent + "-[splitpoint]-" + m.Attributes["Caption"].InnerText));
                        values.AddRange(GetFolderStructure(m, parent + "-[splitpoint]-" + m.Attributes["Caption"].InnerText));
                        break;
                    case "Page":
                        values.Add(new StructureEntry("page", parent + "-[splitpoint]-" + m.Attributes["Caption"].InnerText));
                        break;
                }
            }

            return values;
        }

        /// <summary>
        /// A mutable pair, because Structure rewrites Type in place after building the list.
        /// </summary>
        public class StructureEntry
        {
            public string Type;
            public string Caption;

            public StructureEntry() { }
            public StructureEntry(string type, string caption)
            {
                this.Type = type;
                this.Caption = caption;
            }

            public override string ToString()
            {
                // Produces Type;Caption, for example 0;A-[splitpoint]-P. A semicolon inside a
                // caption is not escaped.
                return string.Format("{0};{1}", this.Type, this.Caption);
            }
        }

        /// <summary>
        /// Finds every byte offset of startingTag and of endingTag across the whole file, then
        /// treats the ith start and the ith end as one fragment. For a start at 100 and an end tag
        /// &lt;/MDStore&gt; at 500, the length is 500 + 10 - 100 = 410, which covers bytes 100 to
        /// 509. The pairing assumes the tags do not nest and occur in equal numbers; more starts
        /// than ends throws IndexOutOfRangeException. endingTag.Length counts characters, and that
        /// equals the byte count because the tags are ASCII.
        /// </summary>
        private void Load<T>(FileStream fs, IList destination, string startingTag, string endingTag)
        {
            IProclarityFile type;
            int length;
            // Determine size of each MD store
            byte[] startSequence = Encoding.UTF8.GetBytes(startingTag);
            // BFind opens the file again by name and scans it in 262144-byte chunks. The limit of
            // -1 means there is no cap on matches.
            int[] starting = BFind(startSequence, FileName, 262144, -1);
            startSequence = Encoding.UTF8.GetBytes(endingTag);
            int[] ending = BFind(startSequence, FileName, 262144, -1);

            string data;
            for (int i = 0; i < starting.Length; i++)
            {
                // T needs a public parameterless constructor and must implement IProclarityFile,
                // or the cast throws InvalidCastException. Every type passed here is an
                // XmlDocument subclass, and its LoadXml parses the slice.
                type = (IProclarityFile)Activator.CreateInstance(typeof(T));
                length = (ending[i] + endingTag.Length) - starting[i];

                data = this.Load(fs, starting[i], length);
                type.LoadXml(data);

                destination.Add(type);
            }
        }

        /// <summary>
        /// Offsets come from a byte search, so the slice is cut on bytes before it is decoded as
        /// UTF-8, which keeps multi-byte characters whole inside a fragment.
        /// </summary>
        private string Load(FileStream fs, int startOffset, int length)
        {
            byte[] data = new byte[length];
            fs.Seek(startOffset, SeekOrigin.Begin);
            fs.Read(data, 0, length);

            return Encoding.UTF8.GetString(data);
        }

        /// <summary>
        /// Lets Load&lt;T&gt; fill any fragment type through one call after creating it by
        /// reflection.
        /// </summary>
        public interface IProclarityFile
        {
            void LoadXml(string xml);
        }

        /// <summary>
        /// GEts the number of occurences of text in the file, and provides the index of each occurence.
        /// </summary>
        /// <param name="needle">The text to be found.</param>
        /// <param name="path">The file's path.</param>
        /// <param name="buffersize">The size of the buffer to be read at at one time.</param>
        /// <param name="limit">The maximum number of values to be found</param>
        /// <returns>Starting indexes of found occurences.</returns>
        public static int[] BFind(byte[] needle, string path, int buffersize, int limit)
        {
            // Opens its own read stream by path, independent of any stream the caller holds, and
            // closes it before returning.
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            BinaryReader b = new BinaryReader(fs);
            FileInfo info = new FileInfo(fs.Name);

            List<int> found = new List<int>();

            byte[] straw;
            // step counts the needle bytes matched so far, begin is the file offset where the
            // current partial match started or -1, and iter is the file offset of the current
            // chunk's first byte.
            int step = 0;
            int begin = -1;
            int iter = 0;

            bool found2 = false;
            bool all = false; // used for multiple file breaks

            while (fs.Position != info.Length)
            {
                // A chunk is buffersize bytes, or whatever remains at the end of the file. A
                // negative buffersize reads up to the whole file length at once.
                if (buffersize + fs.Position > info.Length) //read what's left
                    straw = b.ReadBytes(Convert.ToInt32(info.Length - fs.Position));
                else if (buffersize < 0)
                    straw = b.ReadBytes(Convert.ToInt32(info.Length));
                else
                    straw = b.ReadBytes(buffersize);

                for (int j = 0; j < straw.Length; j++)
                    if (needle[step] == straw[j])
                    {
                        if (begin == -1)
                        {
                            found2 = true;
                            begin = iter + j;
                        }
                        // A complete match records its start unless limit matches are already
                        // stored. With a limit of -1 the search never stops early; reaching a
                        // limit sets all, which breaks out of both loops. After a match the scan
                        // goes on past its end, so matches never overlap.
                        if (step == needle.Length - 1)
                        {
                            if (limit != found.Count || limit == -1)
                                found.Add(begin);
                            else
                            {
                                all = true;
                                break;
                            }
                            step = 0;
                            begin = -1;
                        }
                        else
                            step++;
                    }
                    else
                        if (found2)
                        {
                            // After a partial match fails, scanning restarts one byte after begin.
                            // If the partial match began in an earlier chunk, j - step is
                            // negative: the stream moves back to begin + 1, iter is set so that
                            // the iter += buffersize below returns it to begin + 1, and the inner
                            // loop ends. Otherwise j moves back by step, so the loop's j++ lands
                            // on begin + 1 within this chunk. Searching aab for ab, the mismatch
                            // at j = 1 sets j to 0, the scan resumes at j = 1, and the match is
                            // found at offset 1.
                            if (Math.Sign(j - step) == -1)
                            {
                                iter = begin + 1;
                                fs.Position = iter;
                                iter -= buffersize;
                                j = straw.Length;
                            }
                            else
                                j -= step;

                            step = 0;
                            begin = -1;
                            found2 = false;
                        }

                if (all) break;
                iter += buffersize;
            }

            b.Close();
            fs.Close();

            // Offsets come out in ascending file order, which Load<T> relies on when it pairs
            // starts with ends.
            int[] actual = new int[found.Count];
            for (int i = 0; i < actual.Length; i++)
                actual[i] = found[i];

            return actual;
        }

        /// <summary>
        /// Each fragment type is an XmlDocument that satisfies IProclarityFile through
        /// XmlDocument's own public LoadXml(string). XmlResolver is set to null, so external
        /// resources a fragment refers to are not resolved while it loads.
        /// </summary>
        public class BriefingBook3 : System.Xml.XmlDocument, ProclarityFormatConverter.IProclarityFile
        {
            public BriefingBook3()
            {
                this.XmlResolver = null;
            }
        }

        /// <summary>
        /// A page fragment. PageName does not come from the XML; only the converter's constructor
        /// sets it.
        /// </summary>
        public class BriefingPage3 : System.Xml.XmlDocument, ProclarityFormatConverter.IProclarityFile
        {
            private string pageName;

            public BriefingPage3()
            {
                this.XmlResolver = null;
            }

            public string PageName
            {
                get { return pageName; }
                set { pageName = value; }
            }

            /// <summary>
            /// Takes the Name attribute of /BriefingPage3/ConnectionInfo/Cube and drops its first
            /// and last characters, so [abc] becomes abc. If an element or attribute is missing,
            /// the exception goes to Utility.E and null is returned. A value shorter than two
            /// characters makes Substring throw after name is already set, so the raw value is
            /// returned.
            /// </summary>
            public string Cube
            {
                get
                {
                    string name = null;
                    try
                    {
                        name = this["BriefingPage3"]["ConnectionInfo"]["Cube"].Attributes["Name"].Value;
                        name = name.Substring(1, name.Length - 2);
                    }
                    catch (Exception ex) { Utility.E(ex, true); }

                    return name;
                }
            }

            /// <summary>
            /// Same lookup as Cube, for the Catalog element. The value is returned untrimmed, or
            /// null when any part is missing.
            /// </summary>
            public string Database
            {
                get
                {
                    string name = null;
                    try
                    {
                        name = this["BriefingPage3"]["ConnectionInfo"]["Catalog"].Attributes["Name"].Value;
                    }
                    catch (Exception ex) { Utility.E(ex, true); }

                    return name;
                }
            }

            /// <summary>
            /// Reads ConnectionInfo/Server the same way. ConstructConnectionString depends on this
            /// and on Database.
            /// </summary>
            public string Server
            {
                get
                {
                    string name = null;
                    try
                    {
                        name = this["BriefingPage3"]["ConnectionInfo"]["Server"].Attributes["Name"].Value;
                    }
                    catch (Exception ex) { Utility.E(ex, true); }

                    return name;
                }
            }

            /// <summary>
            /// Builds one query per Commands/Command/MDX element. The DDLObjects sibling of each
            /// MDX element supplies named sets and calculated members, which become a WITH clause
            /// of SET and then MEMBER definitions placed before the query text, each group in the
            /// sorted order of its names. The four lists are cleared for every command, so
            /// definitions never carry over to the next one.
            /// </summary>
            public System.Collections.Generic.List<string> MdxCommands
            {
                get
                {
                    System.Collections.Generic.List<string> commands = new List<string>();

                    try
                    {
                        XmlNodeList nameNodes = this.SelectNodes("/BriefingPage3/Commands/Command/MDX");

                        XmlNode ddlObjects;
                        System.Collections.Generic.SortedList<string, string> namedSets = new System.Collections.Generic.SortedList<string, string>();
                        System.Collections.Generic.SortedList<string, KeyValuePair<string, string>> members = new System.Collections.Generic.SortedList<string, KeyValuePair<string, string>>();
                        System.Collections.Generic.SortedList<string, string> formats = new System.Collections.Generic.SortedList<string, string>();
                        System.Collections.Generic.SortedList<string, int> orders = new System.Collections.Generic.SortedList<string, int>();

                        string mdx;
                        string pre = string.Empty;
                        string key;
                        foreach (XmlNode n in nameNodes)
                        {
                            pre = string.Empty;
                            namedSets.Clear();
                            members.Clear();
                            formats.Clear();
                            orders.Clear();
                            ddlObjects = n.ParentNode.SelectSingleNode("DDLObjects");
                            if (ddlObjects != null)
                            {
                                foreach (XmlNode di in ddlObjects.ChildNodes)
                                {
                                    switch (di.Name)
                                    {
                                        case "NamedSet":
                                            // SortedList.Add throws on a duplicate name. For named
                                            // sets and members that exception reaches the outer
                                            // catch and ends the whole property, which then
                                            // returns only the commands built so far.
                                            namedSets.Add(di.Attributes["Name"].Value, di.Attributes["MDX"].Value);
                                            break;
                                        case "CalculatedMember":
                                            // A missing Format attribute or a duplicate name is
                                            // swallowed, and that member then gets no
                                            // FORMAT_STRING. A member without SolveOrder is stored
                                            // with 0, so it still gets SOLVE_ORDER = 0.
                                            try { formats.Add(di.Attributes["Name"].Value, di.Attributes["Format"].Value); }
                                            catch { }

                                            try { orders.Add(di.Attributes["Name"].Value, di.Attributes["SolveOrder"] != null ? Convert.ToInt32(di.Attributes["SolveOrder"].Value) : 0); }
                                            catch { }

                                            // The member's full name is the Name of a Member
                                            // child, or else of a Hierarchy child, followed by a
                                            // dot and the member's own Name. With neither child,
                                            // the bare Name is used.
                                            if (di.SelectSingleNode("Member") != null)
                                                members.Add(di.Attributes["Name"].Value, new KeyValuePair<string, string>(di.SelectSingleNode("Member").Attributes["Name"].Value + "." + di.Attributes["Name"].Value, di.Attributes["MDX"].Value));
                                            else if (di.SelectSingleNode("Hierarchy") != null)
                                                members.Add(di.Attributes["Name"].Value, new KeyValuePair<string, string>(di.SelectSingleNode("Hierarchy").Attributes["Name"].Value + "." + di.Attributes["Name"].Value, di.Attributes["MDX"].Value));
                                            else members.Add(di.Attributes["Name"].Value, new KeyValuePair<string, string>(di.Attributes["Name"].Value, di.Attributes["MDX"].Value));
                                            break;
                                    }
                                }
                            }

                            mdx = n.InnerText;
                            if (namedSets.Count > 0)
                            {
                                foreach (string skey in namedSets.Keys)
                                {
                                    key = skey;
                                    pre += string.Format("SET {0} as\r\n'\r\n{1}\r\n'\r\n", key, namedSets[key]);
                                }
                            }
                            if (members.Count > 0)
                            {
                                foreach (string skey in members.Keys)
                                {
                                    key = skey;
                                    // Each member becomes MEMBER fullname as, then its MDX between
                                    // single-quote lines, then optional FORMAT_STRING and
                                    // SOLVE_ORDER parts. The format value is inserted as it
                                    // stands, without added quotes.
                                    pre += string.Format("MEMBER {0} as\r\n'\r\n{1}\r\n'{2}{3}\r\n"
                                        , members[key].Key
                                        , members[key].Value
                                        , formats.ContainsKey(key) ? ",\r\nFORMAT_STRING = " + formats[key] : string.Empty
                                        , orders.ContainsKey(key) ? ",\r\nSOLVE_ORDER = " + orders[key] : string.Empty);

                                    // Before the WITH clause is prepended, each bare member name
                                    // in the query body is replaced with its full name.
                                    mdx = mdx.Replace(key, members[key].Key);
                                }
                            }
                            if (!string.IsNullOrEmpty(pre))
                                pre = "WITH\r\n" + pre;

                            mdx = pre + mdx;

                            // These replacements run over the whole text, WITH clause included,
                            // and turn each remaining name into a bracketed part of itself. The
                            // part starts just after the first ! found from position 9 (19 for
                            // members) and is key.Length - bangIndex - 6 characters long, so the
                            // name's last five characters are dropped. For a 30-character name
                            // with that ! at 12, the result is [ plus characters 13 to 24 plus ].
                            // Replace matches plain text, so a name that occurs inside another
                            // name is rewritten there too.
                            foreach (string syekey in namedSets.Keys)
                            {
                                key = syekey;
                                mdx = mdx.Replace(key, "[" + key.Substring(key.IndexOf('!', 9) + 1, key.Length - key.IndexOf('!', 9) + 1 - 7) + "]");
                            }
                            foreach (string sukey in members.Keys)
                            {
                                key = sukey;
                                mdx = mdx.Replace(key, "[" + key.Substring(key.IndexOf('!', 19) + 1, key.Length - key.IndexOf('!', 19) + 1 - 7) + "]");
                            }

                            commands.Add(mdx);
                        }
                    }
                    catch (Exception ex) { Utility.E(ex, true); }

                    return commands;
                }
            }

            /// <summary>
            /// Always returns null; no part of the page is read.
            /// </summary>
            public string Location
            {
                get
                {
                    return null;
                }
            }

            /// <summary>
            /// Joins Server and Database into an OLE DB connection string for the MSOLAP provider.
            /// With server s1 and catalog c1 it gives Provider=MSOLAP; Data Source=s1;Initial
            /// Catalog=c1;Persist Security Info=False;. A missing value shows up as empty text,
            /// because the getters return null and concatenating null adds nothing.
            /// </summary>
            public string ConstructConnectionString()
            {
                string connStr = "Provider=MSOLAP; Data Source=" + this.Server + ";Initial Catalog=" + this.Database + ";Persist Security Info=False;";

                return connStr;
            }
        }

        /// <summary>
        /// MD store fragments are parsed and kept in MDStores. The class adds nothing beyond the
        /// null resolver.
        /// </summary>
        public class MDStore : System.Xml.XmlDocument, ProclarityFormatConverter.IProclarityFile
        {
            public MDStore()
            {
                this.XmlResolver = null;
            }
        }
    }
}
