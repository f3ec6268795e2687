namespace vdLayersComboBox
{
    using System.Drawing.Design;
    using VectorDraw.Professional.vdObjects;
	using System.Runtime.InteropServices;

    /// <summary>
    /// IvdLayersCombo
    /// 
    /// </summary>
    [GuidAttribute("273592A7-AD5C-4dc6-A3F8-10C5A67D4B12")]
    [ComVisibleAttribute(true)]
    public interface IvdLayersCombo
    {
        /// <summary>
        /// Gets or sets the document object.
        /// </summary>
        vdDocument LayersDocument
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the maximum number of layers shown at once in the popup list.
        /// </summary>
        int MaxNumberOfLayersShown
        {
            get;
            set;
        }
    }
}
