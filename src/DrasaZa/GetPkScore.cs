/*
 * Holds two player score lists of content and score pairs; both start empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace DrasaZa
{
	[Serializable]
	public class GetPkScore
	{
		//用来存的Player1
		public List<Player> Player1 = new List<Player>();
		//用来存的Player2
		public List<Player> Player2 = new List<Player>();
	}
	[Serializable]
	public class Player
	{
		// 得分是什么
		public string content;
		// 分数是什么
		public int score;
	}
}
