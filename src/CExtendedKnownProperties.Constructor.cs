/// <summary>
/// Extended property class
/// </summary>
internal partial class CExtendedKnownProperties
{
    #region Instance constructors

    /// <summary>
    /// Initializes a new instance of the CExtendedKnownProperties class
    /// </summary>
    public CExtendedKnownProperties()
    {
    }

    #endregion
}
