/*
 * Opens a copy of an analysis document in a new window. Execute builds the copy according to the
 * source's kind and the args. A CP3.Report in Document mode asked to "Duplicate" is cloned through
 * DocumentFactory, with its geographic query copied separately. Other reports and a dashboard's
 * selected report are rebuilt through their own type's constructor, and other documents through a
 * one-argument constructor. The copy's designer and editor settings are then set from the window
 * mode, and the copy is queued on RENDARA, either as a load shown in a document window or as a
 * requery aimed at a window taken from Target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Factory;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Orion.Documents;

namespace Calrivex.Lib.WinControls.Commands
{
    public class DuplicateCommand : CommandBase
    {
        IAnalysisDocumentAC analysisDocument;

        /// <summary>
        /// Automatic leaves the copy untouched by the mode switch in Execute; DesignerShow and
        /// EditorShow switch the copy to one of the two.
        /// </summary>
        DesignerAndEditorEnum mode = DesignerAndEditorEnum.Automatic;

        public DuplicateCommand()
        {
            Key = "NewWindow";
            Caption = i18n.Language.WINCTRL_DupCom_Capt;
            Description = i18n.Language.WINCTRL_DupCom_Des;
        }

        public DuplicateCommand(IAnalysisDocumentAC report)
            : this()
        {
            analysisDocument = report;
        }

        public DuplicateCommand(IAnalysisDocumentAC report, object target)
            : this(report, target, DesignerAndEditorEnum.Automatic)
        {

        }

        public DuplicateCommand(IAnalysisDocumentAC report, object target, DesignerAndEditorEnum mode)
            : this(report)
        {
            this.mode = mode;
            Target = target;
        }


        #region Properties

        public IAnalysisDocumentAC Report
        {
            get { return analysisDocument; }
            set { analysisDocument = value; }
        }

        #endregion

        public override object Execute(object args)
        {
            // Without a source document nothing is duplicated and null is returned.
            if (analysisDocument == null)
                return null;

            IAnalysisDocumentAC doc = null;
            ISettingsProvider settings;
            if (analysisDocument is CP3.Report)
            {
                // Only the exact string "Duplicate" selects the cloning path; any other string
                // falls to the one-flag constructor at the end of this branch.
                if (args != null && args.GetType() == typeof(string) && (string)args == "Duplicate")
                {
                    if (analysisDocument is CP3.Report && ((CP3.Report)analysisDocument).Mode == VisualizationModeEnum.Document)
                    {
                        doc = DocumentFactory.CloneReport((Core.IAnalysis)(analysisDocument as CP3.Report));
                        // The geographic query is serialized inside a throwaway OmniProject and
                        // read back, so the clone gets the deserialized query instead of the
                        // source's instance.
                        if (((CP3.PlayerReport)analysisDocument).GeoQuery != null)
                        {
                            OmniProject ombiProjectCloneDocument = new OmniProject();
                            AnalysisDocument geoAnalysisDocumentCloneReport = new AnalysisDocument();
                            geoAnalysisDocumentCloneReport.GeoQuery = ((CP3.PlayerReport)analysisDocument).GeoQuery;
                            geoAnalysisDocumentCloneReport.Query = new Query();
                            ombiProjectCloneDocument.Add(geoAnalysisDocumentCloneReport);

                            XmlSerialization.Serializer serializerCloneDocument = new XmlSerialization.Serializer();

                            XmlSerialization.Deserializer deserializerCloneDocument = new XmlSerialization.Deserializer();


                            System.IO.MemoryStream memoryStreamCloneDocument = serializerCloneDocument.SerializeCompositToStream(ombiProjectCloneDocument);
                            // The stream is rewound to the start so deserialization reads it from
                            // the first byte.
                            memoryStreamCloneDocument.Position = 0;
                            OmniProject ombiProjectCloneReport = deserializerCloneDocument.DesirializeComposite(memoryStreamCloneDocument);

                            //fill geoQuery
                            ((CP3.PlayerReport)doc).GeoQuery = (ombiProjectCloneReport[0] as AnalysisDocument).GeoQuery;
                            ((CP3.PlayerReport)doc).GeoQuery.BubbleSchemaName = ((CP3.PlayerReport)analysisDocument).GeoQuery.BubbleSchemaName;
                            // Colorize values, user ranges, polygons and the polygon list are
                            // merged from the source, adding only keys or items the deserialized
                            // copy lacks. A key present in both keeps the copy's value.
                            foreach (KeyValuePair<string, double> item in ((CP3.PlayerReport)analysisDocument).GeoQuery.dictionaryColorize)
                            {
                                if (!((CP3.PlayerReport)doc).GeoQuery.dictionaryColorize.ContainsKey(item.Key))
                                    ((CP3.PlayerReport)doc).GeoQuery.dictionaryColorize.Add(item.Key, item.Value);
                            }
                            foreach (KeyValuePair<string, double> item in ((CP3.PlayerReport)analysisDocument).GeoQuery.PoligonsColorizeUserRanges)
                            {
                                if (!((CP3.PlayerReport)doc).GeoQuery.PoligonsColorizeUserRanges.ContainsKey(item.Key))
                                    ((CP3.PlayerReport)doc).GeoQuery.PoligonsColorizeUserRanges.Add(item.Key, item.Value);
                            }

                            // Polygons and polygonList are merged only when the source has them;
                            // the copy's own collection must then be non-null, since Contains and
                            // ContainsKey are called on it.
                            if (((CP3.PlayerReport)analysisDocument).GeoQuery.Polygons != null)
                            {
                                foreach (string item in ((CP3.PlayerReport)analysisDocument).GeoQuery.Polygons)
                                {
                                    if (!((CP3.PlayerReport)doc).GeoQuery.Polygons.Contains(item))
                                        ((CP3.PlayerReport)doc).GeoQuery.Polygons.Add(item);
                                }
                            }

                            if (((CP3.PlayerReport)analysisDocument).GeoQuery.polygonList != null)
                            {
                                foreach (KeyValuePair<string, int> item in ((CP3.PlayerReport)analysisDocument).GeoQuery.polygonList)
                                {
                                    if (!((CP3.PlayerReport)doc).GeoQuery.polygonList.ContainsKey(item.Key))
                                        ((CP3.PlayerReport)doc).GeoQuery.polygonList.Add(item.Key, item.Value);
                                }
                            }
                        }

                        ((CP3.Report)doc).ReportType = Meta.Document.ReportTypeEnum.Default;
                        // The cloned report opens as a default report, with the editor hidden but
                        // allowed and the element designer hidden and not allowed.
                        settings = (ISettingsProvider)doc;
                        settings.Settings["design.editor.visiable"] = false;
                        settings.Settings["design.editor.allow"] = true;
                        settings.Settings["design.elements.visiable"] = false;
                        settings.Settings["design.elements.allow"] = false;
                    }
                    else
                    {
                        doc = (IAnalysisDocumentAC)Activator.CreateInstance(analysisDocument.GetType(), (CP3.Report)analysisDocument, true, true);
                    }
                }
                else if (args != null && args.GetType() == typeof(Table.OlapTableControl))
                {
                    // Duplicating from an OlapTableControl uses the two-flag constructor, like
                    // non-Document reports. The type must match exactly, so a subclass of
                    // OlapTableControl goes to the one-flag constructor below.
                    doc = (IAnalysisDocumentAC)Activator.CreateInstance(analysisDocument.GetType(), (CP3.Report)analysisDocument, true, true);
                }
                else
                {
                    doc = (IAnalysisDocumentAC)Activator.CreateInstance(analysisDocument.GetType(), (CP3.Report)analysisDocument, true);
                }


                ((CP3.PlayerReport)doc).Query.Buffer();
            }
            else if (analysisDocument is CP3.DashBoard)
            {
                // A dashboard without a selected report has nothing to duplicate, so null is
                // returned; otherwise the selected report is copied, not the dashboard.
                if (((CP3.DashBoard)analysisDocument).SelectedReport == null)
                {
                    return null;
                }
                doc = (IAnalysisDocumentAC)Activator.CreateInstance(((CP3.DashBoard)analysisDocument).SelectedReport.GetType(), ((CP3.DashBoard)analysisDocument).SelectedReport, true);
                ((CP3.PlayerReport)doc).Query.Buffer();
            }
            else
            {
                doc = (IAnalysisDocumentAC)Activator.CreateInstance(analysisDocument.GetType(), analysisDocument);
            }

            // Every copy, whichever branch made it, is cast to CP3.PlayerReport below, so it must
            // be one. Both visibility flags are turned off before the mode switch applies its own
            // values.
            settings = (ISettingsProvider)doc;
            ((CP3.PlayerReport)doc).Settings["design.editor.visiable"] = false;
            ((CP3.PlayerReport)doc).Settings["design.elements.visiable"] = false;

            switch (mode)
            {
                case DesignerAndEditorEnum.DesignerShow:
                    // The current query code is saved as the editor's source before switching to
                    // the designer; EditorShow mirrors this by saving it as the designer's source.
                    settings.Settings["mdx_source_editor"] = ((CP3.PlayerReport)doc).QueryCommand.Code;
                    settings.Settings["mdx_source"] = "designer";
                    settings.Settings["design.editor.visiable"] = false;
                    settings.Settings["design.editor.allow"] = false;
                    settings.Settings["design.elements.visiable"] = true;
                    settings.Settings["design.elements.allow"] = true;
                    break;
                case DesignerAndEditorEnum.EditorShow:
                    ((CP3.Report)doc).ReportType = Meta.Document.ReportTypeEnum.Default;
                    settings.Settings["mdx_source_designer"] = ((CP3.PlayerReport)doc).QueryCommand.Code;
                    settings.Settings["mdx_source"] = "editor";
                    settings.Settings["design.editor.visiable"] = true;
                    settings.Settings["design.editor.allow"] = true;
                    settings.Settings["design.elements.visiable"] = false;
                    settings.Settings["design.elements.allow"] = false;
                    break;

            }

            // When a form-creating handler is registered, the copy is shown through a load command
            // in a new document window; for reports, the LoadCommand gets an explicit null second
            // argument.
            if (OlapCommandHandler.FormCreate != null)
            {
                if (analysisDocument is CP3.Report)
                    RENDARA.Enqueue(new ShowDocumentWindowCommand(new LoadCommand(doc, null)));
                else
                    RENDARA.Enqueue(new ShowDocumentWindowCommand(new LoadCommand(doc)));
            }
            else
            {
                IDocumentWindow window = null;
                // Otherwise the copy is requeried in a window. A provider Target supplies a new
                // window for the chosen mode, and an IDocumentWindow Target is used as is. If the
                // copy has a layout, that layout is built in the window first.
                var c = doc != null ? new RequeryCommand((IExecutableObject)doc) : null;

                if (Target is INewDocumentWindowProvider)
                    window = ((INewDocumentWindowProvider)Target).NewWindow(mode);
                else if (Target is IDocumentWindow)
                    window = (IDocumentWindow)Target;

                if (doc != null && doc is Layout.ILayoutProvider)
                    window.CreateLayout(((Layout.ILayoutProvider)doc).Layout);

                c.Target = window;

                RENDARA.Enqueue(c);
            }

            return null;
        }
    }
}
