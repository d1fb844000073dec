/*
 * Models two responses. Pk_Report carries one report with a child name, score, duration and a book
 * whose page entries each add an integer score. Play_List carries a list of books, and each book
 * pairs an info record with numbered page entries of picture, audio and text.
 */
using DrasaZa;
using System.Collections.Generic;
using System;

namespace DrasaZa
{
	[Serializable]
	public class BookpagesItem
	{
		public string orientation;
		public string page_content;
		public string word;
		/// <summary>
		/// A score for each page; the page entries in BookInfo have no such field.
		/// </summary>
		public int score;
	}

	[Serializable]
	public class Book
	{
		public string book_name;
		public string cat_name;
		public string scene_name;
		public int words_num;
		public string pic;
		public List<BookpagesItem> bookpages;
	}

	[Serializable]
	public class Pk_Report_Data
	{
		public string baby_name;
		public int score;
		public int duration;
		public Book book;
	}

	[Serializable]
	public class Pk_Report : AbstractData
	{
		public Pk_Report_Data data;
	}

	[Serializable]
	public class Play_List : AbstractData
	{
		/// <summary>
		/// One item per book, each pairing info with its pages.
		/// </summary>
		public List<Play_List_Data> data;
	}
	public class Play_List_Data
	{
		public Play_List_Data_Info info;
		public List<Play_List_Data_ListData> list;
	}
	public class Play_List_Data_ListData
	{
		public int book_id;
		/// <summary>
		/// The page number this entry belongs to within its book.
		/// </summary>
		public int page;
		public string pic_path;
		public string audio_path;
		public string content;
	}
	public class Play_List_Data_Info
	{
		public int id;
		public int cid;
		public string cat_name;
		public List<int> sid;
		public List<string> scene;
		public string book_name;
		public int words_num;
		public string pic;
		public string zipfile;
		public int orientation;
		public int difficulty;
		public int is_show;
		public int guest_readable;
		public int words_card;
		public int difficon;
		public int read_time;
	}
}
