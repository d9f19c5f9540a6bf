namespace SylaDor.UserControls
{
    /// <summary>
    /// Contains the various display options available.
    /// </summary>
    public enum MediaGalleryViewType
    {
        GroupedByEvent,//Grouped by Ethernet Event
        Gridview//Flat list
    }
}
