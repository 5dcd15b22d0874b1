namespace FRPDesign_Demo.UI.FRP.Enum
{
    /// <summary>
    /// Glass is 0, the default.
    /// </summary>
    public enum FiberMaterialType
    {
        Glass,
        Carbon,
        Aramid,
        Basalt
    }
}
