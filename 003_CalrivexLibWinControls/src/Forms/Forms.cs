/*
 * Handler signatures a connection string editor uses to test, persist, delete and populate
 * connections, each with ConnectionStringEditorEventArgs.
 */
namespace Calrivex.Lib.WinControls.Forms
{
	public delegate void OnTestConnectionDelegate(object sender, ConnectionStringEditorEventArgs e);

	public delegate void OnPersistConnectionDelegate(object sender, ConnectionStringEditorEventArgs e);

	public delegate void OnDeleteConnectionDelegate(object sender, ConnectionStringEditorEventArgs e);

	public delegate void OnPopulateConnectionsDelegate(object sender, ConnectionStringEditorEventArgs e);
}
