/*
 * Models a response that lists books. Each item pairs a GetList_Info summary with its page entries
 * of page number, picture path, audio path and text. The root class is named Get_List.
 */
using System;
using System.Collections.Generic;

namespace DrasaZa
{
	[Serializable]
	public class GetList_Info
	{
		public int id;
		public int cid;
		public string cat_name;
		public string book_name;
		public int words_num;
		public string pic;
		public int orientation;
	}

	[Serializable]
	public class Get_List_ListItem
	{
		public int book_id;
		public int page;
		public string pic_path;
		public string audio_path;
		public string content;
	}

	[Serializable]
	public class Get_List_DataItem
	{
		public GetList_Info info;
		public List<Get_List_ListItem> list;
	}

	[Serializable]
	public class Get_List : AbstractData
	{
		public List<Get_List_DataItem> data;
	}
}
