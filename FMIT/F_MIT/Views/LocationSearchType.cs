namespace F_MIT.Views
{
    /// <summary>
    /// Defines constants that represent how a location is searched for.
    /// </summary>
    public enum LocationSearchType
    {
        /// <summary>
        /// The location is searched for by its address.
        /// </summary>
        ByAddress = 0,
        /// <summary>
        /// The location is searched for by its longitude and latitude.
        /// </summary>
        ByLongitudeLatitude,
    }
}
