/*
 * Keeps access options as keyed entries in the inherited store: a password string, a
 * RestrictionsEnabled flag and a set of bool flags that each name one interactive action, such as
 * drill down, drill through, filter, isolate, moving to an axis, pushing to a filter, or adding
 * and removing dimensions, functions or members. Each property reads and writes only the entry
 * under its own name. ToString lists every entry that is not null.
 */
using Calrivex.Lib.Configuration;
using Calrivex.Meta;

namespace Calrivex.Meta.Presentation
{
    public class SecuritySettings: GenericConfiguration, IPresentationSetting
    {
		/// <summary>
		/// The password is held as a plain string entry like any other value; this class does not
		/// transform it before SetValue.
		/// </summary>
		[CalrivexIgnoreProperty]
		public virtual string Password
		{
			get { return GetValue<string>("Password"); }
			set { SetValue("Password", value); }
		}
		
		/// <summary>
		/// Within this class, RestrictionsEnabled is just another entry; the action flags below are
		/// stored and read on their own and are not checked against it here.
		/// </summary>
		[CalrivexIgnoreProperty]
		public virtual bool RestrictionsEnabled
		{
			get { return GetValue<bool>("RestrictionsEnabled"); }
			set { SetValue("RestrictionsEnabled", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual bool AddDimension
		{
			get { return GetValue<bool>("AddDimension"); }
			set { SetValue("AddDimension", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual bool AddFunction
		{
			get { return GetValue<bool>("AddFunction"); }
			set { SetValue("AddFunction", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual bool AddRemoveMembers
		{
			get { return GetValue<bool>("AddRemoveMembers"); }
			set { SetValue("AddRemoveMembers", value); }
		}
        
		[CalrivexIgnoreProperty]
		public virtual bool CreateMeasures
		{
			get { return GetValue<bool>("CreateMeasures"); }
			set { SetValue("CreateMeasures", value); }
		}
        
		[CalrivexIgnoreProperty]
		public virtual bool DrillDown
		{
			get { return GetValue<bool>("DrillDown"); }
			set { SetValue("DrillDown", value); }
		}
        
		[CalrivexIgnoreProperty]
		public virtual bool DrillThrough
		{
			get { return GetValue<bool>("DrillThrough"); }
			set { SetValue("DrillThrough", value); }
		}
        
		[CalrivexIgnoreProperty]
		public virtual bool DrillUp
		{
			get { return GetValue<bool>("DrillUp"); }
			set { SetValue("DrillUp", value); }
		}
        
		[CalrivexIgnoreProperty]
		public virtual bool Filter
		{
			get { return GetValue<bool>("Filter"); }
			set { SetValue("Filter", value); }
		}

        [CalrivexIgnoreProperty]
        public virtual bool HowMany
        {
            get { return GetValue<bool>("HowMany"); }
            set { SetValue("HowMany", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual bool Isolate
        {
            get { return GetValue<bool>("Isolate"); }
            set { SetValue("Isolate", value); }
        }
        
        [CalrivexIgnoreProperty]
        public virtual bool MoveToAxis
        {
            get { return GetValue<bool>("MoveToAxis"); }
            set { SetValue("MoveToAxis", value); }
        }
        
        [CalrivexIgnoreProperty]
        public virtual bool OrganizeMembers
        {
            get { return GetValue<bool>("OrganizeMembers"); }
            set { SetValue("OrganizeMembers", value); }
        }
        
        [CalrivexIgnoreProperty]
        public virtual bool PushAndReplace
        {
            get { return GetValue<bool>("PushAndReplace"); }
            set { SetValue("PushAndReplace", value); }
        }
        
        [CalrivexIgnoreProperty]
        public virtual bool PushToFilter
        {
            get { return GetValue<bool>("PushToFilter"); }
            set { SetValue("PushToFilter", value); }
        }
        
        [CalrivexIgnoreProperty]
        public virtual bool Remove
        {
            get { return GetValue<bool>("Remove"); }
            set { SetValue("Remove", value); }
        }
        
        [CalrivexIgnoreProperty]
        public virtual bool RemoveDimension
        {
            get { return GetValue<bool>("RemoveDimension"); }
            set { SetValue("RemoveDimension", value); }
        }
        
        [CalrivexIgnoreProperty]
        public virtual bool ReplaceDimension
        {
            get { return GetValue<bool>("ReplaceDimension"); }
            set { SetValue("ReplaceDimension", value); }
        }
        
        [CalrivexIgnoreProperty]
        public virtual bool ShowMe
        {
            get { return GetValue<bool>("ShowMe"); }
            set { SetValue("ShowMe", value); }
        }
        /// <summary>
        /// Same format as the other settings classes: "key:value;\r\n" per entry that is not null,
        /// with bools written as True or False, so DrillDown set to true gives
        /// "DrillDown:True;\r\n".
        /// </summary>
        public override string ToString()
        {
            string result = string.Empty;
            foreach (string key in Values.Keys)
                if (Values[key] == null)
                    continue;
                else
                    result += string.Format("{0}:{1};\r\n", key, Values[key].ToString());
            return result;
        }

    }

}
