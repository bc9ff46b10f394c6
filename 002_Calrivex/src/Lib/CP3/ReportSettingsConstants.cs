/*
 * String keys for report viewer and designer settings: permission and visibility flags for the
 * element list and the MDX editor, the mdx_source key with its two values, and keys for the last
 * MDX from each source.
 */
namespace Calrivex.Lib.CP3
{
    public class ReportSettingsConstants
    {
        public const string InViewMode = "viewer.editor.visible";

        public const string ElementListAllowed = "design.elements.allow";
        public const string ElementListVisiable = "design.elements.visiable";

        public const string MdxEditorAllowed = "design.editor.allow";
        public const string MdxEditorVisiable = "design.editor.visiable";

        public const string MdxSource = "mdx_source";

        public const string MdxSource_VAL_Designer = "designer";
        public const string MdxSource_VAL_Editor = "editor";

        public const string LastMdxFromElementList = "mdx_source_designer";
        public const string LastMdxFromEditor = "mdx_source_editor";
    }
}
