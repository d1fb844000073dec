/*
 * Models a quiz response whose data is a list of book records. The fields match
 * Get_Payment_Info_DataItem one for one, but the page and download types are separate, so a change
 * to one shape does not carry over to the other.
 */
using System;
using System.Collections.Generic;

namespace DrasaZa
{
	[Serializable]
	public class Quiz_BookpagesItem
	{
		/// <summary>
		/// A string, while the record's own orientation is an integer.
		/// </summary>
		public string orientation;
		public string page_content;
		public string word;
	}

	[Serializable]
	public class Quiz_Book_download
	{
		public int allow;
		public int notice;
	}

	[Serializable]
	public class Quiz_DataItem
	{
		public int id;
		public int cid;
		public string book_name;
		public int words_num;
		public string pic;
		public string zipfile;
		public int orientation;
		public List<Quiz_BookpagesItem> bookpages;
		/// <summary>
		/// Raw text rather than a list of questions; the reader must parse it.
		/// </summary>
		public string quiz;
		public int create_time;
		public int update_time;
		public int is_delete;
		public int is_show;
		public int visited_nums;
		public string words_list;
		public int grade;
		public int difficulty;
		public int new_difficulty;
		public string author;
		public string illustrator;
		public int guest_readable;
		public int words_card;
		public int page_num;
		public string visual_style;
		public string photo_credit;
		public string cat_name;
		public int pid;
		public int read_time;
		public List<string> scene;
		public List<int> sid;
		public int topic;
		public int isRecordingScore;
		public int is_read;
		public int read_score_max;
		public Quiz_Book_download book_download;
	}

	[Serializable]
	public class Quiz : AbstractData
	{
		/// <summary>
		/// A list of book records, not a single record.
		/// </summary>
		public List<Quiz_DataItem> data;
	}
}
