/*
 * Reads string values out of XML nodes by XPath, and turns a path string into a short hashed id.
 * The CData readers take the text of a child of the selected node. The Node readers take the
 * selected node's own Value and fall back to a CDATA child. Every reader returns null instead of
 * throwing when the start node is null, the XPath selects nothing, or the wanted child is missing,
 * so callers can read optional settings one after another.
 */
using System;
using System.Text;
using System.Xml;
using System.Security.Cryptography;

namespace Calrivex.Lib.Compatibility
{
    public static class CompatibilityHelper
    {
        public static string StringFromCData(this XmlNode node, string xpath)
        {
            if (node == null)
                return null;

            XmlNode tempNode = node.SelectSingleNode(xpath);
            if (tempNode == null)
            {
                return null;
            }
            // An element with no children gives null here, because the node list indexer yields
            // null past its end.
            XmlNode childNode = tempNode.ChildNodes[0];
            if (childNode == null)
            {
                return null;
            }
            return childNode.InnerText;
        }

        public static string StringFromCData(XmlNode node, string xpath, int index)
        {
            if (node == null)
                return null;

            XmlNode tempNode = node.SelectSingleNode(xpath);
            if (tempNode == null)
            {
                return null;
            }
            if (index >= tempNode.ChildNodes.Count || index < 0)
            {
                return null;
            }
            // A child at that index that is not a CDATA section, for example plain text or
            // whitespace, gives null here and is caught by the null check below.
            XmlCDataSection childNode = tempNode.ChildNodes[index] as XmlCDataSection;
            if (childNode == null)
            {
                return null;
            }
            return childNode.InnerText;
        }
        public static string StringFromNode(this XmlNode node, string xpath)
        {
            if (node == null)
                return null;

            string value = null;
            XmlNode xmlNode = node.SelectSingleNode(xpath);
            if (xmlNode == null)
            {
                return null;
            }
            // Attributes, text nodes and CDATA nodes carry a Value, so "Connection/Uri/text()"
            // returns the text directly. An element's Value is null, and then a result comes only
            // from an element whose one and only child is CDATA.
            if (xmlNode.Value != null)
            {
                value = xmlNode.Value;
            }
            else if (xmlNode.ChildNodes.Count == 1)
            {
                if (xmlNode.ChildNodes[0] is XmlCDataSection)
                {
                    value = ((XmlCDataSection)xmlNode.ChildNodes[0]).Value;
                }
            }
            return value;
        }
        public static string StringFromNode(XmlNode node, string xpath, int index)
        {
            if (node == null)
                return null;

            string value = null;
            XmlNode xmlNode = node.SelectSingleNode(xpath);
            if (xmlNode == null)
            {
                return null;
            }
            if (xmlNode.Value != null)
            {
                value = xmlNode.Value;
            }
            else
            {
                // The index is checked only when the selected node is an element. For a node with
                // its own Value the index is ignored.
                if (index >= xmlNode.ChildNodes.Count || index < 0)
                {
                    return null;
                }
                if (xmlNode.ChildNodes[index] is XmlCDataSection)
                {
                    value = ((XmlCDataSection)xmlNode.ChildNodes[index]).Value;
                }
            }
            return value;
        }
        /// <summary>
        /// The path's UTF-16 little-endian bytes are hashed with MD5, and the 16-byte digest is
        /// Base64 encoded, so the result is always 24 characters ending in "==". Equal paths give
        /// equal ids, and a null path makes GetBytes throw.
        /// </summary>
        public static string PathToId(string path)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            UnicodeEncoding encoding = new UnicodeEncoding();
            byte[] pathHash = md5.ComputeHash(encoding.GetBytes(path));
            string hashBase64 = Convert.ToBase64String(pathHash);
            return hashBase64;
        }
    }
}
