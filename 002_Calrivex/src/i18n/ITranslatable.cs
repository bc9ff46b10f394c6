/*
 * Objects that apply translations for a region code, which callers may omit.
 */
namespace Calrivex.i18n {

    public interface ITranslatable {
        void ApplyTranslations(string regionCode = "");
    }

}
