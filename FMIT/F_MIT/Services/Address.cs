namespace F_MIT.Services
{
    /// <summary>
    /// Holds a street address. Every part is a plain string, so a zip code keeps its leading zeros
    /// and no part is checked.
    /// </summary>
    public class Address
    {
        /// <summary>
        /// Gets or sets the StreetAddress.
        /// </summary>
        public string StreetAddress { get; set; }

        /// <summary>
        /// Gets or sets the City.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Gets or sets the State.
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Gets or sets the Zip.
        /// </summary>
        public string Zip { get; set; }
    }
}
