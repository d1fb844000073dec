/*
 * Holds the code and msg fields that the response models here inherit.
 */
using System;

namespace DrasaZa
{
	[Serializable]
	public class AbstractData
	{
		public int code;
		public string msg;
	}
}
