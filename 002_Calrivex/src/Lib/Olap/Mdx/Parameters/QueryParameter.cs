namespace Calrivex.Lib.Olap.Mdx.Parameters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Calrivex.Lib.Olap.Core.Parameters;
    using Calrivex.Merlin;
    using LibCore = Calrivex.Lib.Core;

    /// <summary>
    /// The query parameter.
    /// </summary>
    [Serializable]
    public class QueryParameter : ViewModelBase, IQueryParameter
    {
        #region Fields

        /// <summary>
        /// The criteria.
        /// </summary>
        private string criteria;

        /// <summary>
        /// The current value.
        /// </summary>
        private string currentValue;

        /// <summary>
        /// The parent.
        /// </summary>
        private LibCore.IExecutableObject parent;

        /// <summary>
        /// The id.
        /// </summary>
        private string id;

        /// <summary>
        /// The current caption.
        /// </summary>
        private string currentCaption;

        /// <summary>
        /// The auto search.
        /// </summary>
        private bool autoSearch;

        /// <summary>
        /// The auto select.
        /// </summary>
        private bool autoSelect;

        /// <summary>
        /// The auto run.
        /// </summary>
        private bool autoRun;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryParameter"/> class.
        /// </summary>
        public QueryParameter()
        {
            // Each new instance gets a fresh ID with the "p_" prefix. The constructor also makes
            // SlaveParameters and SubstitutionList start non-null and empty.
            this.ID = GenerateID();
            this.SlaveParameters = new QueryParameters();
            this.SubstitutionList = new Dictionary<string, string>();
        }

        #region Public Methods and Operators

        public static  string GenerateID()
        {
            return "p_"+CP3.CP2FormatLoader.GenerateKey();
        }

        /// <summary>
        /// This is a shallow copy. The clone keeps the same ID, so ID lookups in a QueryParameters
        /// cannot tell it from the original. It also shares the same Parent and the same
        /// SubstitutionList dictionary instance. SlaveParameters, LinkedParameters,
        /// MdxSubstitution, IsExecuted, the auto flags, Limit, SearchFunction, AllowedSelection and
        /// LinkedTo are not copied and keep the constructor defaults.
        /// </summary>
        public QueryParameter Clone()
        {
            var newParam = new QueryParameter();
            newParam.Parent = Parent;
            newParam.ID = ID;
            newParam.Name = Name;
            newParam.Type = Type;
            newParam.ItemType = ItemType;
            newParam.Description = Description;
            newParam.DefaultValue = DefaultValue;
            newParam.DefaultCaption = DefaultCaption;
            // The clone's SlaveParameters is still empty here, so setting CurrentValue and
            // CurrentCaption propagates nowhere.
            newParam.CurrentValue = CurrentValue;
            newParam.CurrentCaption = CurrentCaption;
            // This reads the Criteria getter, so for a date criteria the clone receives the
            // resolved date text instead of the @TIME@ expression. IsDateFunction is then false on
            // the clone.
            newParam.Criteria = Criteria;
            newParam.DefaultDisplayName = DefaultDisplayName;
            newParam.ExtendedLevelMember = ExtendedLevelMember;
            newParam.ExtendedLevelMember = ExtendedLevelMember;
            newParam.SubstitutionMode = SubstitutionMode;
            newParam.SubstitutionList = SubstitutionList;
            newParam.StartingPosition = StartingPosition;
            return newParam;
        }

        /// <summary>
        /// Setting CurrentCaption also pushes the caption down to every slave, but only this
        /// instance raises the change notification.
        /// </summary>
        public void GetCaption(Calrivex.Lib.Olap.OlapConnection connection)
        {
            this.CurrentCaption = OlapHelper.GetCaptionForParameter(this, connection);
            OnPropertyChanged("CurrentCaption");
        }
        #endregion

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
            }
        }

        /// <summary>
        /// Gets or sets the slave parameters.
        /// </summary>
        public IQueryParameters SlaveParameters { get; set; }

        /// <summary>
        /// Gets or sets the substitution list.
        /// </summary>
        public Dictionary<string, string> SubstitutionList { get; set; }

        /// <summary>
        /// Gets or sets the mdx substitution.
        /// </summary>
        public MDXSubstitution MdxSubstitution { get; set; }

        /// <summary>
        /// Gets or sets the substitution mode.
        /// </summary>
        public LibCore.SubstitutionMode SubstitutionMode { get; set; }

        /// <summary>
        /// Gets or sets the starting position.
        /// </summary>
        public int StartingPosition { get; set; }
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
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the current value.
        /// </summary>
        public string CurrentValue
        {
            get
            {
                return this.currentValue;
            }

            set
            {
                this.currentValue = value;
                // Propagation recurses, because each slave's own setter forwards to its slaves.
                // The slave graph must therefore be acyclic, and every entry must be a
                // QueryParameter or the foreach cast throws.
                if (this.SlaveParameters != null && this.SlaveParameters.Count > 0)
                {
                    foreach (QueryParameter slaveParameter in this.SlaveParameters)
                    {
                        slaveParameter.CurrentValue = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the current caption.
        /// </summary>
        public string CurrentCaption
        {
            get
            {
                return this.currentCaption;
            }

            set
            {
                this.currentCaption = value;
                // Propagates the same way as CurrentValue, with the same acyclic and
                // QueryParameter-only rules.
                if (this.SlaveParameters != null && this.SlaveParameters.Count > 0)
                {
                    foreach (QueryParameter slaveParameter in this.SlaveParameters)
                    {
                        slaveParameter.CurrentCaption = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the item type.
        /// </summary>
        public QueryParameterItemType ItemType { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public LibCore.QueryParameterType Type { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether extended level member.
        /// </summary>
        public bool ExtendedLevelMember { get; set; }

        /// <summary>
        /// Gets or sets the linked parameters.
        /// </summary>
        public LibCore.IParameter[] LinkedParameters { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsExecuted.
        /// </summary>
        public bool IsExecuted { get; set; }

        /// <summary>
        /// Gets or sets the search function.
        /// </summary>
        public string SearchFunction { get; set; }

        /// <summary>
        /// Gets or sets the criteria.
        /// </summary>
        public string Criteria
        {
            get
            {
                // A date criteria is resolved against DateTime.Now on every read, so two reads
                // across a day or month boundary can differ. UnparsedCriteria gives the stored
                // expression.
                if (this.IsDateFunction)
                {
                    return this.DoTime(this.criteria);
                }

                return criteria;
            }

            set
            {
                this.criteria = value;
            }
        }

        public string UnparsedCriteria()
        {
            return this.criteria;
        }

        /// <summary>
        /// Gets or sets the limit.
        /// </summary>
        public string Limit { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether auto search.
        /// </summary>
        public bool AutoSearch
        {
            get
            {
                // When linked parameters exist, the result is true if any of them has AutoSearch
                // set, and this instance's own flag is ignored. Every entry must be a
                // QueryParameter.
                if (LinkedParameters != null && LinkedParameters.Count() > 0)
                {
                    bool result = false;
                    foreach (QueryParameter item in LinkedParameters)
                    {
                        if (item.AutoSearch)
                        {
                            result = true;
                            break;
                        }
                    }
                    return result;
                }
                else
                {
                    // Otherwise the first slave with the same Name decides, ahead of this
                    // instance's own flag.
                    if (this.SlaveParameters!=null && this.SlaveParameters.Count > 0)
                    {
                        foreach (QueryParameter item in this.SlaveParameters)
                        {
                            if (item.Name == this.Name) return item.AutoSearch;
                        }
                    }

                    return this.autoSearch;
                }
            }

            set
            {
                this.autoSearch = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether auto select.
        /// </summary>
        public bool AutoSelect
        {
            get
            {
                // Unlike AutoSearch and AutoRun, slaves are not consulted here.
                if (LinkedParameters != null && LinkedParameters.Count() > 0)
                {
                    bool result = false;
                    foreach (QueryParameter item in LinkedParameters)
                    {
                        if (item.AutoSelect)
                        {
                            result = true;
                            break;
                        }
                    }
                    return result;
                }
                else
                {
                    return this.autoSelect;
                }
            }

            set
            {
                this.autoSelect = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether auto run.
        /// </summary>
        public bool AutoRun
        {
            get
            {
                if (LinkedParameters != null && LinkedParameters.Count() > 0)
                {
                    bool result = false;
                    foreach (QueryParameter item in LinkedParameters)
                    {
                        if (item.AutoRun) return true;
                    }
                    return result;
                }
                else
                {
                    // Any slave with AutoRun set makes this true; the own flag only counts when
                    // none does.
                    if (this.SlaveParameters != null && this.SlaveParameters.Count > 0)
                    {
                        foreach (QueryParameter item in this.SlaveParameters)
                        {
                            if (item.AutoRun) return true;
                        }
                    }

                    return this.autoRun;
                }
            }

            set
            {
                this.autoRun = value;
            }
        }

        /// <summary>
        /// Gets or sets the allowed selection.
        /// </summary>
        public string AllowedSelection { get; set; }

        /// <summary>
        /// Gets or sets the linked to.
        /// </summary>
        public string LinkedTo { get; set; }

        /// <summary>
        /// Gets or sets the default caption.
        /// </summary>
        public string DefaultCaption { get; set; }

        /// <summary>
        /// Gets or sets the default display name.
        /// </summary>
        public string DefaultDisplayName { get; set; }

        /// <summary>
        /// Gets a value indicating whether this is a date function.
        /// </summary>
        public bool IsDateFunction
        {
            get
            {
                bool result = false;
                // This is a case-sensitive match on the raw field, not on the resolved Criteria.
                if (!string.IsNullOrEmpty(this.criteria) && this.criteria.Contains("@TIME@"))
                {
                    result = true;
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the caption.
        /// </summary>
        public string Caption
        {
            get
            {
                // The fallback order is current caption, default caption, default display name,
                // then the empty string. Null and empty values are both skipped.
                if (!string.IsNullOrEmpty(this.CurrentCaption))
                {
                    return this.CurrentCaption;
                }
                else if (!string.IsNullOrEmpty(this.DefaultCaption))
                {
                    return this.DefaultCaption;
                }
                else if (!string.IsNullOrEmpty(this.DefaultDisplayName))
                {
                    return this.DefaultDisplayName;
                }
                else
                    return "";
            }
        }

        public bool IsHidden
        {
            get
            {
                // Any non-empty LinkedTo hides the parameter, whatever it names.
                if (string.IsNullOrEmpty(this.LinkedTo))
                {
                    return false;
                }
                else
                {
                    return true;
                }

            }
        }

        /// <summary>
        /// The do time.
        /// </summary>
        /// <param name="timeString">
        /// The time string.
        /// </param>
        /// <returns>
        /// The System.String.
        /// </returns>
        private string DoTime(string timeString)
        {
            // split it by @
            var now = DateTime.Now;
            // The expected shape is format@TIME@arguments, so "yyyy-MM-dd@TIME@(M-1)(D-3)" splits
            // into "yyyy-MM-dd", "TIME" and "(M-1)(D-3)". Empty pieces are dropped, so the format
            // must be non-empty and contain no '@'. Fewer than three pieces throws
            // IndexOutOfRangeException.
            string[] criteriaFormat = timeString.Split("@".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string format = criteriaFormat[0];
            string arguments = criteriaFormat[2];
            // Spaces are removed and both '(' and ')' act as separators, so "(M-1)(D-3)" yields
            // "M-1" and "D-3". Each token is one letter followed by a signed integer; int.Parse
            // throws on anything else, including a bare letter.
            var arratrgs = arguments.Replace(" ", "").Split(")(".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in arratrgs)
            {
                char type = item[0];
                string val = item.Substring(1, item.Length - 1);
                int value = int.Parse(val);
                // Shifts apply left to right and do not commute. AddMonths clamps to the last day
                // of the target month, so M-1 then D1 can land on a different day than D1 then
                // M-1. Q adds three months and W adds seven days. X and unknown letters are parsed
                // but leave the date unchanged.
                switch (type)
                {
                    case 'D':
                        now = now.AddDays(value);
                        break;
                    case 'M':
                        now = now.AddMonths(value);
                        break;
                    case 'Y':
                        now = now.AddYears(value);
                        break;
                    case 'Q':
                        now = Microsoft.VisualBasic.DateAndTime.DateAdd(Microsoft.VisualBasic.DateInterval.Quarter, value, now);
                        break;
                    case 'W':
                        now = Microsoft.VisualBasic.DateAndTime.DateAdd(Microsoft.VisualBasic.DateInterval.WeekOfYear, value, now);
                        break;
                    case 'X':
                        break;
                }
            }

            return ApplyFormat(now, format);
        }

        /// <summary>
        /// The apply format.
        /// </summary>
        /// <param name="time">
        /// The time.
        /// </param>
        /// <param name="format">
        /// The format.
        /// </param>
        /// <returns>
        /// The System.String.
        /// </returns>
        private string ApplyFormat(DateTime time, string format)
        {
            string result = "";
            // The quarter is 1 to 4. Weeks start on Monday and week 1 is the one containing
            // January 1, so week 1 can be partial and numbers can reach 53.
            int quarter = Microsoft.VisualBasic.DateAndTime.DatePart(
                Microsoft.VisualBasic.DateInterval.Quarter,
                time,
                Microsoft.VisualBasic.FirstDayOfWeek.Monday,
                Microsoft.VisualBasic.FirstWeekOfYear.Jan1);
            int week = Microsoft.VisualBasic.DateAndTime.DatePart(
                Microsoft.VisualBasic.DateInterval.WeekOfYear,
                time,
                Microsoft.VisualBasic.FirstDayOfWeek.Monday,
                Microsoft.VisualBasic.FirstWeekOfYear.Jan1);

            // With quotes, only unquoted segments that are exactly Q, QQ, W or WW become numbers.
            // Quoted segments keep their quote marks, so the final ToString emits them literally,
            // and other segments pass through as format patterns. For example, yyyy"-Q"Q in the
            // third quarter builds yyyy"-Q"3, which formats as the four-digit year followed by
            // -Q3.
            if (format.Contains("\""))
            {
                // split format string by quto.
                string[] parts = SplitByQuotation(format);
                foreach (var item in parts)
                {
                    if (item[0] == '"')
                    {
                        // the format is quoted.
                        result += item;
                    }
                    else
                    {
                        if (item == "Q" || item == "QQ")
                        {
                            if (item == "QQ")
                            {
                                result += quarter.ToString("00");
                            }
                            else
                            {
                                result += quarter.ToString();
                            }
                        }
                        else if (item == "W" || item == "WW")
                        {
                            if (item == "WW")
                            {
                                result += week.ToString("00");
                            }
                            else
                            {
                                result += week.ToString();
                            }
                        }
                        else
                        {
                            result += item;
                        }
                    }
                }
            }
            else
            {
                // Without quotes, only Q and QQ are substituted, after formatting, and W is not
                // handled.
                result = time.ToString(format);

                // QQ must be replaced before Q, otherwise it would turn into two single-digit
                // quarters.
                result = result.Replace("QQ", quarter.ToString("00"));
                result = result.Replace("Q", quarter.ToString());
                return result;
            }

            var finalresult = time.ToString(result);
            return finalresult;
        }

        /// <summary>
        /// The split by quotation.
        /// </summary>
        /// <param name="format">
        /// The format.
        /// </param>
        /// <returns>
        /// The System.String[].
        /// </returns>
        private string[] SplitByQuotation(string format)
        {
            // Splits the format into alternating plain and quoted segments, with quoted ones
            // keeping their quotes: yyyy"-Q"Q gives yyyy, "-Q" and Q. Empty segments are never
            // added, so every item has a first character. An unclosed quote returns the rest of
            // the string as one segment starting with a quote.
            var list = new List<string>();
            var uqt = false;
            var value = "";
            for (int i = 0; i < format.Length; i++)
            {
                if (format[i] == '"')
                {
                    if (uqt)
                    {
                        value += format[i];
                        if (!string.IsNullOrEmpty(value))
                        {
                            list.Add(value);
                        }

                        value = "";
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(value))
                        {
                            list.Add(value);
                        }

                        value = "";
                        value += format[i];
                    }

                    uqt = !uqt;
                }
                else
                {
                    value += format[i];
                }
            }

            if (!string.IsNullOrEmpty(value))
            {
                list.Add(value);
            }

            return list.ToArray();

        }

        /// <summary>
        /// Slaves take precedence: the first slave's Parent must be a Report or the cast throws. A
        /// null SlaveParameters throws before either check. Without slaves, a Parent that is not a
        /// Report gives NotImplementedException.
        /// </summary>
        public LibCore.IConnection GetConnection()
        {
            //get slave params for now
            if (SlaveParameters.Count > 0) return ((Calrivex.Lib.CP3.Report)((QueryParameter)SlaveParameters[0]).Parent).Connection;
            else if (Parent is Calrivex.Lib.CP3.Report) return (Parent as Calrivex.Lib.CP3.Report).Connection;
            else throw new NotImplementedException();
        }
    }
}
