/*
 * Holds one OLAP analysis: its metadata document (settings, position, name, caption,
 * presentation), the Query that runs it, cached schema tables, chart settings and transformations.
 * Most descriptive properties read and write through metaDocument.Settings, and the setters create
 * that settings object when it is missing. A run goes from Execute or ExecuteAsync through
 * RENDARA.StartTask into ExecuteInternal, which toggles IsExecuting, raises OnExecutionCompleted
 * and then prompts listeners to re-read the total counts. MDX transformations edit the query
 * command, raise OnGeneratedMdxChanged and run the query again. Find and Transform need Query set,
 * and the totals stay zero without a result table.
 */
using System;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Media;
using Calrivex.Lib;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Map;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.Olap.Mdx.Transformations;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.CP3;

namespace Calrivex.Lib {
	public delegate void ExecutionStateChanged(IAnalysisDocument sender, bool isExecutionStopped);
	/// <summary>
	/// Occurs after the execution is completed of one analysis
	/// </summary>
	public delegate void AnalysisExecutionCompleted(IAnalysisDocument sender, Exception exception);
	/// <summary>
	/// oldName holds the name before the rename; the new name is read from the document.
	/// </summary>
	public delegate void AnalysisRenamed(IAnalysisDocument sender, string oldName);
	public delegate void GeneratedMdxChanged(IAnalysisDocument sender, EventArgs args);

	public class AnalysisDocument : Particle, IAnalysisDocument, Calrivex.Lib.Extensions.IInitializationProvider, IDisposable {
		/// <summary>
		/// Starts with a new DocumentSettings and one presentation element whose settings, styles
		/// and rules objects already exist, so the Settings-based getters return values on a fresh
		/// document instead of null.
		/// </summary>
		public AnalysisDocument() {
			Calrivex.Meta.Presentation.PresentationElement pe = new Calrivex.Meta.Presentation.PresentationElement();
			pe.Settings = new Calrivex.Meta.Presentation.PresentationSettings();
			pe.Styles = new Calrivex.Meta.Presentation.PresentationStyles();
			pe.StyleRules = new Calrivex.Meta.Presentation.PresentationRules();

			metaDocument.Settings = new Calrivex.Meta.Document.DocumentSettings();
			metaDocument.Presentation = new Calrivex.Meta.Presentation.PresentationElements();
			metaDocument.Presentation.Add(pe);
		}
		#region Dispose

		/// <summary>
		/// Disposes the query and clears the field; afterwards the totals report zero, while Find
		/// and Transform throw because they dereference query without a null check.
		/// </summary>
		public void Dispose() {
			if(query != null)
				query.Dispose();
			query = null;
		}

		#endregion

		#region Meta

		Calrivex.Meta.Document.DocumentBase metaDocument = new Calrivex.Meta.Document.DocumentBase();
		public Calrivex.Meta.Document.DocumentBase Meta {
			get { return metaDocument; }
			set { metaDocument = value; }
		}

		#endregion
		#region LoadType

		AnalysisTypeEnum loadType = AnalysisTypeEnum.Designer;
		public AnalysisTypeEnum LoadType {
			get { return loadType; }
			set {
				loadType = value;
				OnPropertyChanged("LoadType");
			}
		}

		#endregion
		#region Settings

		public IGenericConfiguration Settings {
			get { return metaDocument.Settings; }
			set {
				// A DocumentSettings instance replaces the stored one outright; any other
				// configuration keeps the current settings object and is passed it through
				// value.CopyValues, so the existing settings instance stays in use.
				if(value is Calrivex.Meta.Document.DocumentSettings) {
					this.metaDocument.Settings = (Calrivex.Meta.Document.DocumentSettings)value;
				} else {
					value.CopyValues(this.metaDocument.Settings);
				}
			}
		}

		#endregion
		#region Position

		public Calrivex.Meta.Document.PositionSettings Position {
			get {
				if(metaDocument.Settings == null)
					return null;
				return metaDocument.Settings.Position;
			}
			set {
				if(metaDocument.Settings == null)
					metaDocument.Settings = new Calrivex.Meta.Document.DocumentSettings();
				metaDocument.Settings.Position = value;
			}
		}

		#endregion
		#region Name

		public string Name {
			get {
				if(metaDocument.Settings == null)
					return null;
				return metaDocument.Settings.Name;
			}
			set {
				if(metaDocument.Settings == null)
					metaDocument.Settings = new Calrivex.Meta.Document.DocumentSettings();
				// The old name is coalesced to an empty string, so handlers of the first rename
				// get "" rather than null; the event fires on every assignment, even when the name
				// does not change.
				string tempOldName = metaDocument.Settings.Name ?? "";
				metaDocument.Settings.Name = value;
				if(OnAnalysisDocumentRenamed != null)
					OnAnalysisDocumentRenamed(this, tempOldName);
			}
		}

		#endregion
		#region Group

		string group;
		public string Group {
			get { return group; }
			set { group = value; }
		}

		#endregion
		#region Key

		public string Key {
			get {
				return this.Identification.Key;
			}
			set {
				this.Identification.Key = value;
			}
		}

		#endregion
		#region Caption

		public string Caption {
			get {
				if(metaDocument.Settings == null)
					return null;
				return metaDocument.Settings.Caption;
			}
			set {
				if(metaDocument.Settings == null)
					metaDocument.Settings = new Calrivex.Meta.Document.DocumentSettings();
				metaDocument.Settings.Caption = value;
			}
		}

		#endregion
		#region Description

		public string Description {
			get {
				if(metaDocument.Settings == null)
					return null;
				return metaDocument.Settings.Description;
			}
			set {
				if(metaDocument.Settings == null)
					metaDocument.Settings = new Calrivex.Meta.Document.DocumentSettings();
				metaDocument.Settings.Description = value;
			}
		}

		#endregion
		#region Query

		Query query;
		public Query Query {
			get { return query; }
			set {
				query = value;
				OnPropertyChanged("Query");
			}
		}

		#endregion
		#region CompleteExtendedConfiguration

		IGenericConfiguration completeExtendedConfiguration;
		public IGenericConfiguration CompleteExtendedConfiguration {
		  get => completeExtendedConfiguration;
		  set => completeExtendedConfiguration = value;
		}
		#endregion
		#region CubeSchema

		System.Data.DataTable cubeSchema;
		public System.Data.DataTable CubeSchema {
		  get => cubeSchema;
		  set => cubeSchema = value;
		}
		#endregion
		#region HierarchiesSchema

		System.Data.DataTable hierarchiesSchema;
		public System.Data.DataTable HierarchiesSchema {
		  get => hierarchiesSchema;
		  set => hierarchiesSchema = value;
		}
		#endregion
		#region LevelsSchema

		System.Data.DataTable levelsSchema;
		public System.Data.DataTable LevelsSchema {
		  get => levelsSchema;
		  set => levelsSchema = value;
		}
		#endregion
		#region DimensionsSchema

		System.Data.DataTable dimensionsSchema;
		public System.Data.DataTable DimensionsSchema {
		  get => dimensionsSchema;
		  set => dimensionsSchema = value;
		}
		#endregion
		#region MeasuresSchema

		System.Data.DataTable measuresSchema;
		public System.Data.DataTable MeasuresSchema {
		  get => measuresSchema;
		  set => measuresSchema = value;
		}
		#endregion
		#region KPIsSchema

		System.Data.DataTable kpisSchema;
		public System.Data.DataTable KPIsSchema {
		  get => kpisSchema;
		  set => kpisSchema = value;
		}
		#endregion
		#region SetsSchema

		System.Data.DataTable setsSchema;
		public System.Data.DataTable SetsSchema {
		  get => setsSchema;
		  set => setsSchema = value;
		}
		#endregion

		#region IParticle Elements

		/// <summary>
		/// Forwards straight to the query's provider; Query must be set, otherwise this throws
		/// NullReferenceException.
		/// </summary>
		public List<ISubParticle> Find(object[] args) {
			return query.Provider.Find(args);
		}

		/// <summary>
		/// Uses the same provider Find call as Find, so both return the same list for the same
		/// args.
		/// </summary>
		public List<ISubParticle> FindChildren(object[] args) {
			return query.Provider.Find(args);
		}

		#endregion
		#region ExecutionStopped

		bool executionStopped = false;
		public bool ExecutionStopped {
			get { return executionStopped; }
			set {
				// Returning early on an unchanged value keeps PropertyChanged from firing for
				// no-op assignments.
				if(executionStopped == value)
					return;
				executionStopped = value;
				OnPropertyChanged("ExecutionStopped");
			}
		}

		#endregion
		#region OnStartStopExecution

		public event ExecutionStateChanged OnStartStopExecution;

		#endregion
		#region OnExecutionCompleted

		public event AnalysisExecutionCompleted OnExecutionCompleted;

		#endregion
		#region OnAnalysisDocumentRenamed

		public event AnalysisRenamed OnAnalysisDocumentRenamed;

		#endregion
		#region OnGeneratedMdxChanged

		public event GeneratedMdxChanged OnGeneratedMdxChanged;

		#endregion

		#region Execute, ExecuteService

		/// <summary>
		/// Does the same as ExecuteAsync: both hand ExecuteInternal to RENDARA.StartTask with this
		/// document.
		/// </summary>
		public void Execute() {
			ExecuteAsync();
		}

		public void ExecuteAsync() {
			RENDARA.StartTask(this, ExecuteInternal);
		}

		private void ExecuteInternal(object p) {
			Exception exception = null;
			try {
				IsExecuting = true;
				// With no query or no query command nothing runs, yet IsExecuting still toggles
				// and OnExecutionCompleted still fires with a null exception.
				if(query != null && query.QueryCommand != null)
					query.Execute();
			} catch (Exception e) {
				// The exception is reported through RENDARA.DispatchException and also kept, so
				// completion handlers receive it instead of it propagating.
				RENDARA.DispatchException(e, true);
				exception = e;
			} finally {
				// Cleared in finally so IsExecuting never stays true after a failed run.
				IsExecuting = false;
			}

			if(OnExecutionCompleted != null)
				OnExecutionCompleted(this, exception);

			// The count setters ignore the value and only raise PropertyChanged, so these
			// assignments are notifications; bound views re-read the getters, which recompute from
			// the new result table.
			TotalCellsCount = 0;
			TotalColumnsCount = 0;
			TotalRowsCount = 0;
		}

		public void RaiseAnalysisExecutionComplete() {
			if(OnExecutionCompleted != null)
				OnExecutionCompleted(this, null);
		}

		#endregion
		#region IsExecuting

		bool isExecuting = false;
		public bool IsExecuting {
			get { return isExecuting; }
			set {
				// Unlike ExecutionStopped, this raises PropertyChanged on every assignment,
				// repeats included.
				isExecuting = value;
				OnPropertyChanged("IsExecuting");
			}
		}

		#endregion
		#region GraphSettingsCollection

		List<GraphSettings> graphSettingsCollection = new List<GraphSettings>();
		public List<GraphSettings> GraphSettingsCollection {
			get { return graphSettingsCollection; }
			set {
				graphSettingsCollection = value;
			}
		}

		#endregion
		#region Transformations

		ITransformations transformations = new ReportTransformations();
		public ITransformations Transformations {
			get { return transformations; }
			set { transformations = value; }
		}

		/// <summary>
		/// Applies each transformation of t to this document in enumeration order and returns the
		/// same instance for chaining; the Transformations property is not consulted.
		/// </summary>
		public IAnalysisDocument Transform(ITransformations t) {
			foreach(ITransformation transformation in t)
				transformation.Apply(this);
			return this;
		}

		/// <summary>
		/// Rewrites the query command in place, announces the new MDX, then runs again. Query, its
		/// QueryCommand and DataSource must be set, and DataStructure must implement IOlapStructure
		/// or the cast throws InvalidCastException before anything changes.
		/// </summary>
		public void Transform(MdxElementTransformationType transformationType, Coord initiator, Coords targets) {
			MdxElementTransformation transformation =
				new MdxElementTransformation(transformationType,
					this.query.QueryCommand,
					initiator, targets,
					(IOlapStructure)this.query.DataSource.DataStructure);
			transformation.Apply(this.query.QueryCommand);
			// Raised before Execute, so MDX views update even if the run later fails.
			if(OnGeneratedMdxChanged != null)
				OnGeneratedMdxChanged(this, null);
			this.Execute(); 
		}

		public void RefreshMdx() {
			if(OnGeneratedMdxChanged != null)
				OnGeneratedMdxChanged(this, null);
		}

		public void SwapAxes() {
			// Swapping axes needs no initiator or target coordinates, so both are passed as null.
			Transform(MdxElementTransformationType.SwapAxes, null, null);
		}

		#endregion
		#region IsInitializing

		bool isInitializing = false;
		public bool IsInitializing {
			get { return isInitializing; }
			set { isInitializing = value; }
		}

		/// <summary>
		/// Sets the flag and notifies before forwarding BeginInit to each settings value that
		/// implements ISupportInitialize; Settings must not be null here.
		/// </summary>
		public void BeginInit() {
			isInitializing = true;
			OnPropertyChanged("BeginInit");
			foreach(object v in metaDocument.Settings.Values.Values)
				if(v is ISupportInitialize)
					((ISupportInitialize)v).BeginInit();
		}

		/// <summary>
		/// Reverses the order of BeginInit: the nested values finish EndInit before the EndInit
		/// notification goes out, so listeners see initialized settings.
		/// </summary>
		public void EndInit() {
			isInitializing = false;
			foreach(object v in metaDocument.Settings.Values.Values)
				if(v is ISupportInitialize)
					((ISupportInitialize)v).EndInit();
			OnPropertyChanged("EndInit");
		}

		#endregion
		#region Initialize

		public void Initialize(object target) {
			return;
		}

		#endregion
		#region IsInitialized

		bool isInitialized = false;
		public bool IsInitialized {
			get { return isInitialized; }
			set { isInitialized = value; }
		}

		#endregion
		#region TotalColumnsCount

		/// <summary>
		/// Header plus data columns of the OlapTable result, e.g. 2 header and 10 data columns give
		/// 12; zero whenever query, data source or data is missing or the data is not an
		/// IOlapTable.
		/// </summary>
		public int TotalColumnsCount {
			get {
				if(this.query != null
					&& this.query.DataSource != null
					&& this.query.DataSource.Data != null
					&& (this.query.DataSource.Data as IOlapTable) != null)
					return ((OlapTable)query.DataSource.Data).HeaderColumnCount + ((OlapTable)query.DataSource.Data).DataColumnCount;
				return 0;
			}
			// The value is ignored; assigning only raises PropertyChanged so bindings re-read the
			// computed count.
			set { OnPropertyChanged("TotalColumnsCount"); }
		}

		#endregion
		#region TotalRowsCount

		/// <summary>
		/// Header plus data rows, e.g. 1 header row and 20 data rows give 21.
		/// </summary>
		public int TotalRowsCount {
			get {
				if(this.query != null
					&& this.query.DataSource != null
					&& this.query.DataSource.Data != null
					&& (this.query.DataSource.Data as IOlapTable) != null)
					return ((OlapTable)query.DataSource.Data).HeaderRowCount + ((OlapTable)query.DataSource.Data).DataRowCount;
				return 0;
			}
			set { OnPropertyChanged("TotalRowsCount"); }
		}

		#endregion
		#region TotalCellsCount

		/// <summary>
		/// Product of the two totals, header cells included: 12 columns by 21 rows give 252.
		/// </summary>
		public int TotalCellsCount {
			get {
				if(this.query != null
					&& this.query.DataSource != null
					&& this.query.DataSource.Data != null
					&& (this.query.DataSource.Data as IOlapTable) != null)
					return TotalColumnsCount * TotalRowsCount;
				return 0;
			}
			set { OnPropertyChanged("TotalCellsCount"); }
		}

		#endregion
		#region GeoQuery

		Calrivex.Lib.Map.GeoQuery geoQuery;
		public Calrivex.Lib.Map.GeoQuery GeoQuery {
		  get => geoQuery;
		  set => geoQuery = value;
		}
		#endregion
	}
}
