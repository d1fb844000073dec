/*
 * Serializable models for a book detail response. BookInfo adds one BookInfo_Data record to the
 * inherited code and msg fields. That record nests page entries, quiz items with their answer
 * options, word entries and a book_download object. A deserializer that maps keys by field name
 * fills these classes, so renaming a field leaves it unfilled.
 */
using System;
using System.Collections.Generic;

namespace DrasaZa
{
    /// <summary>
    /// Book info Json to C# model
    /// </summary>
    [Serializable]
    public class BookInfo_BookpagesItem
    {
        /// <summary>
        /// A string here, while the orientation on BookInfo_Data is an integer, so page and book
        /// values do not share a type.
        /// </summary>
        public string orientation;
        public string page_content;
        public string word;
    }

    [Serializable]
    public class TdataItem
    {
        public string title;
        /// <summary>
        /// True on the option flagged as the answer within its quiz item's tdata list.
        /// </summary>
        public bool is_answer;
    }

    [Serializable]
    public class QuizItem
    {
        public string import_title;
        /// <summary>
        /// The answer options for this quiz item, in the order the response lists them.
        /// </summary>
        public List<TdataItem> tdata;
    }

    [Serializable]
    public class Words_listItem
    {
        public int id;
        public string name;
        public string pic_path;
        public string audio_path;
        public int type;
        public int book_id;
    }

    [Serializable]
    public class Book_download
    {
        public int allow;
        public int notice;
    }

    [Serializable]
    public class BookInfo_Data
    {
        public int id;
        public int cid;
        public string book_name;
        public int words_num;
        public string pic;
        public string zipfile;
        public int orientation;
        public List<BookInfo_BookpagesItem> bookpages;
        public List<QuizItem> quiz;
        public int create_time;
        public int update_time;
        public int is_delete;
        public int is_show;
        public int visited_nums;
        public List<Words_listItem> words_list;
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
        public int read_num;
        public List<string> scene;
        public List<int> sid;
        public int topic;
        public int isRecordingScore;
        public int is_read;
        public int read_score_max;
        public Book_download book_download;
    }

    [Serializable]
    public class BookInfo : AbstractData
	{
        /// <summary>
        /// The book record itself; status comes from the inherited code and msg.
        /// </summary>
        public BookInfo_Data data;
    }
}
