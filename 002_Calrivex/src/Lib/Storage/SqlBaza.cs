namespace Calrivex.Lib.Storage
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using Calrivex.Lib;

	/// <summary>
	/// Class connection to Mssql server.
	/// </summary>
	public class SqlBaza:IBaza
	{
		private string dsn;
		private string baza;
		private string korisnik;
		private string zaporka;
		public bool isDefault=false;

		/// <summary>
		/// Create connection without settings
		/// </summary>
		public SqlBaza()
		{
		}

		/// <summary>
		/// Create base connection
		/// </summary>
		/// <param name="dsn">Dsn of base</param>
		public SqlBaza(string dsn)
		{
			this.dsn = dsn;
		}

		/// <summary>
		/// Create base with sql authentification
		/// </summary>
		/// <param name="baza">name of base</param>
		/// <param name="korisnik">user login name</param>
		/// <param name="zaporka">user login password</param>
		/// <param name="dsn">dsn of server</param>
		public SqlBaza(string baza,string korisnik,string zaporka,string dsn)
		{
			this.baza=baza;
			this.korisnik=korisnik;
			this.zaporka=zaporka;
			this.dsn=dsn;
		}

		public void SetConnectionString(string baza,string korisnik,string zaporka,string dsn) {
			this.baza=baza;
			this.korisnik=korisnik;
			this.zaporka=zaporka;
			this.dsn=dsn;
		}

		/// <summary>
		/// DSN property
		/// </summary>
		public string DSN
		{
			get
			{
				return this.dsn;
			}
			set
			{
				this.dsn=value;
			}
		}

		/// <summary>
		/// Database name property
		/// </summary>
		public string Baza
		{
			get
			{
				return this.baza;
			}
			set
			{
				this.baza=value;
			}
		}

		/// <summary>
		/// Username of user using database
		/// </summary>
		public string Korisnik
		{
			get
			{
				return this.korisnik;
			}
			set
			{
				this.korisnik=value;
			}
		}

		/// <summary>
		/// Password of user using database
		/// </summary>
		public string Zaporka
		{
			get
			{
				return zaporka;
			}
			set
			{
				this.zaporka=value;
			}
		}

		/// <summary>
		/// Create sql connection
		/// </summary>
		/// <returns></returns>
		public SqlConnection Connection()
		{
			SqlConnection sqlConn=null;
			try
			{
				sqlConn=new SqlConnection(GenConnStr());
				sqlConn.Open();

			}
			catch(Exception ex)
			{
				Utility.E(ex);
			}
			return sqlConn;
		}

		internal string GenConnStr()
		{
			if (string.IsNullOrEmpty(DSN) || string.IsNullOrEmpty(Korisnik) || string.IsNullOrEmpty(Baza) || string.IsNullOrEmpty(Zaporka))
			{
				throw new Calrivex.Merlin.ConnectionStringNotSetException();
			}
			SqlConnectionStringBuilder connStrBuilder=new SqlConnectionStringBuilder();
			connStrBuilder.DataSource=DSN;
			connStrBuilder.InitialCatalog=Baza;
			connStrBuilder.UserID=Korisnik;
			connStrBuilder.Password=Zaporka;
			string connStr=connStrBuilder.ConnectionString;
			return connStr;
		}

		/// <summary>
		/// Tests database connection
		/// </summary>
		/// <returns></returns>
		public virtual bool Dostupna()
		{
			SqlConnection sqlConn=null;
			bool rezultat=false;
			try
			{
				sqlConn=new SqlConnection(GenConnStr());
				sqlConn.Open();
				sqlConn.Close();
				rezultat=true;
			}
			catch(Exception ex)
			{
				Utility.E(ex);
			}
			return rezultat;
		}

		/// <summary>
		/// Execute sql statement
		/// </summary>
		/// <param name="sql">SQL statement, {0}, {1}... standing for the values (unquoted)</param>
		/// <param name="args">Values, passed as parameters @p0, @p1...</param>
		public void ExecuteNQSql(string sql,params object[] args)
		{
			SqlConnection sqlConn=this.Connection();
			SqlCommand sqlCmnd=Command(sql,sqlConn,args);
			sqlCmnd.ExecuteNonQuery();
			sqlConn.Close();
		}

		/// <summary>
		/// Execute sql statement
		/// </summary>
		/// <param name="sql">SQL statement</param>
		public void ExecuteNQSql(string sql)
		{
			SqlConnection sqlConn=this.Connection();
			SqlCommand sqlCmnd=new SqlCommand(sql,sqlConn);
			sqlCmnd.ExecuteNonQuery();
			sqlConn.Close();
		}

		/// <summary>
		/// Execute query on database 
		/// </summary>
		/// <param name="sql">SQL statement, {0}, {1}... standing for the values (unquoted)</param>
		/// <param name="args">Values, passed as parameters @p0, @p1...</param>
		/// <returns>A DataTable with returned values</returns>
		public DataTable ExecuteQSql(string sql,params object[] args)
		{
			DataTable dt=null;
			try
			{
				SqlConnection sqlConn=this.Connection();
				
				SqlDataAdapter da=new SqlDataAdapter(Command(sql,sqlConn,args));
				dt=new DataTable();
				da.Fill(dt);
				sqlConn.Close();
			}
			catch(Exception ex)
			{
				Utility.E(ex);
			}
			return dt;
		}

        public object ExecuteSqlScalar(string sql, params object[] args)
        {
            SqlConnection sqlConn = this.Connection();
            SqlCommand sqlCmnd = Command(sql, sqlConn, args);
            object res=sqlCmnd.ExecuteScalar();
            sqlConn.Close();
            return res;
        }

		/// <summary>
		/// Command whose text has the placeholders {0}, {1}... turned into the parameters @p0, @p1... holding args
		/// </summary>
		private static SqlCommand Command(string sql,SqlConnection sqlConn,object[] args)
		{
			SqlCommand sqlCmnd=new SqlCommand(null,sqlConn);
			string[] names=new string[args.Length];
			for (int i=0;i<args.Length;i++)
			{
				names[i]="@p"+i;
				sqlCmnd.Parameters.Add(new SqlParameter(names[i],args[i]??DBNull.Value));
			}
			sqlCmnd.CommandText=String.Format(sql,names);
			return sqlCmnd;
		}

		/// <summary>
		/// Execute custom stored procedure with provided paramenters
		/// </summary>
		/// <param name="stora">name of stored procedure</param>
		/// <param name="args">Array of SqlParamter to use for execution</param>
		/// <returns>A DataTable with returned values</returns>
		public virtual DataTable ExecuteStoredProcedure(string stora,params System.Data.SqlClient.SqlParameter[] args)
		{
			DataTable dt=null;
			try 
			{
				SqlConnection sqlConn=this.Connection();
				
				SqlDataAdapter da=new SqlDataAdapter(stora,sqlConn);
				da.SelectCommand.CommandType=System.Data.CommandType.StoredProcedure;
				if (args!=null)
					foreach(SqlParameter sp in args)
						da.SelectCommand.Parameters.Add(sp);
				
				dt=new DataTable();
				da.Fill(dt);
				sqlConn.Close();
			} 
			catch (Exception ex) 
			{
				Utility.E(ex);
			}
			return dt;
		}


		/// <summary>
		/// Execute query on database 
		/// </summary>
		/// <param name="sql">SQL statement</param>
		/// <returns>A DataTable with returned values</returns>
		public DataTable ExecuteQSql(string sql)
		{
			DataTable dt=null;
			try
			{
				SqlConnection sqlConn=this.Connection();
				
				SqlDataAdapter da=new SqlDataAdapter(sql,sqlConn);
				dt=new DataTable();
				da.Fill(dt);
				sqlConn.Close();
			}
			catch(Exception ex)
			{
				Utility.E(ex);
			}
			return dt;
		}
		
		public bool Default 
		{
			get {return this.isDefault;}
			set { this.isDefault=value;}
		}

		public static T Cast<T>(object p){
			T result=default(T);
			if (p==null || p==DBNull.Value)
				return result;
			try
			{
				if (typeof(T)==typeof(string)){
					result=(T)(object)Convert.ToString(p);
				} else if (result is int){
					result=(T)(object)Convert.ToInt32(p,System.Globalization.NumberFormatInfo.InvariantInfo);
				} else if (result is bool){
					result=(T)(object)Convert.ToBoolean(p,System.Globalization.NumberFormatInfo.InvariantInfo);
				}
				else if (typeof(T)==typeof(Guid)){
					result=(T)(object)(p is Guid ? (Guid)p : new Guid(Convert.ToString(p)));
				}				
				else
					result=(T)p;
			}
			catch(Exception ex)
			{
				Utility.E(ex);
			}
			return result;
		}
	}
}
