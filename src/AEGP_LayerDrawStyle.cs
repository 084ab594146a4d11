namespace Adobe.AfterFX
{
    /// <summary>Specifies how a layer should be expressed when drawn (ie: Layer Bounds, or Document Bounds ).</summary>
    public enum AEGP_LayerDrawStyle
    {
        // Layer Bounds
        AEGP_LayerDrawStyle_LAYER_BOUNDS = 0,
        // Document Bounds
        AEGP_LayerDrawStyle_DOCUMENT_BOUNDS,
    };
}
