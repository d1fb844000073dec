/*
 * Models a reading report: a child name, score, duration and a book summary whose words and
 * storyWords are separate string lists.
 */
using System;
using System.Collections.Generic;

namespace DrasaZa
{
	[Serializable]
	public class Report_Book
	{
		public string book_name;
		public string cat_name;
		public string scene_name;
		public int words_num;
		public string pic;
		public List<string> words;
		public List<string> storyWords;
	}

	[Serializable]
	public class Report_Data
	{
		public string baby_name;
		public int score;
		public int duration;
		public Report_Book book;
	}

	[Serializable]
	public class Report : AbstractData
	{
		public Report_Data data;
	}
}
