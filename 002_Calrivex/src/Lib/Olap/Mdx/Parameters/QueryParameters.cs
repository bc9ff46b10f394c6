namespace Calrivex.Lib.Olap.Mdx.Parameters
{
    using System;
    using System.Collections.Generic;
    using Calrivex.Lib.Olap.Core.Parameters;
    using LibCore = Calrivex.Lib.Core;

    /// <summary>
    /// The query parameters.
    /// </summary>
    [Serializable]
    public class QueryParameters : List<LibCore.IParameter>, IQueryParameters
    {
        #region Fields

        /// <summary>
        /// The id.
        /// </summary>
        public string id;

        /// <summary>
        /// The parent.
        /// </summary>
        private LibCore.IExecutableObject parent;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryParameters"/> class.
        /// </summary>
        /// <param name="parent">
        /// The parent.
        /// </param>
        public QueryParameters(LibCore.IExecutableObject parent)
            : this()
        {
            // this() runs first, so the id is set before Parent is pushed to the items. The list
            // is still empty at this point.
            this.Parent = parent;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryParameters"/> class.
        /// </summary>
        public QueryParameters()
        {
            // The default id is the hash code as text, which is not guaranteed unique across
            // instances.
            this.id = this.GetHashCode().ToString();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public string ID
        {
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// The get captions.
        /// </summary>
        /// <param name="connection">
        /// The connection.
        /// </param>
        public void GetCaptions(Calrivex.Lib.Olap.OlapConnection connection)
        {
            // Every item must be a QueryParameter or the foreach cast throws; the same holds for
            // AutoRun and ContainsParameter.
            foreach (QueryParameter param in this)
            {
                param.GetCaption(connection);
            }
        }

        /// <summary>
        /// Gets a value indicating whether auto run.
        /// </summary>
        public bool AutoRun
        {
            get
            {
                foreach (QueryParameter item in this)
                {
                    if (item.AutoRun) return true;
                }

                return false;
            }
        }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The contains parameter.
        /// </summary>
        /// <param name="parameterID">
        /// The parameter id.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public bool ContainsParameter(string parameterID)
        {
            bool result = false;
            foreach (QueryParameter param in this)
            {
                if (param.ID == parameterID)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        [Meta.CalrivexIgnoreProperty]
        public LibCore.IExecutableObject Parent
        {
            get
            {
                return this.parent;
            }

            set
            {
                this.parent = value;
                // Parent is pushed only to the items present now; items added later keep their own
                // Parent.
                foreach (IQueryParameter item in this)
                    item.Parent = value;
            }
        }

        /// <summary>
        /// Gets or sets a parameter with id.
        /// </summary>
        /// <param name="parameterID">
        /// The parameter id.
        /// </param>
        /// <returns>
        /// The System.Object.
        /// </returns>
        public LibCore.IParameter this[string parameterID]
        {
            get
            {
                // Returns the first item with that ID, or null when none matches.
                return this.FindByID(parameterID);
            }

            set
            {
                // Replaces the entry with value.ID and moves it to the end of the list. When no
                // entry matches, Remove(null) does nothing and value is simply appended. A null
                // value throws.
                LibCore.IParameter param = this.FindByID(value.ID);
                this.Remove(param);
                this.Add(value);
            }
        }

        /// <summary>
        /// The get param by name.
        /// </summary>
        /// <param name="paramName">
        /// The param name.
        /// </param>
        /// <returns>
        /// The QueryParameter.
        /// </returns>
        public LibCore.IParameter GetParamByName(string paramName)
        {
            QueryParameter result = null;
            foreach (QueryParameter item in this)
            {
                // The first match by Name wins; the result is null when nothing matches.
                if (item.Name == paramName)
                {
                    result = item;
                    break;
                }
            }

            return result;
        }
        #endregion

        /// <summary>
        /// The find by id.
        /// </summary>
        /// <param name="parameterID">
        /// The parameter id.
        /// </param>
        /// <returns>
        /// The Calrivex.Lib.Core.IParameter.
        /// </returns>
        private LibCore.IParameter FindByID(string parameterID)
        {
            LibCore.IParameter result = null;
            foreach (LibCore.IParameter param in this)
            {
                if (param.ID == parameterID)
                {
                    result = param;
                    break;
                }
            }

            return result;
        }
    }
}
