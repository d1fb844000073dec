/*
 * Models a word report: gif, all and gold counts, with all_num kept as text, plus a list of dated
 * stat_num entries.
 */
using System;
using System.Collections.Generic;

namespace DrasaZa
{
	[Serializable]
	public class Word_Report_ListItem
	{
		public int id;
		public int member_id;
		public int stat_num;
		public int stat_date;
		public int create_time;
		public int update_time;
	}

	[Serializable]
	public class Word_Report_Data
	{
		public int gif_num;
		public string all_num;
		public int gold_num;
		public List<Word_Report_ListItem> list;
	}

	[Serializable]
	public class Word_Report_Root : AbstractData
	{
		public Word_Report_Data data;
	}
}
