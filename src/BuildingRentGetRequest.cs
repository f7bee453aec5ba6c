/*
 * Declares request and response classes with only empty constructors and no state.
 */
using Google.Protobuf;
using PFeatures;

namespace IxroLia
{
	public class BuildingRentGetRequest
	{
		public BuildingRentGetRequest ()
		{
		}
	}

	public class BuildingRentGetResponse
	{
		public BuildingRentGetResponse ()
		{
		}
	}
}
