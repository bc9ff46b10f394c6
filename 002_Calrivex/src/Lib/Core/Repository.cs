/*
 * Repositories is a particle list of Repository entries, each holding a location, its location
 * type, a caption and an optional username, password and domain. Every constructor with a location
 * chains to Repository(string), which sets Location before the rest is assigned. Both classes are
 * serializable, and as an ILocation a repository can be passed to Poly.Save(ILocation), which
 * writes it to its own Location.
 */
using System;

namespace Calrivex.Lib.Core
{
	[Serializable]
	/**
<summary>Collection of repositories. <br>
@since 27.02.2013.</summary> */
	public class Repositories : ParticleList<Calrivex.Lib.Core.Repository>
	{
	}

	[Serializable]
	/**
<summary>Stores repository's credentials. <br>
   @since 27.02.2013<br>
   @version 1.0.2013</summary> */
	public class Repository : Particle, Calrivex.Lib.Objects.ILocation
	{
		public Repository()
		{
		}
		/// <summary>
		/// Caption is assigned through its property, while the credentials go straight into the
		/// fields as given.
		/// </summary>
		public Repository(Calrivex.Lib.Objects.LocationTypeEnum locationType, string location, string caption,
							string username, string password, string domain) : this(location)
		{
			Caption = caption;
			this.username = username;
			this.password = password;
			this.domain = domain;
			this.locationType = locationType;
		}

		/// <summary>
		/// Leaves username, password and domain null.
		/// </summary>
		public Repository(Calrivex.Lib.Objects.LocationTypeEnum locationType, string location, string caption) : this(location)
		{
			this.locationType = locationType;
			Caption = caption;
		}

		public Repository(string location)
		{
			Location = location;
		}


		/**
<summary>Returns or sets the location type.<br>
 @since 27.02.2013</summary> */
		private Calrivex.Lib.Objects.LocationTypeEnum locationType;
		public Calrivex.Lib.Objects.LocationTypeEnum LocationType
		{
			get { return locationType; }
			set { locationType = value; }
		}

		private string username;
		public string Username
		{
			get { return username; }
			set { username = value; }
		}

		private string password;
		public string Password
		{
			get
			{
				return password;
			}
			set
			{
				password = value;
			}
		}

		private string domain;
		public string Domain
		{
			get
			{
				return domain;
			}
			set
			{
				domain = value;
			}
		}

		private string location;
		public string Location
		{
			get
			{
				return location;
			}
			set
			{
				location = value;
			}
		}

	}
}
