namespace fenvoVan
{
    /// <summary>
    /// The data of a parent page, whose child pages hold their own data.
    /// </summary>
    public class ParentPageData : PageDataModel
    {
    }
}
