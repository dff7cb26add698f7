/*
 * Gives the display names of four entity kinds by looking each key up in LanguageService at every
 * read, so they follow a language change; a key the language file lacks yields an empty string.
 */
using PELDEBEX.Client.Language;

namespace PELDEBEX.Client.Config
{
    /// <summary>The names of the business entities in the current language.</summary>
    public static class EntityName
    {
        public static string BusinessEntityContactNameSingle { get { return LanguageService.GetString("Common.Entity.Contact"); } }
        public static string BusinessEntityCompanyNameSingle { get { return LanguageService.GetString("Common.Entity.Company"); } }
        public static string BusinessEntityProjectNameSingle { get { return LanguageService.GetString("Common.Entity.Project"); } }
        public static string BusinessEntityCategoryNameSingle { get { return LanguageService.GetString("Common.Entity.Category"); } }
    }
}
