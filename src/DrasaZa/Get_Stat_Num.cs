/*
 * Models a counts response with four integer tallies under the shared code and msg fields.
 */
using System;

namespace DrasaZa
{
	[Serializable]
	public class Get_Stat_Num_Data
	{
		public int one_num;
		public int two_num;
		public int three_num;
		public int four_num;
	}

	[Serializable]
	public class Get_Stat_Num : AbstractData
	{
		public Get_Stat_Num_Data data;
	}
}
