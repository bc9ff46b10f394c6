/*
 * The root of a document configuration, tying together document settings, presentation elements
 * and user item table settings as keyed values. Only UserItemSettings is filled in by the
 * constructor.
 */
namespace Calrivex.Meta.Document
{
	using Calrivex.Lib.Configuration;
	using Calrivex.Lib.Core;
	using Calrivex.Meta.Presentation;
	
	public class DocumentBase : GenericConfiguration
	{
		#region Properties
        public virtual DocumentSettings Settings
        {
            get { return GetValue<DocumentSettings>("Settings"); }
            set { SetValue("Settings", value); }
        }

        public virtual PresentationElements Presentation
        {
            get { return GetValue<PresentationElements>("Presentation"); }
            set { SetValue("Presentation", value); }
        }

        public virtual UserItemTableSettings UserItemSettings
        {
            get { return GetValue<UserItemTableSettings>("UserItemSettings"); }
            set { SetValue("UserItemSettings", value); }
        }
		#endregion Properties

        public DocumentBase()
        {
            // Gives every new document a UserItemTableSettings instance, so callers can use it
            // without creating one.
            this.UserItemSettings = new UserItemTableSettings();
        }

	}
}
