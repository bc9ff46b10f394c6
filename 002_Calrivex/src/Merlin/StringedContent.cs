namespace Calrivex.Merlin
{
    /// <summary>
    /// The raw string content of a node, with the node type it was stored as.
    /// </summary>
    public class StringedContent
    {
        public StringedContent(string content, NodeType type)
        {
            Content = content;
            Type = type;
        }

        public string Content { get; private set; }
        public NodeType Type { get; private set; }
    }
}
