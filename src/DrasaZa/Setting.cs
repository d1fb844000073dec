/*
 * Models the settings response: sound, music and rest_time values plus an id.
 */
using System;

namespace DrasaZa
{
	[Serializable]
	public class Setting_Data
	{
		public int id;
		public int sound;
		public int music;
		public int rest_time;
	}

	[Serializable]
	public class Setting : AbstractData
	{
		public Setting_Data data;
	}
}
