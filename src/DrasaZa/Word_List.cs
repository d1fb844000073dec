/*
 * Models a list of word entries, each with level ids, a name and picture and audio paths.
 */
using System;
using System.Collections.Generic;

namespace DrasaZa
{
	[Serializable]
	public class Word_List_DataItem
	{
		public int id;
		public int cid;
		public string cat_name;
		public string name;
		public string pic_path;
		public string audio_path;
	}

	[Serializable]
	public class Word_List : AbstractData
	{
		public List<Word_List_DataItem> data;
	}
}
