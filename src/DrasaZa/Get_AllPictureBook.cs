/*
 * Models an all-books response as a list of groups, each with a cid, an integer sid and rows of
 * book entries. cid is a string on the group but an integer on each row.
 */
using System;
using System.Collections.Generic;

namespace DrasaZa
{
	[Serializable]
	public class Get_AllPictureBook_Rows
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
		public int read_time;
		public int guest_readable;
		public int words_card;
	}

	[Serializable]
	public class Get_AllPictureBook_Data
	{
		public string cid;
		public int sid;

		public List<Get_AllPictureBook_Rows> rows;
	}

	[Serializable]
	public class Get_AllPictureBook : AbstractData
	{
		public List<Get_AllPictureBook_Data> data;
	}
}
