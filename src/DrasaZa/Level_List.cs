/*
 * Models a level list response: a list of entries with names, picture and audio paths, and a
 * separate list of levels keyed by cid.
 */
using System;
using System.Collections.Generic;

namespace DrasaZa
{
	[Serializable]
	public class Level_List_ListItem
	{
		public int id;
		public int cid;
		public string cat_name;
		public string name;
		public string pic_path;
		public string audio_path;
	}

	[Serializable]
	public class Level_List_LevelItem
	{
		public int cid;
		public string cat_name;
	}

	[Serializable]
	public class Level_List_Data
	{
		public List<Level_List_ListItem> list;
		public List<Level_List_LevelItem> level;
	}

	[Serializable]
	public class Level_List : AbstractData
	{
		public Level_List_Data data;
	}
}
