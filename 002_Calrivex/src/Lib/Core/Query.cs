/*
 * Pairs a query command with the data provider that runs it and keeps the last result as
 * DataSource. The attached command's CommandTransforming event is relayed as MDXTransforming, and
 * the QueryCommand setter moves that wiring to each new command. Buffer, Undo and Redo share
 * BufferIndex and the CanUndo/CanRedo flags, and they step through recorded states in whichever
 * list matches the command's kind.
 */
using System;
using System.Collections.Generic;
using Calrivex.Lib.Olap.MDX.Generator;
using Calrivex.Lib.Objects;

namespace Calrivex.Lib.Core
{
	/**
<summary>[Experimental] 24.07.2013.</summary> */
	[Serializable]
	public class Query : Particle, IQueryCommandProvider
	{
		// The command and provider are serialized, so a binary copy (Poly.Clone) of a report keeps
		// its query and connection.
		private IQueryCommand queryCommand;

		private IDataProvider provider;

		/// <summary>
		/// Guards the one-time caption load in the QueryCommand getter. It is set before the call,
		/// so a load that throws is not tried again.
		/// </summary>
		public bool ParameterCaptionsInitialized = false;


		#region Buffer i poništavanje
		/// <summary>
		/// History holds cloned structures for GeneratedMdx commands and SimpleHistory holds code
		/// text for SimpleMdx commands. BufferIndex points at the current entry and is -1 before
		/// the first Buffer call.
		/// </summary>
		private List<MdxStructure> History = new List<MdxStructure>();
		private List<string> SimpleHistory = new List<string>();
		public bool CanUndo = false;
		public bool CanRedo = false;
		public int BufferIndex = -1;


		#endregion Buffer

		public Query()
		{
		}

		public Query(IQueryCommand queryCommand, IDataProvider dataProvider)
		{
			this.queryCommand = queryCommand;
			this.queryCommand.CommandTransforming += new CommandTransformHandler(queryCommand_CommandTransforming);
			this.provider = dataProvider;
		}

		public Query(Calrivex.Lib.Olap.IMDX mdx, IDataProvider provider)
		{
			this.queryCommand = mdx;
			this.queryCommand.CommandTransforming += new CommandTransformHandler(queryCommand_CommandTransforming);
			this.provider = provider;
		}

		public void Dispose()
		{
			if (provider != null)
				provider.Dispose();

			provider = null;
		}


		#region INotifyPropertyChanged Members

		event CommandTransformHandler MDXTransformingInternal;
		/// <summary>
		/// Not serialized, so a binary copy of the query comes back without results and needs
		/// Execute again.
		/// </summary>
		[NonSerialized]
		protected IDataSource dataSource;
		public event CommandTransformHandler MDXTransforming
		{
			add { MDXTransformingInternal += value; }
			remove { MDXTransformingInternal -= value; }
		}

		public IQueryCommand QueryCommand
		{
			get
			{
				#region Inicijalizacija parametara
				if (queryCommand is Olap.Mdx.ParameterizedMdx && !ParameterCaptionsInitialized)
				{
					try
					{
						ParameterCaptionsInitialized = true;
						// Captions are fetched over a new OlapConnection built from the current
						// connection data. Any failure, including a missing provider, is swallowed
						// here.
						queryCommand.Parameters.GetCaptions(new Olap.OlapConnection(Connection.ConnectionData));

						ParameterCaptionsInitialized = true;
					}
					catch (Exception e)
					{

					}
                }
				#endregion Inicijalizacija parametara

				return queryCommand;
			}
			set
			{
				// Detach from the old command first, otherwise it would keep raising transforms
				// into this query after being replaced.
				if(queryCommand != null)
					queryCommand.CommandTransforming -= new CommandTransformHandler(queryCommand_CommandTransforming);

				queryCommand = value;

				if(queryCommand != null)
					queryCommand.CommandTransforming += new CommandTransformHandler(queryCommand_CommandTransforming);

				OnPropertyChanged("QueryCommand");
			}
		}
		/// <summary>
		/// Re-raises the command's event with this Query as sender and passes the same arguments
		/// on.
		/// </summary>
		private void queryCommand_CommandTransforming(object sender, CommandTransformArguments e)
		{
			if (MDXTransformingInternal != null)
				this.MDXTransformingInternal(this, e);
		}
		#endregion

		public Olap.IMDX MDX
		{
			get
			{
				return (Olap.IMDX)queryCommand;
			}
			set
			{
				QueryCommand = value;
			}
		}

		public IDataProvider Provider
		{
			get
			{
				return provider;
			}
			set
			{
				provider = value;
			}
		}

		public void Execute()
		{
			try
			{
				if (provider == null || provider.Connection == null)
					return;

				DataSource = provider.Execute(queryCommand);
			}
			catch (Exception e)
			{
				// A failed run clears DataSource, raising its change notification, before the
				// exception is rethrown.
				DataSource = null;

				throw e;
			}      
		}

		public IConnection Connection
		{
			get
			{
				if (provider == null)
					return null;

				return provider.Connection;
			}
			set
			{
				provider.Connection = value;
			}
		}

		public IDataSource DataSource
		{
			get
			{
				return dataSource;
			}
			set
			{
				dataSource = value;
				OnPropertyChanged("DataSource");
			}
		}

		public void Buffer()
		{
			if (QueryCommand is Olap.Mdx.SimpleMdx)
			{

				#region Obriši history od ovog mjesta unazad ako je to bio Undo, pa se klikne Execute

				// After an undo, entries past BufferIndex are dropped. Example: with states
				// [A,B,C] and BufferIndex 0, Buffer keeps [A], then appends D to give [A,D] with
				// BufferIndex 1.
				if (BufferIndex < SimpleHistory.Count - 1)
				{
					List<string> tmp = new List<string>();
					for (int i = 0; i <= BufferIndex; i++)
						tmp.Add(SimpleHistory[i] ?? "");

					SimpleHistory = tmp;
					CanRedo = false;
				}
				#endregion

				SimpleHistory.Add(((Olap.Mdx.SimpleMdx)QueryCommand).Code);
				BufferIndex++;
				if (SimpleHistory.Count > 1) CanUndo = true;
			}
			else if (QueryCommand is Olap.Mdx.GeneratedMdx)
			{
				#region Obriši history od ovog mjesta unazad ako je to bio Undo, pa se klikne Execute

				if (BufferIndex < History.Count - 1)
				{
					List<MdxStructure> tmp = new List<MdxStructure>();
					for (int i = 0; i <= BufferIndex; i++)
					{
						tmp.Add(History[i]);
					}

					History = tmp;
					CanRedo = false;
				}
				#endregion


				// The structure is cloned so later edits to the live command do not alter the
				// recorded state.
				History.Add(new Calrivex.XmlSerialization.Serializer().CloneMdxStructure(((Olap.Mdx.GeneratedMdx)QueryCommand).Structure));
				BufferIndex++;
				if (History.Count > 1) CanUndo = true;
			}
		}

		/**
		<summary><br />24.07.2013.</summary> */
		public void Undo()
		{
			if (BufferIndex == 0) return;

			BufferIndex--;
			if(QueryCommand is Olap.Mdx.SimpleMdx)
			{
				// A new SimpleMdx goes through the setter, which rewires the transform event and
				// raises a QueryCommand change. A GeneratedMdx keeps its object and gets a fresh
				// clone of the stored structure.
				QueryCommand = new Olap.Mdx.SimpleMdx(SimpleHistory[BufferIndex]);
			}
			else if (QueryCommand is Olap.Mdx.GeneratedMdx)
				((Olap.Mdx.GeneratedMdx)QueryCommand).Structure = new Calrivex.XmlSerialization.Serializer().CloneMdxStructure(History[BufferIndex]);

			CanRedo = true;

			if (BufferIndex == 0)
				CanUndo = false;
		}

		/**
		<summary><br />24.07.2013.</summary> */
		public void Redo()
		{
			// The count comes from the list matching the current command kind, so Redo stops at
			// the last recorded state.
			int count = queryCommand is Olap.Mdx.SimpleMdx ? SimpleHistory.Count : History.Count;
			if (BufferIndex >= count - 1) return;

			BufferIndex++;
			if (QueryCommand is Olap.Mdx.SimpleMdx)
			{
				QueryCommand = new Olap.Mdx.SimpleMdx(SimpleHistory[BufferIndex]);
				if (BufferIndex == SimpleHistory.Count - 1)
					CanRedo = false;
			}
			else if (QueryCommand is Olap.Mdx.GeneratedMdx)
			{
				((Olap.Mdx.GeneratedMdx)QueryCommand).Structure = new Calrivex.XmlSerialization.Serializer().CloneMdxStructure(History[BufferIndex]);

				if (BufferIndex == History.Count - 1)
					CanRedo = false;
			}
			CanUndo = true;
		}

	}
}
