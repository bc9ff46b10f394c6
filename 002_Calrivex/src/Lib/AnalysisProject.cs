/*
 * Groups analysis documents into one project that can run them together. Each added document takes
 * the project's key as its group. Execute runs the documents in list order, reports the outcome
 * through OnExecutionCompleted and then resets each document's cell count. BeginInit and EndInit
 * pass the initialization state on to every setting value that supports it.
 */
using Calrivex.Lib.Configuration;
using Calrivex.Meta.Document;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Core;
using System.Xml.Serialization;
using Calrivex.Meta;
using Calrivex.Lib.CP3;

namespace Calrivex.Lib
{
	public class AnalysisProject : ParticleList<IAnalysisDocument>, IAnalysisProject
	{
		public AnalysisProject()
		{
			ListChanged += AnalysisDocument_ListChanged;
		}

        public void Dispose()
        {
            foreach (AnalysisDocument ad in this) ad.Dispose();
        }

        /// <summary>
        /// On ItemAdded, e.NewIndex locates the new document, which is tagged with this project's
        /// key; changes and deletions leave groups as they are.
        /// </summary>
        private void AnalysisDocument_ListChanged(object sender, ListChangedEventArgs e)
		{
			switch (e.ListChangedType)
			{
				case ListChangedType.ItemAdded:
					{
						IAnalysisDocument ad = this[e.NewIndex];
						ad.Group = Key;
						break;
					}
				case ListChangedType.ItemChanged:
					// Do nothing
					break;
				case ListChangedType.ItemDeleted:
					// Do nothing
					break;
			}
		}

		private List<string> keywords = new List<string>();
		public List<string> Keywords
		{
			get { return keywords; }
			set { keywords = value; }
		}
		private string description = string.Empty;
		public string Description
		{
			get { return description; }
			set { description = value; }
		}
		private DocumentSettings settings = new DocumentSettings();
		public IGenericConfiguration Settings
		{
			get
			{
				return settings;
			}
			set
			{
				// A DocumentSettings value replaces the stored object, so Name then reads from it;
				// any other configuration is passed to CopyValues with the current settings
				// object, which is kept.
				if (value is DocumentSettings)
					settings = (DocumentSettings)value;
				else
				{
					// Copy settings
					value.CopyValues(settings);
				}
			}
		}
		public string Name
		{
			get { return settings.Name; }
			set { settings.Name = value; }
		}


		/// <summary>
		/// Key and Group both read and write Identification.Key, so changing either renames the
		/// project and the group later given to added documents.
		/// </summary>
		public override string Key
		{
			get { return Identification.Key; }
			set { Identification.Key = value; }
		}

		public string Group
		{
			get { return Identification.Key; }
			set { Identification.Key = value; }
		}

		public IDocumentInformation DocumentConfiguration
		{
			get { return documentConfiguration; }
			set { documentConfiguration = value; }
		}
		private IDocumentInformation documentConfiguration = new DocumentLocation();
		/// <summary>
		/// Yields the project itself as its only report.
		/// </summary>
		public IEnumerable Reports
		{
			get 
			{
				yield return this;
			}
		}
		IParameters linkedParameters = null;
		public IParameters LinkedParameters
		{
			get
			{
				return linkedParameters;
			}
			set
			{
				linkedParameters = value;
			}
		}

		List<UserGraphSettings> userGraphSettings = new List<UserGraphSettings>();
		public List<UserGraphSettings> UserGraphSettings
		{
			get { return userGraphSettings; }
			set { userGraphSettings = value; }
		}

		/// <summary>
		/// The returned collection always holds one entry: the project when its own key matches,
		/// otherwise the first document with that key, or null from FirstOrDefault when none
		/// matches.
		/// </summary>
		public IExecutableObjectCollection Find(string key)
		{
			IExecutableObjectCollection result = new ExecutableObjectCollection();
            if (Key == key)
            {
                result.Add(this);
                return result;
            }
			result.Add(this.Where(p => p.Key == key).Cast<IExecutableObject>().FirstOrDefault());
			return result;
		}


		public event AnalysesExecutionCompleted OnExecutionCompleted;
		public void Execute()
		{
			ExecuteAsync();
		}

		/// <summary>
		/// ExecuteInternal runs through RENDARA.StartTask with this project as its state argument.
		/// </summary>
		public void ExecuteAsync()
		{
			RENDARA.StartTask(this, ExecuteInternal);
		}

		/// <summary>
		/// Every item must be an AnalysisDocument or the casts throw; the reset loop sits outside
		/// the try.
		/// </summary>
		private void ExecuteInternal(object p)
		{
			Exception ex1 = null;
			try
			{
				// The first document that throws stops the rest of the run; its exception is
				// dispatched and passed to the completion handlers.
				foreach (IAnalysisDocument ia in this)
				{
					AnalysisDocument ad = (AnalysisDocument)ia;
					ad.Execute();
				}
			}
			catch (Exception exception)
			{
				RENDARA.DispatchException(exception, true);
				ex1 = exception;
			}	
			// Handlers run whether or not the run failed, with a null exception on success, and
			// before the cell counts are reset.
			if (OnExecutionCompleted != null)
				OnExecutionCompleted(this, ex1);

			// Setting default parameters for recalculation after finishing
			foreach (IAnalysisDocument ia in this)
            {
				AnalysisDocument ad = (AnalysisDocument)ia;
				ad.TotalCellsCount = 0;
			}
		}


		bool isInitializing = false;
		public bool IsInitializing
		{
			get
			{
				return isInitializing;
			}
			set
			{
				isInitializing = value;
			}
		}

		public void BeginInit()
		{
			isInitializing = true;
			// The notification comes before nested BeginInit calls, while EndInit notifies only
			// after every nested value has finished.
			OnPropertyChanged("BeginInit");
			foreach (object settingValue in this.Settings.Values.Values)
				if (settingValue is ISupportInitialize)
					((ISupportInitialize)settingValue).BeginInit();
		}

		public void EndInit()
		{
			isInitializing = false;
			foreach (object settingValue in this.Settings.Values.Values)
				if (settingValue is ISupportInitialize)
					((ISupportInitialize)settingValue).EndInit();
			OnPropertyChanged("EndInit");
		}




		public void Initialize(dynamic target) { }

        bool isInitialized = false;
        public bool IsInitialized
        {
            get
            {
                return isInitialized;
            }
            set
            {
                isInitialized = value;
            }
        }






        public event NewAnalysisAded OnNewAnalysisAded;
        /// <summary>
        /// The event is raised after the document is in the list, with the document as sender and
        /// null arguments.
        /// </summary>
        public void AddNewAnalysis(AnalysisDocument a)
        {
            Add(a);
            if (OnNewAnalysisAded != null)
                OnNewAnalysisAded(a, null);
        }
	}
}
