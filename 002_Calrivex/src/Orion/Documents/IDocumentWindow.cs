/*
 * Document window that adds caption, visibility, clearing, and building its contents from an
 * ILayout to the document command slots.
 */
using System.Security.Principal;
using System.Windows.Forms;
using Calrivex.Lib.Core;
using Calrivex.Lib.Layout;

namespace Calrivex.Orion.Documents {
    public interface IDocumentWindow : IDocumentOperations, IExecutableProvider {
        void SetCaption(string c);
        bool Visible { get; set; }

        void Clear();
        void CreateLayout(ILayout iLayout);
    }
}
