/*
 * Captures where a repository Node lives as plain settable values: its path, identifier, caption,
 * the name of its NodeType and the kind of source that holds it. The identifier is stored as a
 * string in IdString, and Identity converts between that string and a Guid.
 */
using System;
using Calrivex.Lib.Objects;

namespace Calrivex.Merlin
{
    public class RepositoryLink
    {
        private string documentType;
        private string path;
        private string idString;
        private LocationTypeEnum type;
        private string caption;

        public RepositoryLink()
        {
        }

        /// <summary>
        /// Copies the node's values once; later changes to the node are not reflected.
        /// GetSourceType throws when the node's source is null or of an unlisted type.
        /// </summary>
        public RepositoryLink(Node node)
        {
            Path = node.Path;
            Identity = node.Identifier;
            Type = GetSourceType(node.Source);
            Caption = node.Caption;
            // The node type is kept by its enum name, for example "Analysis".
            DocumentType = ((node.Type)).ToString();
        }

        public string DocumentType
        {
            get { return documentType; }
            set { documentType = value; }
        }

        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        /// <summary>
        /// The getter parses IdString on every read, so it throws while IdString is still null, as
        /// after the parameterless constructor, or when it holds text that is not a Guid.
        /// </summary>
        public Guid Identity
        {
            get { return new Guid(idString); }
            set { idString = value.ToString(); }
        }

        public string IdString
        {
            get { return idString; }
            set { idString = value; }
        }

        public LocationTypeEnum Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        /// <summary>
        /// Maps file-system sources to Disk, WebDAV to WebDAV and SQL to Server; anything else,
        /// null included, throws.
        /// </summary>
        public static LocationTypeEnum GetSourceType(ISource source)
        {
            if (source is FileSystemSource)
            {
                return LocationTypeEnum.Disk;
            }
            else
            {
                if (source is WebDavSource)
                {
                    return LocationTypeEnum.WebDAV;
                }
                else
                {
                    if (source is SqlDbSource)
                    {
                        return LocationTypeEnum.Server;
                    }
                    else
                    {
                        throw new Exception("Unknown source type!");
                    }
                }
            }
        }
    }
}
