/*
 * Declares delegates a host uses to show a document form, react to changes in a repository list,
 * apply default repository settings, save content under a parent node in a repository, and save to
 * disk from a plugin or a ribbon item.
 */
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using Calrivex.Lib.Core;
using Calrivex.Lib.WinControls.Repository.Classes;
using Node = Calrivex.Merlin.Node;

namespace Calrivex.Lib.WinControls
{
    public delegate void ShowDocumentFormDelegate(Form frmDocument);

    #region visio

    public delegate void RepositoriesChangedDelegate(Repositories r, ListChangedEventArgs e);

    #endregion
}

namespace Calrivex.Lib.WinControls.Finders
{
    public delegate void OnSetRepositorySettings(DefaultRepositorySettings settings); 
}

namespace Calrivex.Lib.WinControls.Forms
{
    public delegate bool SaveToRepo(string caption, object content, Node parent);

    #region Ribbons

    public delegate void SaveToDiskFromPluginDelegate();

    public delegate void SaveToDisk(RibbonItem rb);

    #endregion
}
