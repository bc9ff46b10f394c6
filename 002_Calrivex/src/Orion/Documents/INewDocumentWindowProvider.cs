/*
 * Supplies a settable factory delegate that builds an IDocumentWindow from an untyped argument
 * object.
 */
using System;
using System.Security.Principal;
using System.Windows.Forms;
using Calrivex.Lib.Core;

namespace Calrivex.Orion.Documents {

    public interface INewDocumentWindowProvider {
        NewWindowDelegate NewWindow { get; set; }
    }

    public delegate IDocumentWindow NewWindowDelegate(Object args);
}
