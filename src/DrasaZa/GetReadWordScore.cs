/*
 * Builds a nested score record from one reading result. The GetReadWordScore constructor creates a
 * BookScore for the book id, and that constructor creates a BookPage for the page number, holding
 * the text, score and top score. Each new object therefore holds one book with one page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DrasaZa;

namespace DrasaZa
{
	[Serializable]
	public class GetReadWordScore
	{
		public List<BookScore> bookScore = new List<BookScore>();

		public GetReadWordScore(int bookid,string detal,int score, int assetnum)
		{
			// A book gets one score entry; the list is empty here, so the first score is always added.
			if(!bookScore.Exists(b => b.bookid == bookid))
			{
				BookScore mybookscore = new BookScore(bookid,detal,score,assetnum);
				bookScore.Add(mybookscore);
			}
		}
	}

	[Serializable]
	public class BookScore
	{
		public int bookid;
		public List<BookPage> pages = new List<BookPage>();
		public BookScore(int bookid,string detal,int score, int assetnum)
		{
			this.bookid = bookid;
			// pages is empty at this point, so the check always passes and exactly one page is
			// added.
			if(!pages.Exists(p => p.assetnum == assetnum))
			{
				BookPage bookpage = new BookPage (detal, score, assetnum);
				pages.Add (bookpage);
			}
		}
	}

	[Serializable]
	public class BookPage
	{
		//认读内容
		public string detal;
		//绘本页面
		public int assetnum;
		//点读分数
		public int score;
		//最高分数
		public int topScore;
		public BookPage (string detal,int score, int assetnum)
		{
			this.detal = detal;
			this.assetnum = assetnum;
			this.score = score;
			// topScore is still 0 here, so it copies score only when score is positive: score 85
			// gives topScore 85, and score -3 leaves it at 0.
			if (topScore < score) {
				topScore = score;
			}
		}
	}
}
