/*
 * Models a bookshelf response. Scene_Shelf wraps rows of book entries with a total, a cid and a
 * sid. Each row adds reading state such as is_read and read_score_max to the book fields.
 */
using System;
using System.Collections.Generic;

namespace DrasaZa
{
	[Serializable]
	public class RowsItem
	{
		public int id;
		public int cid;
		public string cat_name;
		public List<int> sid;
		public List<string> scene;
		public string book_name;
		public int words_num;
		public string pic;
		public string zipfile;
		public int orientation;
		public int difficulty;
		public int is_show;
		public int read_time;
		public int guest_readable;
		public int words_card;
		public int is_read;
		public int read_score_max;
	}

	[Serializable]
	public class shelfData
	{
		public List<RowsItem> rows;
		public int total;
		public int cid;
		public int sid; //从哪个等级过来的
	}

	[Serializable]
	public class Scene_Shelf : AbstractData
	{
		public shelfData data;
	}
}
