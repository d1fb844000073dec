/*
 * Models topic questions. Each data item describes a word with picture and audio paths and
 * question fields, plus a quiz list of options whose flag is text.
 */
using System;
using System.Collections.Generic;

namespace DrasaZa
{
	[Serializable]
	public class Get_Topic_QuizItem
	{
		public string title;
		public string pic_path;
		public string flag;
	}

	[Serializable]
	public class Get_Topic_DataItem
	{
		public int words_id;
		public int pass_type;
		public int topic_type;
		public string title;
		public string words;
		public List<Get_Topic_QuizItem> quiz;
		public string name;
		public string pic_path;
		public string audio_path;
		public int type;
		public int quiz_type;
		public int cid;
	}

	[Serializable]
	public class Get_Topic : AbstractData
	{
		public List<Get_Topic_DataItem> data;
	}
}
