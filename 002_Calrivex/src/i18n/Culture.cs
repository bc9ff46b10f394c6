using System.Collections.Generic;
using System.Globalization;

namespace Calrivex.i18n
{
    /// <summary>
    /// The list order sets the order in which languages are offered, and the first entry comes
    /// first. The list is public and can be changed, so any caller can add to it or reorder it.
    /// </summary>
    public static class LanguageCollection
    {
        /// <summary>
        /// Collection of available language cultures.
        /// </summary>
        public static List<Culture> Cultures;


        /// <summary>
        /// Each CultureInfo is built from a fixed tag. A tag the operating system does not know
        /// throws CultureNotFoundException here, which leaves the whole class unusable as a
        /// TypeInitializationException.
        /// </summary>
        static LanguageCollection()
        {
            Cultures = new List<Culture>();
            // Five entries: hr-HR, en-US, de-DE, it-IT and es-ES. Matching translated .resx files
            // are needed, or the texts fall back to the neutral resources.
            Cultures.Add(new Culture(new CultureInfo("hr-HR")));
            Cultures.Add(new Culture(new CultureInfo("en-US")));
            Cultures.Add(new Culture(new CultureInfo("de-DE")));
            Cultures.Add(new Culture(new CultureInfo("it-IT")));
            Cultures.Add(new Culture(new CultureInfo("es-ES")));
        }

    }

    /// <summary>
    /// Represents Culture
    /// </summary>
    public class Culture
    {
        /// <summary>
        /// Backing field for Info. It stays null only if null is passed to the constructor or
        /// assigned later.
        /// </summary>
        CultureInfo gt;
        /// <summary>
        /// Constructs culture. set culture info member.
        /// </summary>
        public Culture(CultureInfo info)
        {
            // The value is not checked. With a null info, Name and CultureCode throw
            // NullReferenceException.
            Info = info;
        }

        /// <summary>
        /// Culture info of this culture
        /// </summary>
        public CultureInfo Info
        {
            get { return gt; }
            set { gt = value; }
        }
        /// <summary>
        /// English name.
        /// </summary>
        public string Name
        {
            get
            {
                // The name is always in English, whatever the current UI culture. For example,
                // de-DE gives "German (Germany)".
                return Info.EnglishName;
            }
        }
        /// <summary>
        /// Name under which the culture is offered in the language lists (the English name).
        /// </summary>
        public string TranslationName
        {
            get { return Name; }
        }
        /// <summary>
        /// Title of the culture in the language lists; the same as TranslationName.
        /// </summary>
        public string Title
        {
            get { return Name; }
        }
        /// <summary>
        /// Culture IETF language tag (example en-GB)
        /// </summary>
        public string CultureCode
        {
            // For example, hr-HR gives "hr-HR". The result has the same shape as the tag passed to
            // the constructor.
            get { return Info.IetfLanguageTag; }
        }
    }
}
