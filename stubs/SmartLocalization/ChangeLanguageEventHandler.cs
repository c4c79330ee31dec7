// Replacement for the SmartLocalization library's ChangeLanguageEventHandler: raised after a language is loaded.
namespace SmartLocalization
{
    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);
}
