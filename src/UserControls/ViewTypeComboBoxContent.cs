namespace SylaDor.UserControls
{
    /// <summary>
    /// Brings together the required features for media gallery view types that goes into the ComboBox.
    /// </summary>
    public class ViewTypeComboBoxContent
    {
        // View caption on the ComboBox.
        public string Text { get; set; }

        // View type id which is used to determine gallery type.
        public MediaGalleryViewType Type { get; set; }
    }
}
