namespace Prinelix.UI
{
    /// <summary>
    /// One mapping button of an input field row; its label shows the bound key.
    /// </summary>
    public class TMPInputFieldButtonViewAdapter : TMPLabelButtonViewAdapter, IInputFieldButtonViewAdapter
    {
        public InputFieldButtonType Type { get; set; }
        public InputFieldButtonInfo Info { get; set; }
    }
}
