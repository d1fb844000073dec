/*
 * Models a response made of groups, each with an id, a name and a list of level entries whose ids
 * are strings.
 */
using System;
using System.Collections.Generic;

namespace DrasaZa
{
	[Serializable]
	public class LevelItem
	{
		public string id;
		public string cat_name;
	}

	[Serializable]
	public class DataItem
	{
		public int id;
		public string name;
		public List<LevelItem> level;
	}

	[Serializable]
	public class GetList2 : AbstractData
	{
		public List<DataItem> data;
	}
}
