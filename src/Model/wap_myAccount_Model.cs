/*
 * Serializable entity holding one wap_myAccount row, with a private backing field behind each
 * public property and no validation. The DAL fills it from query results and reads it to build
 * insert and update parameters. An unset instance holds 0 for the numeric fields, a null remark
 * and DateTime.MinValue for addTime.
 */
using System;
namespace BralaRia.ClassManager.Model
{
	/// <summary>
    /// 数据实体类:wap_myAccount_Model
    /// </summary>
	[Serializable]
	public class wap_myAccount_Model
	{
		#region Model

		private long _id;
		private long _siteid;
		private long _userid;
		private long _book_classid;
		/// <summary>
		/// Held as long, although the DAL sends toType to the database as an Int parameter.
		/// </summary>
		private long _totype;
		private decimal _money;
		private string _remark;
		private long _paytime;
		private DateTime _addtime;
		private long _hangbiaoshi;

		public long id
		{
			set{ _id=value;}
			get{return _id;}
		}
		public long siteid
		{
			set{ _siteid=value;}
			get{return _siteid;}
		}
		public long userid
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		public long book_classid
		{
			set{ _book_classid=value;}
			get{return _book_classid;}
		}
		public long toType
		{
			set{ _totype=value;}
			get{return _totype;}
		}
		public decimal money
		{
			set{ _money=value;}
			get{return _money;}
		}
		public string remark
		{
			set{ _remark=value;}
			get{return _remark;}
		}
		public long payTime
		{
			set{ _paytime=value;}
			get{return _paytime;}
		}
		public DateTime addTime
		{
			set{ _addtime=value;}
			get{return _addtime;}
		}
		public long HangBiaoShi
		{
			set{ _hangbiaoshi=value;}
			get{return _hangbiaoshi;}
		}
		#endregion Model

	}
}
