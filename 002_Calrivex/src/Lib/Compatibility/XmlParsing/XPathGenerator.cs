/*
 * Reads an XML file and builds a list of XPath expressions for its elements and attributes. The
 * constructor does all the work. XMLReading flattens every element and CDATA node into an XMLData
 * entry holding its parent's name, its attributes and its text. Element names are then grouped by
 * depth into elementsOnLevel, and recursiveStringGenerator walks down from the root's children to
 * fill listOfXpath. Entries are linked only by element name, so elements sharing a name anywhere
 * in the document share their child lists, and repeated sibling names give repeated paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.IO;

namespace Calrivex.Lib.Compatibility.XmlParsing
{
    /// <summary>
    /// One flattened node: its element name (or "CDATA"), whether it is a CDATA section, and
    /// key/value pairs holding the parent element name, an attribute marker, each attribute and the
    /// node's text.
    /// </summary>
    class XMLData
    {
        public string ElementName { get; set; }

        public List<KeyValuePair<string, string>> KeyValueList { get; set; }

        public bool isCDataElement { get; set; }

        public XMLData()
        {

        }

        public XMLData(string element, bool isCdata, List<KeyValuePair<string, string>> kvpair)
        {
            ElementName = element;
            isCDataElement = isCdata;
            KeyValueList = kvpair;
        }
    }
    class XMLDataHolder : List<XMLData>
    {
        public XMLDataHolder()
        {

        }

    }
    class XPathGenerator
    {

        public XMLDataHolder data { get; set; }

        public List<KeyValuePair<string, string>> kvpairs { get; set; }

        public string XMLString { get; set; }

        /// <summary>
        /// Maps depth (0 for the root) to the names found at that depth; because children are
        /// matched by parent name only, a level can list a name more than once.
        /// </summary>
        public Dictionary<int, List<string>> elementsOnLevel { get; set; }

        /// <summary>
        /// The root path and its attribute paths come first, then for each root child its
        /// descendant paths, its own path and its attribute paths.
        /// </summary>
        public List<string> listOfXpath { get; set; }

        public XPathGenerator(string filePath)
        {
            data = new XMLDataHolder();
            kvpairs = new List<KeyValuePair<string, string>>();
            // Open and Read XML file
            try
            {
                Stream inStream = File.Open(filePath, FileMode.Open, FileAccess.Read);
                StreamReader srXML = new StreamReader(inStream);
                XMLString = srXML.ReadToEnd();
                inStream.Close();
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
            XElement xml;
            // DTDs are parsed, but with XmlResolver set to null no external resources are fetched;
            // IgnoreWhitespace drops whitespace-only text so it never becomes a node.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null, IgnoreWhitespace = true };
            using (XmlReader reader = XmlReader.Create(new StringReader(XMLString), settings))
            {
                xml = XElement.Load(reader);
            }
            // Only element and CDATA nodes are recorded, in document order, so the root is always
            // the first entry, also when it has no child elements.
            foreach (XNode item in xml.DescendantNodesAndSelf())
            {
                XmlNodeType nType = item.NodeType;
                if (new List<XmlNodeType> { XmlNodeType.Element, XmlNodeType.CDATA }.Contains(nType))
                {
                    // Comments, processing instructions and plain text nodes are passed over; text
                    // reaches the entries through ValueOfTag instead.
                    data = XMLReading(data, kvpairs, item);
                }
            }

            //************ Method to define the hierarchy of xml values. **********************

            List<XMLData> sortdata = data.Cast<XMLData>().ToList();
            string rootElementName = data.First().ElementName.ToString();
            int rootLevel = 0;
            elementsOnLevel = new Dictionary<int, List<string>>();
            elementsOnLevel.Add(rootLevel++, new List<string>() { rootElementName.ToString() });

            // If the root has no child elements, level 1 is not added and the loop below does not
            // run.
            List<string> underElements = sortdata.Where(w => w.KeyValueList.Any(w2 => w2.Key == "parentElement" && w2.Value == rootElementName)).Select(s => s.ElementName).ToList();
            if (underElements.Count > 0)
                elementsOnLevel.Add(rootLevel++, underElements);

            // Each pass finds children of the previous level by name; the last level added is
            // empty unless the level count reaches the number of recorded entries.
            while (underElements.Count > 0 && rootLevel <= sortdata.Count)
            {
                // Example: root r with children a and b, where a has child c, gives the levels
                // {0:[r], 1:[a,b], 2:[c], 3:[]}.
                underElements = sortdata.Where(w => w.KeyValueList.Any(w2 => w2.Key == "parentElement" && underElements.Contains(w2.Value))).Select(s => s.ElementName).ToList();
                elementsOnLevel.Add(rootLevel++, underElements);
            }
            //**********************************************************************************

            //****************** Recursive Method to generate the list of Xpath. *******************

            List<XMLData> resultlist = sortdata.Where(w => w.KeyValueList.Any(w2 => w2.Key == "parentElement" && w2.Value == rootElementName)).ToList();
            List<string> xPathResult = new List<string>();
            listOfXpath = new List<string>();
            listOfXpath.Add("/" + rootElementName);
            XMLData containsAttributes = sortdata.First();
            // Marker keys are skipped, so only real root attributes become paths; an attribute
            // literally named like one of the markers is skipped too.
            foreach (KeyValuePair<string, string> kval in containsAttributes.KeyValueList)
            {
                if (!new List<string> { "elementHasAttributes", "parentElement", "ValueOfTag" }.Contains(kval.Key.ToString())) //Skip the Key from the list below.
                {
                    listOfXpath.Add("/" + rootElementName + "/@" + kval.Key.ToString());
                }
            }
            // resultlist holds the root's direct children, CDATA entries included. For each child,
            // the paths of its descendants are added before the child's own path and its attribute
            // paths.
            foreach (XMLData item in resultlist)
            {
                string elementName = item.ElementName;
                string combineXPath = "/" + rootElementName + "/" + elementName;
                // Reassigning resultlist does not affect this foreach, which keeps enumerating the
                // list it started with; the new value holds the children matched by name.
                resultlist = sortdata.Where(w => w.KeyValueList.Any(w2 => w2.Key == "parentElement" && w2.Value == elementName)).ToList();
                if (resultlist.Count() > 0)
                {
                    recursiveStringGenerator(sortdata, resultlist, combineXPath, listOfXpath, combineXPath);
                }
                listOfXpath.Add(combineXPath);
                foreach (KeyValuePair<string, string> kval in item.KeyValueList)
                {
                    if (!new List<string> { "elementHasAttributes", "parentElement", "ValueOfTag" }.Contains(kval.Key.ToString())) //Skip the Keys from the list below.
                    {
                        listOfXpath.Add(combineXPath + "/@" + kval.Key.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Builds one entry for an element or CDATA node, appends it to data and returns the same
        /// holder. A fresh key/value list is created on each call, so the list passed in stays
        /// untouched.
        /// </summary>
        private static XMLDataHolder XMLReading(XMLDataHolder data, List<KeyValuePair<string, string>> kvpairs, XNode e)
        {
            // Get all Attributes
            bool isCData = false;
            if ((e as XCData) != null)
            {
                isCData = true;
            }
            kvpairs = new List<KeyValuePair<string, string>>();
            if ((e as XElement) != null)  // Check if Element is not a XCData
            {
                if (((XElement)e).Parent != null)  //If parent elements exists, then parent element string gets passes to kaypairsList.
                {
                    // The root element has no parent and so gets no parentElement pair, which is
                    // why the root-children queries match only real children.
                    kvpairs.Add(new KeyValuePair<string, string>("parentElement", e.Parent.Name.ToString()));
                }
            }
            else if ((e as XCData) != null)   // If element is a XCData use Parent element as parent
            {
                // A CDATA section takes its containing element's name as its parent.
                kvpairs.Add(new KeyValuePair<string, string>("parentElement", e.Parent.Name.ToString()));
            }
            if (e is XElement && ((XElement)e).HasAttributes)  //Check if element contains any attributes, if YES get all the attributes. 
            {
                // The marker value is the string "True", which recursiveStringGenerator compares
                // against.
                kvpairs.Add(new KeyValuePair<string, string>("elementHasAttributes", (true).ToString()));
                foreach (XAttribute att in ((XElement)e).Attributes().ToList())
                {
                    kvpairs.Add(new KeyValuePair<string, string>(att.Name.ToString(), att.Value));
                }
            }
            if (!isCData)  //If element is not a XCdata, then add the element name to list.
            {
                // XElement.Value is never null, so every element without child elements gets
                // ValueOfTag, an empty string for an empty element; elements with children get
                // none. Names come from XName.ToString, which includes the namespace in braces for
                // namespaced elements.
                if (((XElement)e).Value != null && !((XElement)e).HasElements)  //If element has any Values
                {
                    kvpairs.Add(new KeyValuePair<string, string>("ValueOfTag", ((XElement)e).Value.ToString()));
                }
                data.Add(new XMLData(((XElement)e).Name.ToString(), isCData, kvpairs));
            }
            else
            {
                if (((XCData)e).Value != null) // if its a XCData 
                {
                    kvpairs.Add(new KeyValuePair<string, string>("ValueOfTag", ((XCData)e).Value.ToString()));
                }
                data.Add(new XMLData("CDATA", isCData, kvpairs));
            }
            kvpairs = new List<KeyValuePair<string, string>>();
            return data;
        }
        /// <summary>
        /// Adds paths depth-first under rootPreFix for each entry, skipping CDATA; each element's
        /// path is followed by its attribute paths and then by its children's paths.
        /// </summary>
        private static void recursiveStringGenerator(List<XMLData> datalist, List<XMLData> resultlist, string combineXPath, List<string> listOfXpath, string rootPreFix)
        {
            foreach (XMLData listElement in resultlist)
            {
                if (listElement.ElementName == "CDATA")
                {
                    continue;
                }
                combineXPath = rootPreFix + "/" + listElement.ElementName;
                listOfXpath.Add(combineXPath);
                if (listElement.KeyValueList.Where(w => w.Key == "elementHasAttributes" && w.Value == "True").ToList().Count() > 0) // Check if Element has attributes
                {
                    foreach (KeyValuePair<string, string> kval in listElement.KeyValueList)
                    {
                        if (!new List<string> { "elementHasAttributes", "parentElement", "ValueOfTag" }.Contains(kval.Key.ToString())) //Skip the Keys from the list below.
                        {
                            listOfXpath.Add(rootPreFix + "/" + listElement.ElementName + "/@" + kval.Key.ToString());  //if yes add all attriutes.
                        }
                    }
                }
                resultlist = datalist.Where(w => w.KeyValueList.Any(w2 => w2.Key == "parentElement" && w2.Value == listElement.ElementName)).ToList();
                // Recursion stops when the element name already appears as a segment of the
                // prefix, which ends the cycle that name matching would otherwise cause. For
                // example, under /r/item a child named item gets the path /r/item/item but is not
                // expanded further.
                if (resultlist.Count() > 0 && !(rootPreFix + "/").Contains("/" + listElement.ElementName + "/"))
                {
                    recursiveStringGenerator(datalist, resultlist, combineXPath, listOfXpath, combineXPath);
                }
            }
        }
    }
}
