/*
 * Models a report whose days, weeks and months lists share one item type. read_time is text here
 * rather than an integer, and the root has no code or msg fields.
 */
using System.Collections.Generic;
using System;

namespace DrasaZa
{
	[Serializable]
	public class Learning_Report_Details
	{
		public Learning_Report_Details_Data data;
	}

	[Serializable]
	public class Learning_Report_Details_Data
	{
		public List<Learning_Report_Details_DayData> Days;
		public List<Learning_Report_Details_DayData> Weeks;
		public List<Learning_Report_Details_DayData> Months;
	}
	[Serializable]
	public class Learning_Report_Details_DayData
	{
		public string read_time;
		public string read_date;
	}
}
