/*
 * Holds the four address fields a user enters for a search.
 */
namespace F_MIT.Views
{
	public struct UserEnteredAddress
	{
		public string StreetAddress;
		public string CityTown;
		public string State;
		public string Zip;
	}
}
