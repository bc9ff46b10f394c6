/*
 * Holds a key, caption and description together with an identity object that each instance creates
 * from a new PID. The two-argument constructor writes the key to both the identity and the key
 * field, but setting Key later updates only the field, so the two can drift apart.
 */
using Calrivex.Lib.Extensions;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Calrivex.Lib.Core
{
	[Serializable]
	public class SubParticle : ISubParticle, IOID
	{
        public SubParticle()
		{
		}

        public SubParticle(string key, string caption)
            : this()
        {
            Identification.Key = this.key = key;
            this.caption = caption;
        }


		protected IPID id = PID.NewPID();
		public virtual IPID Identification
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		protected string key;
		public virtual string Key
		{
			get
			{
				return key;
			}
			set
			{
				key = value;
			}
		}

		protected string caption;
		public virtual string Caption
		{
			get
			{
				return caption;
			}
			set
			{
				caption = value;
			}
		}

		protected string description;
		public virtual string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}
	}
}
