namespace DispatchCore
{
    /// <summary>
    /// These take no parameters, so handlers learn only that something changed and must read the
    /// list or selection themselves.
    /// </summary>
    public delegate void OnMissedCallListChangeDel();
    public delegate void OnMissedCallSelectedItemChangeDel();
}
