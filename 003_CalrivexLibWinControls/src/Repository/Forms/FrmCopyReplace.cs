namespace Calrivex.Lib.WinControls.Repository.Forms
{
    /// <summary>
    /// The choices for a file whose name already exists in the destination, as File.Copy and
    /// File.Move take them.
    /// </summary>
    public class FrmCopyReplace : C1.Win.C1Ribbon.C1RibbonForm
    {
        public enum CopyReplaceEnum
        {
            /// <summary>
            /// Not chosen yet: a clash in the same folder gets a numbered copy, any other clash is
            /// reported as a conflict.
            /// </summary>
            Unknown,
            Replace,
            DontCopy,
            KeepBothFiles
        }
    }
}
