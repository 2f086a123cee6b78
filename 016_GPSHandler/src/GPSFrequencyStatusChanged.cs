namespace GPSHandler
{
    /// <summary>
    /// Invoked when the frequency status for a gps user has changed
    /// </summary>
    /// <param name="user">The user whose status has changed</param>
    public delegate void GPSFrequencyStatusChanged(GPSUser user);
}
