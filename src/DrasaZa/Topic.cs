/*
 * Models topic questions, each with an id, type, title, audio and a quiz list of options whose
 * flag is text.
 */
using System;
using System.Collections.Generic;

namespace DrasaZa
{
	[Serializable]
	public class Topic_Quiz
	{
		public string title;
		public string pic_path;
		public string flag;
	}

	[Serializable]
	public class Topic_Data
	{
		public int id;
		public int type;
		public string title;
		public List<Topic_Quiz> quiz;
		public string audio;
	}

	[Serializable]
	public class Topic : AbstractData
	{
		public List<Topic_Data> data;
	}
}
