// Stand-in for SyntaxEditor: the event data and handler types of the editor's events.
using System;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public delegate void KeyTypedEventHandler(object sender, KeyTypedEventArgs e);
    public delegate void KeyTypingEventHandler(object sender, KeyTypingEventArgs e);
    public delegate void EditorViewButtonLinkEventHandler(object sender, EditorViewButtonLinkEventArgs e);
    public delegate void PasteDragDropEventHandler(object sender, PasteDragDropEventArgs e);
    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);
    public delegate void AutoReplaceEventHandler(object sender, AutoReplaceEventArgs e);
    public delegate void DocumentModificationEventHandler(object sender, DocumentModificationEventArgs e);
    public delegate void TriggerEventHandler(object sender, TriggerEventArgs e);
    public delegate void FindReplaceStatusChangeEventHandler(object sender, FindReplaceStatusChangeEventArgs e);

    /// <summary>
    /// A key typed into the editor. A character key has its character in KeyChar and Keys.None in
    /// KeyData; an editing key (Back, Delete, Return, Tab, Ctrl+Space) has its Keys in KeyData.
    /// </summary>
    public class KeyTypedEventArgs : EventArgs
    {
        public KeyTypedEventArgs(char keyChar, Keys keyData)
        {
            KeyChar = keyChar;
            KeyData = keyData;
        }

        public char KeyChar { get; private set; }
        public Keys KeyData { get; private set; }
    }

    /// <summary>A key about to be typed; Cancel keeps it out of the document.</summary>
    public class KeyTypingEventArgs : KeyTypedEventArgs
    {
        public KeyTypingEventArgs(char keyChar, Keys keyData)
            : base(keyChar, keyData)
        {
        }

        public bool Cancel { get; set; }
    }

    /// <summary>A command of the view's menu (bookmarks), named by Link.Command.Name.</summary>
    public class EditorViewButtonLinkEventArgs : EventArgs
    {
        public EditorViewButtonLinkEventArgs(string commandName)
        {
            Link = new EditorViewLink(commandName);
        }

        public EditorViewLink Link { get; private set; }
    }

    public class EditorViewLink
    {
        public EditorViewLink(string commandName)
        {
            Command = new EditorCommand(commandName);
        }

        public EditorCommand Command { get; private set; }
    }

    public class EditorCommand
    {
        public EditorCommand(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public enum PasteDragDropSource
    {
        Clipboard,
        CommandProcessor,
        DragAndDrop,
        Ide,
        Web
    }

    /// <summary>Text coming in from the clipboard or a drop; the handler may change Text.</summary>
    public class PasteDragDropEventArgs : EventArgs
    {
        public PasteDragDropEventArgs(PasteDragDropSource source, IDataObject dataObject, DragEventArgs dragEventArgs, string text)
        {
            Source = source;
            DataObject = dataObject;
            DragEventArgs = dragEventArgs;
            Text = text;
        }

        public PasteDragDropSource Source { get; private set; }
        public IDataObject DataObject { get; private set; }
        /// <summary>The drop's data, or null for a paste.</summary>
        public DragEventArgs DragEventArgs { get; private set; }
        /// <summary>The text that goes into the document.</summary>
        public string Text { get; set; }
    }

    public class SelectionEventArgs : EventArgs
    {
        public SelectionEventArgs(TextRange range)
        {
            TextRange = range;
        }

        public TextRange TextRange { get; private set; }
    }

    /// <summary>An automatic replacement of the word before the caret; Cancel keeps the word.</summary>
    public class AutoReplaceEventArgs : EventArgs
    {
        public AutoReplaceEventArgs(string findText, string replaceText)
        {
            FindText = findText;
            ReplaceText = replaceText;
        }

        public string FindText { get; private set; }
        public string ReplaceText { get; set; }
        public bool Cancel { get; set; }
    }

    public class TriggerEventArgs : EventArgs
    {
        public TriggerEventArgs(Trigger trigger)
        {
            Trigger = trigger;
        }

        public Trigger Trigger { get; private set; }
    }
}
