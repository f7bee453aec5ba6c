/*
 * Plain data row for the guild ranking list, built from a server UnionRank entry; the server's
 * Star field becomes starCount.
 */
namespace IxroLia {
	public class GuildRankData {
		public int rank;
		public long id;
		public string name;
		public string icon;
		public int starCount;
		public int province;
		public int city;

		public GuildRankData(PUnion.UnionRank serverStruck){
			rank = serverStruck.Rank;
			id = serverStruck.Id;
			name = serverStruck.Name;
			icon = serverStruck.Icon;
			starCount = serverStruck.Star;
			province = serverStruck.Province;
			city = serverStruck.City;
		}


	}
}
