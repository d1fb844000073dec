/*
 * Models a response whose data is a list of book records, each with page entries and a
 * book_download object, under the shared code and msg fields. The fields match BookInfo_Data
 * except that quiz and words_list are plain strings here and read_num is absent.
 */
using System;
using System.Collections.Generic;

namespace DrasaZa
{
	[Serializable]
	public class Get_Payment_Info_BookpagesItem
	{
		/// <summary>
		/// A string, while the record's own orientation field is an integer.
		/// </summary>
		public string orientation;
		public string page_content;
		public string word;
	}

	[Serializable]
	public class Get_Payment_Info_Book_download
	{
		public int allow;
		public int notice;
	}

	[Serializable]
	public class Get_Payment_Info_DataItem
	{
		public int id;
		public int cid;
		public string book_name;
		public int words_num;
		public string pic;
		public string zipfile;
		public int orientation;
		public List<Get_Payment_Info_BookpagesItem> bookpages;
		/// <summary>
		/// Raw text rather than a list of quiz items, so whoever reads it must parse any structure
		/// inside.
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
		public Get_Payment_Info_Book_download book_download;
	}

	[Serializable]
	public class Get_Payment_Info : AbstractData
	{
		/// <summary>
		/// A list of records, unlike BookInfo, whose data is a single record.
		/// </summary>
		public List<Get_Payment_Info_DataItem> data;
	}
}
