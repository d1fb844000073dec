/*
 * Models read time statistics. GetReadTime wraps one record with three lists for days, weeks and
 * months, and each entry pairs a text date with an integer time. The three item types have the
 * same two fields in a different order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DrasaZa;

namespace DrasaZa
{
	[Serializable]
	//所有ReadTime数据
	public class GetReadTime_Data
	{
		public List<DaysItem> Days;
		public List<WeeksItem> Weeks;
		public List<MonthsItem> Months;
	}
	[Serializable]
	public class DaysItem
	{
		public int read_time;
		public string read_date;
	}
	[Serializable]
	public class WeeksItem
	{
		public string read_date;
		public int read_time;
	}
	[Serializable]
	public class MonthsItem
	{
		public string read_date;
		public int read_time;
	}

	[Serializable]
	public class GetReadTime : AbstractData
	{
		public GetReadTime_Data data;
	}
}
