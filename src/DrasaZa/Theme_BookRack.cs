/*
 * Models themed shelf groups, each with an id, a name and string-keyed levels. The root has no
 * code or msg fields.
 */
using System;
using System.Collections.Generic;

namespace DrasaZa
{
	//主题书架
	[Serializable]
	public class Theme_BookRack
	{
		public List<Theme_BookRack_Data> data;
	}

	[Serializable]
	public class Theme_BookRack_Level
	{
		public string id;
		public string cat_name;
	}

	[Serializable]
	public class Theme_BookRack_Data
	{
		public int id;
		public string name;
		public List<Theme_BookRack_Level> level;
	}
}
