namespace FRPDesign_Demo.UI.FRP.Enum
{
    /// <summary>
    /// Declared in the Enum namespace though the file sits under Model; Glass is 0, the default.
    /// </summary>
    public enum FiberMaterialType
    {
        Glass,
        Carbon,
        Aramid,
        Basalt
    }
}
