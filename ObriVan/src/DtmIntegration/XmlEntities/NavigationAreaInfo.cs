namespace ObriVan.DtmIntegration.XmlEntities
{
    /// <summary>
    /// The layout's NavigationArea element. Its entries are not read: this user interface shows
    /// its first application view without navigation.
    /// </summary>
    public class NavigationAreaInfo
    {
    }
}
