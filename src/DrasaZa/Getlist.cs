/*
 * Models a child's reading detail response. It holds one info block of totals for scores, time,
 * count, words and days, plus a list of entries, one per reading, each naming the book with its
 * score, duration and times.
 */
using System;
using System.Collections.Generic;

namespace DrasaZa
{
	[Serializable]
	public class List_Info
	{
		public int pkScore;
		public int readScore;
		public int readTime;
		public int readNum;
		public int wordNum;
		public int readDay;
	}

	[Serializable]
	public class ListItem
	{
		public int id;
		public int member_id;
		public int book_id;
		public int cid;
		public int type;
		public int score;
		public int duration;
		public int map_num;
		public int emoji;
		public string report_sn;
		public int is_send;
		/// <summary>
		/// An integer here, while the read time models keep read_date as text.
		/// </summary>
		public int read_date;
		public int is_max;
		public int source;
		public int score_source;
		public int create_time;
		public string book_name;
		public string cat_name;
		public string pic;
		public int words_num;
	}

	[Serializable]
	public class GetList_Data
	{
		public List_Info info;
		public List<ListItem> list;
	}

	//宝宝认读详情
	[Serializable]
	public class GetList : AbstractData
	{
		public GetList_Data data;
	}
}
